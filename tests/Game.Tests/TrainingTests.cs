using System;
using System.Reflection;
using LitJson;
using UnityEngine;
using Xunit;

using static Game.Tests.Read;

namespace Game.Tests
{
	/// <summary>The Training scene (choose a skill and a training, play it, the result kept).</summary>
	public class TrainingTests
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		// The start's `-- Training` on a new player's data folder (beforeSecondStart as Harness.NewPlayer takes it), up to the skill select.
		static Training LoadTraining(Action beforeSecondStart = null)
		{
			Training t = null;
			Harness.Play(Harness.NewPlayer(beforeSecondStart), "Training", () => (t = UnityEngine.Object.FindObjectOfType<Training>()) != null && Field(t, "m_Process").ToString() == "SELECT_SKILL", 600);
			return t;
		}

		[Fact]
		public void Training_RetryThenLeave_KeepsTheResultAndGoesBackToTheSourceScene()
		{
			lock (Harness.Lock)
			{
				Training t = LoadTraining();
				Assert.Equal(2, (int)Field(t, "m_TrainerNum"));
				Harness.Run("tap 720 120", "wait 60");					// the first skill of the list
				Assert.Equal("SELECT_TRAINING", Field(t, "m_Process").ToString());
				Assert.Equal(MonoSingleton<SkillInfo>.instance.GetListData(0).SkillId, (int)Field(t, "m_SelectSkillID"));
				Harness.Run("tap 540 300", "wait 60");					// own training
				Assert.Equal("CONFIRM_TRAINING", Field(t, "m_Process").ToString());
				Harness.Run("tap 180 420", "wait 180");					// start, then the count-down
				Assert.Equal("PLAY_TRAINING", Field(t, "m_Process").ToString());
				// Discipline 0 falls in the trainer's first range: squats.
				Assert.Equal(MenuServerDataMan.eTrainingKind.SQUAT, (MenuServerDataMan.eTrainingKind)Field(t, "m_TrainingKind"));
				string[] taps = new string[30];
				for (int i = 0; i < taps.Length; i++) taps[i] = "tap 480 400";
				Harness.Run(taps);
				Assert.Equal(taps.Length, (int)Field(t, "m_TrainingNowPushCount"));
				Harness.Until(() => Field(t, "m_Process").ToString() == "FINISH_TRAINING", 900);
				SkillInfoData trained = MonoSingleton<SkillInfo>.instance.GetData((int)Field(t, "m_SelectSkillID"));
				float first = trained.DisciplinePoint;
				Assert.True(first > 0);

				Harness.Run("wait 150", "tap 780 420", "wait 60", "tap 60 540", "wait 180");	// retry, yes
				Assert.Equal("PLAY_TRAINING", Field(t, "m_Process").ToString());
				Harness.Run(taps);
				Harness.Until(() => Field(t, "m_Process").ToString() == "FINISH_TRAINING", 900);
				Assert.True(trained.DisciplinePoint > first);

				Harness.Run("wait 150", "tap 660 420", "wait 90");						// close
				Assert.Equal("SELECT_SKILL", Field(t, "m_Process").ToString());
				Harness.Run("tap 60 40");
				Harness.Until(() => Engine.CurrentScene != "Training", 300);
				Assert.Equal("Skill", Engine.CurrentScene);								// Training.s_SourceScene
			}
		}

