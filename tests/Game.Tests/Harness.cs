using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Boots the engine as the start does, in a data folder of its own; one test at a time.</summary>
	public static class Harness
	{
		public static readonly object Lock = new object();

		public static string Boot(bool server = false)
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Start.Host.Boot(dir, server);
			return dir;
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Start.Host.Step(); }

		/// <summary>Feeds input lines and runs until they are used up, then a few more frames.</summary>
		public static void Run(params string[] lines)
		{
			foreach (string l in lines) Start.Host.Feed(l);
			for (int i = 0; i < 10000 && !Start.Host.InputDone; i++) Start.Host.Step();
			Frames(3);
		}

		/// <summary>
		/// A player as the start makes one: a first run from PreTitle to WrestlerMaking, then what WrestlerMaking's
		/// end and the tutorials leave in the device's save data; beforeSecondStart runs with the registered user,
		/// then the start boots again on the same data folder (returned). The caller names the scene to reach.
		/// </summary>
		public static string NewPlayer(Action beforeSecondStart = null)
		{
			string dir = Boot(server: true);
			Engine.LoadScene("PreTitle");
			for (int i = 0; i < 3000 && Engine.CurrentScene != "WrestlerMaking"; i++) Start.Host.Step();
			Assert.Equal("WrestlerMaking", Engine.CurrentScene);
			UserData user = MonoSingleton<UserData>.instance;
			user.Tutorial = true;
			user.TutorialBattle = true;
			user.InitStep = 2;
			user.Save();
			if (beforeSecondStart != null) beforeSecondStart();
			Start.Host.Boot(dir, true);
			return dir;
		}

		/// <summary>A registered, logged-in user with the master data loaded, made through the client's own requests.</summary>
		public static UserData LogIn()
		{
			Harness.Boot(server: true);
			// Twice: the first load also builds the global prefabs' originals, which run every frame
			// until a scene change drops them (as the boot path's scene changes do).
			Engine.LoadScene("NoLevel");
			Harness.Frames(3);
			Engine.LoadScene("NoLevel");
			Harness.Frames(3);
			UserData user = MonoSingleton<UserData>.instance;
			LitJson.JsonData reg = LitJson.JsonMapper.ToObject(Call(NetworkUtility.eStub.ID0101, "test", "1"));
			user.UserId = (string)reg["User"]["username"];
			user.Password = (string)reg["User"]["password"];
			user.InitStep = 2;
			Call(NetworkUtility.eStub.ID0102);
			user.SetNetBody(Call(NetworkUtility.eStub.ID0201));
			MonoSingleton<SkillInfo>.instance.SetInfoData(Call(NetworkUtility.eStub.ID1107));
			MonoSingleton<SkillInfo>.instance.SetUserInfoData(Call(NetworkUtility.eStub.ID1006));
			MonoSingleton<WrestlerInfo>.instance.SetInfoData(Call(NetworkUtility.eStub.ID1110));
			MonoSingleton<EditPartsInfo>.instance.SetEditPartsData(Call(NetworkUtility.eStub.ID1105));
			MonoSingleton<EditPartsInfo>.instance.SetUserInfoData(Call(NetworkUtility.eStub.ID1004));
			MonoSingleton<ConsumeItemInfo>.instance.SetInfoData(Call(NetworkUtility.eStub.ID1106));
			MonoSingleton<ConsumeItemInfo>.instance.SetUserInfoData(Call(NetworkUtility.eStub.ID1003));
			MonoSingleton<AchievementInfo>.instance.SetInfoData(Call(NetworkUtility.eStub.ID1102));
			MonoSingleton<MissionInfo>.instance.SetInfoData(Call(NetworkUtility.eStub.ID1401));
			MonoSingleton<ExtraFightInfo>.instance.SetInfoData();
			user.InitAddData();
			return user;
		}

		public static string Call(NetworkUtility.eStub stub, params string[] args)
		{
			NetworkUtility net = MonoSingleton<NetworkUtility>.instance;
			net.WwwRequest(stub, args);
			for (int i = 0; i < 600 && !net.IsEnd(); i++) { System.Threading.Thread.Sleep(2); Harness.Frames(1); }
			Assert.True(net.IsSuccess(), stub + ": " + net.GetError());
			return net.GetData();
		}

		/// <summary>The logged-in user's skill as the server stand-in stores it (null when not owned).</summary>
		public static LitJson.JsonData ServerTechnic(int id)
		{
			LitJson.JsonData u = LitJson.JsonMapper.ToObject(Start.Host.Server.GetUserJson(MonoSingleton<UserData>.instance.UserId));
			foreach (LitJson.JsonData t in u["technics"]) if ((int)t["technic_id"] == id) return t;
			return null;
		}

		/// <summary>Runs frames (input lines fed first) until done holds, at most max frames.</summary>
		public static void Until(Func<bool> done, int max, params string[] lines)
		{
			foreach (string l in lines) Start.Host.Feed(l);
			for (int i = 0; i < max && !(done() && Start.Host.InputDone); i++) Start.Host.Step();
			Assert.True(done());
		}
	}
}
