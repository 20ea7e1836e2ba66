using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Part H1: items, status, the coin shop and options.</summary>
	public class ItemStatusShopTests
	{
		/// <summary>
		/// Leaves the client as the boot path does (PreTitleLogIn, PreTitleCommunicationData): a user
		/// registered and logged in, its data and the master data read; the same calls, made here.
		/// </summary>
		static void LogIn()
		{
			Harness.Boot(server: true);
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
			MonoSingleton<AchievementInfo>.instance.ListSort();
			MonoSingleton<MissionInfo>.instance.SetInfoData(Call(NetworkUtility.eStub.ID1401));
			MonoSingleton<ExtraFightInfo>.instance.SetInfoData();
			user.InitAddData();
			// The menu scenes find the player's model that the main menu leaves (kept across loads).
			UnityEngine.Object.DontDestroyOnLoad(Start.Host.Build("PlayerWrestler", new[] { "WrestlerController" }));
		}

		static string Call(NetworkUtility.eStub stub, params string[] args)
		{
			NetworkUtility net = MonoSingleton<NetworkUtility>.instance;
			net.WwwRequest(stub, args);
			for (int i = 0; i < 600 && !net.IsEnd(); i++) { System.Threading.Thread.Sleep(2); Harness.Frames(1); }
			Assert.True(net.IsSuccess(), stub + ": " + net.GetError());
			return net.GetData();
		}

		[Fact]
		public void Probe()
		{
			lock (Harness.Lock)
			{
				TextWriter old = Console.Out;
				using (StreamWriter w = new StreamWriter(Environment.GetEnvironmentVariable("H1_OUT") ?? "/tmp/h1-probe.txt") { AutoFlush = true })
				{
					Console.SetOut(w);
					try
					{
						LogIn();
						string scene = Environment.GetEnvironmentVariable("H1_SCENE") ?? "Item";
						Engine.LoadScene(scene);
						Harness.Frames(200);
						string input = Environment.GetEnvironmentVariable("H1_INPUT");
						if (input != null) Harness.Run(input.Split(';'));
						Console.WriteLine("[probe] scene " + Engine.CurrentScene);
					}
					finally { Console.SetOut(old); }
				}
			}
		}
	}
}
