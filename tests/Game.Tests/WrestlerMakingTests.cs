using System;
using LitJson;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WrestlerMakingTests
	{
		// Runs until the request the scene has made ends; the answer's success.
		static bool WaitNet()
		{
			for (int i = 0; i < 600; i++)
			{
				Start.Host.Step();
				if (MonoSingleton<NetworkUtility>.instance.IsEnd()) return MonoSingleton<NetworkUtility>.instance.IsSuccess();
			}
			return false;
		}

		// Registers and logs a new user in through the client, as PreTitleLogIn does.
		static string LogIn()
		{
			Harness.Boot(server: true);
			Engine.LoadScene("NoLevel");
			Harness.Frames(3);
			NetworkUtility net = MonoSingleton<NetworkUtility>.instance;
			net.WwwRequest(NetworkUtility.eStub.ID0101, new string[] { "test", "1" });
			Assert.True(WaitNet());
			JsonData user = JsonMapper.ToObject(net.GetData())["User"];
			MonoSingleton<UserData>.instance.UserId = (string)user["username"];
			MonoSingleton<UserData>.instance.Password = (string)user["password"];
			MonoSingleton<UserData>.instance.InitStep = 1;
			net.WwwRequest(NetworkUtility.eStub.ID0102);
			Assert.True(WaitNet());
			net.WwwRequest(NetworkUtility.eStub.ID0201);
			Assert.True(WaitNet());
			MonoSingleton<UserData>.instance.SetNetBody(net.GetData());
			return (string)user["username"];
		}

		static JsonData ServerUser(string name) { return JsonMapper.ToObject(Start.Host.Server.GetUserJson(name)); }

		// The taps of a first wrestler: the tutorial's first tap, the name through the software keyboard,
		// fight style 2, body 2 (heavy), OK, and Yes to the question.
		static readonly string[] MakeTaps = {
			"wait 60", "tap 100 620", "wait 30",
			"text Rikishi", "tap 550 152", "wait 15",
			"tap 550 262", "wait 15", "tap 480 270", "wait 15",
			"tap 550 372", "wait 15", "tap 480 240", "wait 15",
			"tap 480 560", "wait 60", "tap 580 380" };

		[Fact]
		public void WrestlerMaking_NameStyleAndBody_SavedThenOnToCommunicationData()
		{
			lock (Harness.Lock)
			{
				string name = LogIn();
				Engine.LoadScene("WrestlerMaking");
				Harness.Run(MakeTaps);
				for (int i = 0; i < 300 && Engine.CurrentScene == "WrestlerMaking"; i++) Start.Host.Step();

				Assert.Equal("PreTitleCommunicationData", Engine.CurrentScene);
				Assert.Equal(2, MonoSingleton<UserData>.instance.InitStep);
				JsonData u = ServerUser(name);
				Assert.Equal("Rikishi", (string)u["body"]["nickname"]);
				Assert.Equal("heavy", (string)u["body"]["shape_name"]);
				Assert.Equal(1, (int)u["body"]["style"]);
				// default_init_B: the skin part parts_15_01 (id 1501) in colour 1, nothing else
				Assert.Equal(1501, (int)u["edit"]["PartsId"][(int)BattleConst.eEditPartsType.SKIN]);
				Assert.Equal(1, (int)u["edit"]["ColorNum"][(int)BattleConst.eEditPartsType.SKIN]);
				Assert.Equal(0, (int)u["edit"]["PartsId"][(int)BattleConst.eEditPartsType.HEAD]);
			}
		}
	}
}