		// The master (trainer 2) starts a skill of discipline 0 on the rope walk, a timing training: the
		// ring shrinks, a tap on the button while it is small scores, a ring let pass is a miss and ends it.
		[Fact]
		public void Training_TimingTrainingWithTheMaster_TapsScoreAndTheResultIsKept()
		{
			lock (Harness.Lock)
			{
				Training t = LoadTraining();
				Harness.Run("wait 30", "tap 300 60", "wait 30", "tap 480 320", "wait 10", "tap 540 60", "wait 60");	// trainers, the master, back
				Assert.Equal("SELECT_SKILL", Field(t, "m_Process").ToString());
				Assert.Equal(2, MonoSingleton<UserData>.instance.SelectTrainerID);
				Harness.Run("tap 720 120", "wait 60", "tap 540 300", "wait 60", "tap 180 420", "wait 60");	// the first skill, own training, start
				Assert.Equal("TIMING_TRAINING", Field(t, "m_Process").ToString());
				Assert.Equal(MenuServerDataMan.eTrainingKind.ROPE_WALK, (MenuServerDataMan.eTrainingKind)Field(t, "m_TrainingKind"));
				SkillInfoData skill = MonoSingleton<SkillInfo>.instance.GetData((int)Field(t, "m_SelectSkillID"));

				for (int tap = 5; tap > 1; tap--)		// four taps while the ring is small, each scored when the motion ends
				{
					Harness.Until(() => (int)Field(t, "m_ProcessState") == 5 && !(bool)Field(t, "m_TimingPush") && (float)Field(t, "m_TimingRingScale") < 0.4f, 600);
					Harness.Run("tap 800 500");
					Assert.Equal("GOOD", Field(t, "m_TimingResult").ToString());
					Harness.Until(() => (int)Field(t, "m_TrainingRestTapCount") < tap, 600);
				}
				Harness.Until(() => (int)Field(t, "m_ProcessState") != 5, 600);			// the fifth ring let pass
				Assert.Equal("MISS", Field(t, "m_TimingResult").ToString());
				Assert.Equal(10 + 11 + 12 + 14, (int)Field(t, "m_TrainingTotalTapPoint"));		// 8 x the ring speed, 1.2 x 1.1 a hit
				Harness.Until(() => Field(t, "m_Process").ToString() == "FINISH_TRAINING", 900);
				Assert.True(skill.DisciplinePoint > 0);
				Assert.Equal((double)skill.DisciplinePoint, double.Parse(Harness.ServerTechnic(skill.SkillId)["enhance_exp_precise"].ToString(), System.Globalization.CultureInfo.InvariantCulture), 1);
			}
		}

		[Fact]
		public void Training_SpecialTrainingWithoutCoins_AsksForThePurchaseScene()
		{
			lock (Harness.Lock)
			{
				LoadTraining();
				Assert.Equal(0, MonoSingleton<UserData>.instance.SpecialMoney);
				Harness.Run("tap 720 120", "wait 60", "tap 660 300", "wait 60", "tap 180 60");
				Harness.Until(() => Engine.CurrentScene != "Training", 300);
				Assert.Equal("Purchase", Engine.CurrentScene);
			}
		}

		// With 3 coins bought (the test's own paid billing), the special training: a tap (or the end of the
		// time-limit flash) ends it, the server takes the coins and adds ten battles' worth of points, a level.
		[Fact]
		public void Training_SpecialTrainingWithCoins_PaysThemAndTheLevelUpIsKept()
		{
			lock (Harness.Lock)
			{
				Training t = LoadTraining(() => Harness.BuySpecialMoney(3));
				UserData user = MonoSingleton<UserData>.instance;
				Assert.Equal(3, user.SpecialMoney);
				int ap = user.ActionPoint;
				Harness.Run("tap 720 120", "wait 60", "tap 660 300", "wait 60");			// the first skill, special training
				Assert.Equal("CONFIRM_TRAINING", Field(t, "m_Process").ToString());
				SkillInfoData skill = MonoSingleton<SkillInfo>.instance.GetData((int)Field(t, "m_SelectSkillID"));
				Assert.Equal(0, skill.Discipline);
				Harness.Run("tap 180 420", "wait 30");										// start
				Harness.Until(() => Field(t, "m_Process").ToString() == "SPECIAL_TRAINING" && (int)Field(t, "m_ProcessState") == 12, 300);
				Harness.Run("wait 15", "tap 480 320");
				Assert.Equal(1, (int)Field(t, "m_TrainingPlayCount"));
				Harness.Until(() => Field(t, "m_Process").ToString() == "LEVEL_UP_SKILL_START", 300);
				Assert.Equal(1, skill.Discipline);
				Assert.Equal(0, user.SpecialMoney);
				Assert.Equal(ap - (int)Field(t, "m_TrainingNeedAP"), user.ActionPoint);
				JsonData u = JsonMapper.ToObject(Start.Host.Server.GetUserJson(user.UserId));
				Assert.Equal(0, (int)u["body"]["special_money"]);
				Assert.Equal(1, (int)Harness.ServerTechnic(skill.SkillId)["enhance_level"]);

				Harness.Run("wait 10", "tap 480 320", "wait 30");							// the level-up
				Assert.Equal("LEVEL_UP_SKILL", Field(t, "m_Process").ToString());
				Harness.Run("tap 180 540", "wait 90");										// close
				Assert.Equal("SELECT_SKILL", Field(t, "m_Process").ToString());
			}
		}

