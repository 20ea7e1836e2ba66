using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Part G: opponent select (BossSelect, BossSelectTag) and the main-menu header (MainMenuInterface).</summary>
	public class BossSelectTests
	{
		// Taps on the layouts shipped under Resources/Layout (screen pixels from the top left).
		const string FIGHT = "tap 800 560";			// BossSelect(Tag) FightButton
		const string CONDITION = "tap 860 120";		// header: condition icon
		const string NAME_PLATE = "tap 600 60";		// header: name plate (rename)
		const string MASSAGE = "tap 380 500";		// WindowPlayerCondition: massage
		const string NO = "tap 380 420";			// header question: no
		const string YES = "tap 580 420";			// header question: yes
		const string RECHARGE = "tap 380 300";		// WindowRecharge: recharge button
		const string CONFIRM_YES = "tap 580 420";	// WindowRecharge: recharge yes

		/// <summary>
		/// Leaves the client as the boot path does (PreTitleLogIn, PreTitleCommunicationData): a user
		/// registered and logged in, its data and the master data read.
		/// </summary>
		static UserData LogIn()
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
			MonoSingleton<MissionInfo>.instance.SetInfoData(Call(NetworkUtility.eStub.ID1401));
			MonoSingleton<ExtraFightInfo>.instance.SetInfoData();
			user.InitAddData();
			return user;
		}

		static string Call(NetworkUtility.eStub stub, params string[] args)
		{
			NetworkUtility net = MonoSingleton<NetworkUtility>.instance;
			net.WwwRequest(stub, args);
			for (int i = 0; i < 600 && !net.IsEnd(); i++) { System.Threading.Thread.Sleep(2); Harness.Frames(1); }
			Assert.True(net.IsSuccess(), stub + ": " + net.GetError());
			return net.GetData();
		}

		/// <summary>Sends the user's body to the server as the client does (users/update).</summary>
		static void Save(UserData user) { Call(NetworkUtility.eStub.ID0202, user.GetNetBodyJson()); }

		/// <summary>A wrestler hurt in every part, with no action points left: the header offers a massage.</summary>
		static void Tired(UserData user)
		{
			user.NeckDamage = user.ArmDamage = user.WaistDamage = user.LegDamage = 60;
			user.ActionPoint = 0;
			Save(user);
		}

		/// <summary>Coins (special money) bought through billing, as a paid purchase does.</summary>
		static void Coins(UserData user, int coins)
		{
			Start.Host.Server.SetPaid(user.UserId, true);
			Call(NetworkUtility.eStub.ID0504, "1", coins.ToString(), "g");
			Start.Host.Server.SetPaid(user.UserId, false);
			user.SetNetBody(Call(NetworkUtility.eStub.ID0201));
		}

		/// <summary>Massage from the condition window; at 0 action points it fails and the host opens the recharge offers.</summary>
		static readonly string[] MassageFails = { "wait 200", CONDITION, "wait 30", MASSAGE, "wait 90", YES, "wait 90" };

		// ---- job 1: choose an opponent and fight ----

		[Fact]
		public void BossSelect_FightLoadsBattleWithTheStageBoss()
		{
			lock (Harness.Lock)
			{
				UserData user = LogIn();
				user.NowStageNumber = user.StageNumber;	// the map's choice: the player's stage
				Engine.LoadScene("BossSelect");
				Harness.Run("wait 200", FIGHT, "wait 100");
				Assert.Equal("Battle", Engine.CurrentScene);
				// Stage 1's first boss as the server lists them (boss_flag 1, lowest id first).
				Assert.Equal(8, user.EnemyWrestlerId);
				Assert.Equal(0, user.NowStageBossIndex);
			}
		}

		[Fact]
		public void BossSelectTag_FightLoadsBattleWithTheServersTeam()
		{
			lock (Harness.Lock)
			{
				UserData user = LogIn();
				user.NowStageNumber = 2;
				Engine.LoadScene("BossSelectTag");
				Harness.Run("wait 200", FIGHT, "wait 100");
				Assert.Equal("Battle", Engine.CurrentScene);
				// The stage's last team (index 10 of boss flag 2): id 211, wrestlers 211 and 212.
				Assert.Equal(211, user.TagTeamId);
				Assert.Equal(211, user.EnemyWrestlerId);
				Assert.Equal(212, user.TagWrestlerId);
			}
		}

		/// <summary>The start slot follows the bosses beaten, kept inside the stage's list.</summary>
		[Fact]
		public void BossSelect_BeatenBossesPastTheListChooseTheLastBoss()
		{
			lock (Harness.Lock)
			{
				UserData user = LogIn();
				user.StageBossCount = 7;	// stage 1 lists 3 bosses
				Save(user);
				user.NowStageNumber = 1;
				Engine.LoadScene("BossSelect");
				Harness.Run("wait 200", FIGHT, "wait 100");
				Assert.Equal("Battle", Engine.CurrentScene);
				Assert.Equal(2, user.NowStageBossIndex);
				Assert.Equal(102, user.EnemyWrestlerId);
			}
		}

		// ---- job 4: the header ----

		[Fact]
		public void Header_MassageWithoutActionPointsRechargesWithADrinkThenMassages()
		{
			lock (Harness.Lock)
			{
				UserData user = LogIn();
				Tired(user);
				int drinks = MonoSingleton<ConsumeItemInfo>.instance.GetData(1).HaveNum;
				Engine.LoadScene("Trivia");
				Harness.Run(MassageFails);
				Harness.Run(YES, "wait 150");	// use a drink
				Assert.Equal(drinks - 1, MonoSingleton<ConsumeItemInfo>.instance.GetData(1).HaveNum);
				// The drink filled the action points and the massage then took one and the damage.
				Assert.Equal(user.MaxActionPoint - 1, user.ActionPoint);
				Assert.Equal(0, user.NeckDamage);
				Assert.Equal("Trivia", Engine.CurrentScene);
			}
		}

		[Fact]
		public void Header_RenameSendsTheNewName()
		{
			lock (Harness.Lock)
			{
				UserData user = LogIn();
				Engine.LoadScene("Trivia");
				Harness.Run("wait 200", NAME_PLATE, "wait 60", YES, "wait 60", "text ニューネーム", "tap 480 300", "wait 10",
					"tap 580 480", "wait 60", YES, "wait 90");
				Assert.Equal("ニューネーム", user.NickName);
				user.SetNetBody(Call(NetworkUtility.eStub.ID0201));
				Assert.Equal("ニューネーム", user.NickName);
			}
		}

		/// <summary>
		/// The recharge cost check: without the coins a recharge costs, the offer is to buy coins and
		/// leads to Purchase; with them, the recharge window spends its price and fills the points.
		/// </summary>
		[Fact]
		public void Header_CoinRechargeNeedsTheCoins()
		{
			lock (Harness.Lock)
			{
				UserData user = LogIn();
				Tired(user);
				Engine.LoadScene("Trivia");
				Harness.Run(MassageFails);
				Harness.Run(NO, "wait 120", YES, "wait 60");	// no drink; buy coins
				Assert.Equal("Purchase", Engine.CurrentScene);
				Assert.Equal(0, user.ActionPoint);
			}
			lock (Harness.Lock)
			{
				UserData user = LogIn();
				Tired(user);
				Coins(user, 3);
				Engine.LoadScene("Trivia");
				Harness.Run(MassageFails);
				Harness.Run(NO, "wait 120", YES, "wait 120", RECHARGE, "wait 100", CONFIRM_YES, "wait 150");
				Assert.Equal(2, user.SpecialMoney);
				Assert.Equal(user.MaxActionPoint, user.ActionPoint);
			}
		}
	}
}
