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
			new GameObject("LevelScript");
			MenuServerDataMan.AddComponent();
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
			GameObject player = Start.Host.Build("PlayerWrestler", new[] { "WrestlerController" });
			UnityEngine.Object.DontDestroyOnLoad(player);
			player.GetComponent<WrestlerController>().Init(BattleConst.eCharaType.PLAYER);
		}

		static string Call(NetworkUtility.eStub stub, params string[] args)
		{
			NetworkUtility net = MonoSingleton<NetworkUtility>.instance;
			net.WwwRequest(stub, args);
			for (int i = 0; i < 600 && !net.IsEnd(); i++) { System.Threading.Thread.Sleep(2); Harness.Frames(1); }
			Assert.True(net.IsSuccess(), stub + ": " + net.GetError());
			return net.GetData();
		}

		/// <summary>One request through MenuServerDataMan, as the scenes make it, waited for to its end.</summary>
		static void Transmit(MenuServerDataMan.eKind kind, int param0 = 0, int param1 = 0, float param2 = 0.0f, string text = "")
		{
			MenuServerDataMan man = MenuServerDataMan.GetComponent();
			Assert.True(man.Request(kind, param0, param1, param2, text));
			for (int i = 0; i < 3000 && !man.IsComplete(); i++) { System.Threading.Thread.Sleep(1); Harness.Frames(1); }
			Assert.True(man.IsComplete(), kind + " did not complete");
			man.ClearContinueFlag();
		}

		[Fact]
		public void Billing_AddsNoCoinsUntilTheServerIsToldPaid()
		{
			lock (Harness.Lock)
			{
				LogIn();
				UserData user = MonoSingleton<UserData>.instance;
				int before = user.SpecialMoney;

				// The Purchase scene's billing call for a pack of 100.
				Transmit(MenuServerDataMan.eKind.TRANSMIT_PURCHASE_BILLING, 1, 100, 0.0f, "t1");
				Assert.Equal(before, user.SpecialMoney);

				Start.Host.Server.SetPaid(user.UserId, true);
				Transmit(MenuServerDataMan.eKind.TRANSMIT_PURCHASE_BILLING, 1, 100, 0.0f, "t2");
				Assert.Equal(before + 100, user.SpecialMoney);
			}
		}

		[Fact]
		public void ConsumeItem_UseTakesItsEffectAndSellPaysItsPrice()
		{
			lock (Harness.Lock)
			{
				LogIn();
				UserData user = MonoSingleton<UserData>.instance;
				ConsumeItemInfo items = MonoSingleton<ConsumeItemInfo>.instance;
				int have = items.GetHaveNum(1);
				Assert.True(have >= 2);

				// Item 1, the action-point drink: one used, its effect (+5 action points, up to the most).
				user.ActionPoint = 0;
				Transmit(MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_DATA);
				Transmit(MenuServerDataMan.eKind.TRANSMIT_USE_CONSUME_ITEM, 1, 1);
				Assert.Equal(have - 1, items.GetHaveNum(1));
				Assert.Equal(Math.Min(5, user.MaxActionPoint), user.ActionPoint);

				// One sold at its sale price (50); the scene lowers the count it shows itself.
				int money = user.GameMoney;
				Transmit(MenuServerDataMan.eKind.TRANSMIT_SELL_SHOP_ITEM, (int)MenuServerDataMan.eItemKind.CONSUME_ITEM, 1, 1);
				Assert.Equal(money + 50, user.GameMoney);
			}
		}
	}
}