		// A skill sorted by name and equipped into slot 1: leaving stores the set and the wrestler's voice as it was.
		[Fact]
		public void SkillEdit_SortAndSetASkillIntoASlot_KeptInUserDataThenLeaves()
		{
			lock (Harness.Lock)
			{
				Skill.s_SourceScene = Skill.eNextScene.MAIN_MENU;
				TabSkillEdit tab = LoadSkill();
				int voice = (int)Stored()["body"]["voice_number"];

				Harness.Run("tap 60 150", "wait 30");										// slot 1
				Assert.Equal("SELECT_SKILL", Field(tab, "m_Process").ToString());
				ItemWindowBase list = ((ItemWindowBase[])Field(tab, "m_ItemWindow"))[0];
				int chosen = ((int[])typeof(ItemWindowBase).GetField("m_ElementList", Any).GetValue(list))[1];
				Assert.NotEqual(chosen, MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, 0));

				Harness.Run("tap 60 255", "wait 60");									// sort: by name, then sort
				Assert.Equal("SORT_SKILL", Field(tab, "m_Process").ToString());
				Harness.Run("tap 144 40", "wait 10", "tap 48 520", "wait 60");
				Assert.Equal("SELECT_SKILL", Field(tab, "m_Process").ToString());
				Assert.Equal(1, (int)Field(tab, "m_SortSkillType"));
				chosen = ((int[])typeof(ItemWindowBase).GetField("m_ElementList", Any).GetValue(list))[1];

				Harness.Run("tap 720 190", "wait 30");									// the second skill of the list
				Assert.Equal("EXPLAIN_SKILL", Field(tab, "m_Process").ToString());
				Harness.Run("tap 540 255", "wait 60");									// equip
				Assert.Equal("SELECT_SLOT", Field(tab, "m_Process").ToString());
				Assert.Equal(chosen, MonoSingleton<UserData>.instance.GetDeckSkillId(MonoSingleton<UserData>.instance.SelectDeck, 0));

				Harness.Run("tap 60 40");
				Harness.Until(() => Engine.CurrentScene != "Skill", 300);
				Assert.Equal("MainMenu", Engine.CurrentScene);
				JsonData sets = JsonMapper.ToObject((string)JsonMapper.ToObject(Start.Host.Server.GetUserJson(MonoSingleton<UserData>.instance.UserId))["body"]["option_001"]);
				Assert.Equal(chosen, (int)sets[MonoSingleton<UserData>.instance.SelectDeck * 3]);
				Assert.Equal(voice, (int)Stored()["body"]["voice_number"]);
			}
		}

		// The start's `-- Skill` on a new player's data folder, up to the slot select.
		static TabSkillEdit LoadSkill()
		{
			TabSkillEdit tab = null;
			Harness.Play(Harness.NewPlayer(), "Skill", () => (tab = UnityEngine.Object.FindObjectOfType<TabSkillEdit>()) != null && Field(tab, "m_Process").ToString() == "SELECT_SLOT", 600);
			return tab;
		}

		// `-- GachaMenu` on the player's data folder: the pickup page's single draw (technics 19 and 20 only), Yes, the
		// result, No to another, until one of them is drawn again (three draws at most); the server keeps the extra copy
		// as plus_attack_number 1. Returns its id.
		static int DrawACopy(string dir)
		{
			var lines = new System.Collections.Generic.List<string> { "wait 100", "tap 750 120" };
			for (int i = 0; i < 3; i++) lines.AddRange(new[] { "wait 100", "tap 330 560", "wait 40", "tap 600 430", "wait 250", "tap 480 300", "wait 60", "tap 360 430" });
			Func<JsonData> copy = () =>
			{
				if (Engine.CurrentScene == "GachaMenu") foreach (JsonData t in Stored()["technics"]) if ((int)t["plus_attack_number"] > 0) return t;
				return null;
			};
			Harness.Play(dir, "GachaMenu", () => copy() != null, 3000, lines.ToArray());
			return (int)copy()["technic_id"];
		}

		// In the open skill list (rows 70 high from y 90), drags of at most 280 until the skill's row is the top one or
		// the list's end is reached, then a tap on that row opens its explain.
		static void DragToAndOpen(MonoBehaviour tab, int id)
		{
			ItemWindowBase list = ((ItemWindowBase[])Field(tab, "m_ItemWindow"))[0];
			int row = Array.IndexOf((int[])Field(list, "m_ElementList"), id);
			int scroll = Math.Min(70 * row, (int)list.GetMaxScrollY());
			for (int left = scroll; left > 0; left -= 280) Harness.Run("down 720 380", "move 720 " + (380 - Math.Min(280, left)), "wait 5", "up", "wait 5");
			Assert.Equal(-scroll, ((float[])Field(tab, "m_Scroll"))[0]);
			Harness.Run("tap 720 " + (125 + 70 * row - scroll), "wait 30");
			Assert.Equal("EXPLAIN_SKILL", Field(tab, "m_Process").ToString());
		}

		// A copy drawn by the gacha, sold from its explain (sell one, Yes) after a drag down the list: money raised by the
		// technic's sale price, the copy gone on the server.
		[Fact]
		public void SkillEdit_DragToAGachaDrawnCopy_SellsIt()
		{
			lock (Harness.Lock)
			{
				string dir = Harness.NewPlayer();
				int id = DrawACopy(dir);
				TabSkillEdit tab = null;
				Harness.Play(dir, "Skill", () => (tab = UnityEngine.Object.FindObjectOfType<TabSkillEdit>()) != null && Field(tab, "m_Process").ToString() == "SELECT_SLOT", 600);
				int money = MonoSingleton<UserData>.instance.GameMoney;
				Harness.Run("tap 60 150", "wait 30");										// slot 1
				DragToAndOpen(tab, id);
				Harness.Run("tap 660 255", "wait 60", "tap 480 520", "wait 60", "tap 600 460", "wait 120");	// sell, one, Yes
				Harness.Until(() => MonoSingleton<SkillInfo>.instance.GetData(id).BaseAddCount == 0, 300);
				Assert.Equal(money + MonoSingleton<SkillInfo>.instance.GetData(id).SalePrice, MonoSingleton<UserData>.instance.GameMoney);
				Assert.Equal(0, (int)Harness.ServerTechnic(id)["plus_attack_number"]);
			}
		}

		// The same for the tag team in `-- SkillTag` (the sets go to the tag body's option_001, read back by
		// AnalyzeTagSkillSetText).
		[Fact]
		public void SkillTag_DragToAGachaDrawnCopy_SellsItAndEquipsIt_VoiceKept()
		{
			lock (Harness.Lock)
			{
				string dir = Harness.NewPlayer();
				int id = DrawACopy(dir);
				TabSkillEditTag tab = null;		// the start's entry loads the tag team, as the tag menu holds it
				Harness.Play(dir, "SkillTag", () => (tab = UnityEngine.Object.FindObjectOfType<TabSkillEditTag>()) != null && Field(tab, "m_Process").ToString() == "SELECT_SLOT", 600);
				UserData ud = MonoSingleton<UserData>.instance;
				int money = ud.GameMoney, voice = (int)Stored()["tag"]["voice_number"];
				Harness.Run("tap 60 150", "wait 30");										// slot 1
				DragToAndOpen(tab, id);
				Harness.Run("tap 780 255", "wait 60", "tap 480 520", "wait 60", "tap 600 460", "wait 120");	// sell, one, Yes
				Harness.Until(() => MonoSingleton<SkillInfo>.instance.GetData(id).BaseAddCount == 0, 300);
				Assert.Equal(money + MonoSingleton<SkillInfo>.instance.GetData(id).SalePrice, ud.GameMoney);
				Assert.Equal(0, (int)Harness.ServerTechnic(id)["plus_attack_number"]);
				Harness.Run("tap 660 255", "wait 60");									// equip
				Assert.Equal("SELECT_SLOT", Field(tab, "m_Process").ToString());
				Assert.Equal(id, ud.GetTagDeckSkillId(ud.TagSkillSetId, 0));

				Harness.Run("tap 60 40");
				Harness.Until(() => Engine.CurrentScene == "MainMenuTag", 600);
				JsonData tag = Stored()["tag"];
				Assert.Equal(id, (int)JsonMapper.ToObject((string)tag["option_001"])[ud.TagSkillSetId * 3]);
				Assert.Equal(voice, (int)tag["voice_number"]);
			}
		}
	}
}
