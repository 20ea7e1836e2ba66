using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Part C: the battle (single and tag matches against the CPU, the result).</summary>
	public class BattleTests
	{
		const string FIGHT = "tap 800 560";			// BossSelect(Tag) FightButton

		static UserData LogIn(bool tutorialsDone = true)
		{
			Harness.Boot(server: true);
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
			// The three skills WrestlerMaking gives a new wrestler.
			user.Skill1 = 1; user.Skill2 = 2; user.Skill3 = 3;
			// Past the tutorials (the battle tutorial is the first battle's).
			user.Tutorial = true;
			user.TutorialBattle = tutorialsDone;
			// A trained wrestler: a match of several exchanges against the stage boss.
			user.StaminaPoint = user.StaminaFullPoint = 1000;
			Call(NetworkUtility.eStub.ID0202, user.GetNetBodyJson());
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

		static void Until(Func<bool> done, int max, params string[] lines)
		{
			foreach (string l in lines) Start.Host.Feed(l);
			for (int i = 0; i < max && !(done() && Start.Host.InputDone); i++) Start.Host.Step();
			Assert.True(done());
		}

		static object Field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
		}

		static Func<bool> Phase(MonoBehaviour scene, string phase) { return () => Field(scene, "m_Phase").ToString() == phase; }
		static Func<bool> InScene(string scene) { return () => Engine.CurrentScene == scene; }

		// Taps on the layouts shipped under Resources/Layout (screen pixels from the top left).
		const string VS_START = "tap 480 560";		// VsMenu start button
		const string SKILL_1 = "tap 120 560";		// SkillIcon slot 1
		const string CONTINUE_YES = "tap 580 420";	// BattleSelectContinue yes

		/// <summary>
		/// Runs the battle with the player choosing skill slot 1 (and closing the VS menu) until the scene
		/// leaves Battle; returns the phases Battle went through, in order, each once.
		/// </summary>
		static System.Collections.Generic.List<string> Fight(int max, string onContinue = null)
		{
			Battle b = UnityEngine.Object.FindObjectOfType<Battle>();
			var phases = new System.Collections.Generic.List<string>();
			for (int i = 0; i < max && Engine.CurrentScene == "Battle"; i++)
			{
				string p = Field(b, "m_Phase").ToString();
				if (i % 10 == 0) Start.Host.Feed(p == "SELECT_CONTINUE" && onContinue != null ? onContinue : i % 20 == 0 ? VS_START : SKILL_1);
				if (!phases.Contains(p)) phases.Add(p);
				Start.Host.Step();
			}
			return phases;
		}

		static int Stored(UserData user, string key)
		{
			return (int)LitJson.JsonMapper.ToObject(Call(NetworkUtility.eStub.ID0201))[key];
		}

		// ---- job 1: a single match against the CPU, to the result ----

		[Fact]
		public void SingleMatch_FromBossSelect_RunsToAResultTheServerStores()
		{
			lock (Harness.Lock)
			{
				UserData user = LogIn();
				user.NowStageNumber = user.StageNumber;
				Engine.LoadScene("BossSelect");
				Until(Phase(UnityEngine.Object.FindObjectOfType<BossSelect>(), "SELECT"), 400);
				Until(InScene("Battle"), 200, FIGHT);
				int exceptions = Engine.Exceptions.Count;
				var phases = Fight(3000);
				Assert.Equal("MapMenu", Engine.CurrentScene);
				Assert.Equal(exceptions, Engine.Exceptions.Count);
				foreach (string p in new[] { "VS_MENU_WAIT", "SKILL_SELECT", "ENEMY_SKILL_SELECT", "ICON_BATTLE", "SKILL_ANIM_WAIT", "FALL_BIFURCATION", "VIC_OR_DEF", "RESULT_WAIT", "NEXT_LEVEL" })
					Assert.Contains(p, phases);
				// users/battle_finish stored one win or one loss.
				Assert.Equal(1, Stored(user, "win") + Stored(user, "lose"));
			}
		}

		// ---- job 3: continue after a loss ----

		[Fact]
		public void BossMatch_LostAndContinued_PaysCoinsAndFightsOn()
		{
			lock (Harness.Lock)
			{
				UserData user = LogIn();
				// A new wrestler (100 stamina) against the stage boss, with coins bought for a continue.
				user.StaminaPoint = user.StaminaFullPoint = 100;
				Call(NetworkUtility.eStub.ID0202, user.GetNetBodyJson());
				Start.Host.Server.SetPaid(user.UserId, true);
				Call(NetworkUtility.eStub.ID0504, "1", "1000", "g");
				Start.Host.Server.SetPaid(user.UserId, false);
				user.SetNetBody(Call(NetworkUtility.eStub.ID0201));
				int coins = user.SpecialMoney;
				user.NowStageNumber = user.StageNumber;
				user.FightMode = BattleConst.eFightMode.BOSS;	// the map's choice: a boss fight
				Engine.LoadScene("BossSelect");
				Until(Phase(UnityEngine.Object.FindObjectOfType<BossSelect>(), "SELECT"), 400);
				Until(InScene("Battle"), 200, FIGHT);
				var phases = Fight(3000, CONTINUE_YES);
				Assert.Contains("SELECT_CONTINUE", phases);
				// users/battle_continue took the first continue's 1000 coins; the second costs 5000, so
				// the next loss ends the match.
				Assert.Equal(coins - 1000, Stored(user, "special_money"));
				Assert.Equal("MapMenu", Engine.CurrentScene);
			}
		}

		// ---- job 2: a tag match ----

		[Fact]
		public void TagMatch_FromBossSelectTag_RunsToAResult()
		{
			lock (Harness.Lock)
			{
				UserData user = LogIn();
				user.NowStageNumber = 2;
				user.NetworkMatch_Mode = 1;		// the tag map's choice: a tag match
				// A tag team registered, its two-man technique chosen (as the tag skill edit sets it).
				Call(NetworkUtility.eStub.ID1501);
				user.SetNetTagBody(Call(NetworkUtility.eStub.ID1502));
				user.TagTwoPlatoonsSkill = 38;
				Call(NetworkUtility.eStub.ID1503, user.GetNetTagBodyJson());
				Engine.LoadScene("BossSelectTag");
				Until(Phase(UnityEngine.Object.FindObjectOfType<BossSelectTag>(), "SELECT"), 400);
				Until(InScene("Battle"), 200, FIGHT);
				int exceptions = Engine.Exceptions.Count;
				var phases = Fight(4000);
				Assert.Equal(exceptions, Engine.Exceptions.Count);
				foreach (string p in new[] { "SKILL_SELECT", "ICON_BATTLE", "FALL_BIFURCATION", "VIC_OR_DEF", "RESULT_WAIT", "NEXT_LEVEL" })
					Assert.Contains(p, phases);
				Assert.Equal("MapMenuTag", Engine.CurrentScene);
				// user_tags/battle_finish stored the team's one win or loss.
				LitJson.JsonData tag = LitJson.JsonMapper.ToObject(Call(NetworkUtility.eStub.ID1502));
				Assert.Equal(1, (int)tag["win"] + (int)tag["lose"]);
			}
		}

		// ---- the rules the battle rests on ----

		/// <summary>
		/// The CPU's choice (BattleAI.GetSlot): only slots with uses left are chosen and each choice uses
		/// one up; with none left it asks for the no-skill slot (3); an opponent in death mode always
		/// takes slot 2, the finisher, whatever its counts.
		/// </summary>
		[Fact]
		public void BattleAI_ChoosesOnlySlotsWithUsesLeft_NoSkillWhenSpent_FinisherInDeathMode()
		{
			lock (Harness.Lock)
			{
				Harness.Boot();
				MonoSingleton<UserData>.instance.NetworkMatch_Mode = 0;
				foreach (BattleConst.eWrestlerType type in new[] { BattleConst.eWrestlerType.STRONG, BattleConst.eWrestlerType.SUBMISSION, BattleConst.eWrestlerType.STRIKE, BattleConst.eWrestlerType.POWER })
				{
					BattleAI ai = new BattleAI();
					ai.SetWrestlerType(type);
					ai.SetSkillCount(0, 0);
					ai.SetSkillCount(1, 2);
					ai.SetSkillCount(2, 0);
					Assert.Equal(1, ai.GetSlot());
					Assert.Equal(1, ai.GetSlot());
					Assert.Equal(0, ai.GetSkillCount(1));
					Assert.Equal(3, ai.GetSlot());
					ai.SetSkillCount(0, 5);
					ai.SetDeathMode(true);
					Assert.Equal(2, ai.GetSlot());
				}
			}
		}

		// ---- job 5: the battle tutorial, the first battle of a new wrestler ----

		[Fact]
		public void FirstBattle_IsTheTutorial_ItsStepsRunToAResultAndItIsDone()
		{
			lock (Harness.Lock)
			{
				UserData user = LogIn(tutorialsDone: false);
				user.NowStageNumber = user.StageNumber;
				Engine.LoadScene("BossSelect");
				Until(Phase(UnityEngine.Object.FindObjectOfType<BossSelect>(), "SELECT"), 400);
				Until(InScene("Battle"), 200, FIGHT);
				// Battle adds the tutorial's manager when it starts the tutorial.
				Until(() => UnityEngine.Object.FindObjectOfType<Battle_TutorialMan>() != null, 10);
				Battle_TutorialMan tutorial = UnityEngine.Object.FindObjectOfType<Battle_TutorialMan>();
				int exceptions = Engine.Exceptions.Count;
				var phases = Fight(3000);
				Assert.Equal(exceptions, Engine.Exceptions.Count);
				Assert.Contains("VIC_OR_DEF", phases);
				Assert.Equal("MapMenu", Engine.CurrentScene);
				// The tutorial's explanations went past the skill select and the icon battle.
				Assert.True((int)Field(tutorial, "m_TutorialStep") >= 2);
				Assert.True(user.TutorialBattle);
			}
		}
	}
}
