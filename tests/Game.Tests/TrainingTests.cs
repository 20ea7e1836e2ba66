using System;
using System.Reflection;
using LitJson;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Part D: the Training scene (choose a skill and a training, play it, the result kept).</summary>
	public class TrainingTests
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		static object Field(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }

		static void StepUntil(Func<bool> done, int max)
		{
			for (int i = 0; i < max && !done(); i++) Harness.Frames(1);
		}

		// Logs a new player in as the boot path does, with a wrestler made, up to Title.
		static void BootToTitle()
		{
			Harness.Boot(server: true);
			Engine.LoadScene("PreTitle");
			StepUntil(() => Engine.CurrentScene == "WrestlerMaking", 3000);
			MonoSingleton<UserData>.instance.Tutorial = true;
			MonoSingleton<UserData>.instance.TutorialBattle = true;
			MonoSingleton<UserData>.instance.InitStep = 2;
			MonoSingleton<UserData>.instance.Save();
			Engine.LoadScene("PreTitle");		// the download sets the battle parameters (BattleConst.Set_*)
			StepUntil(() => Engine.CurrentScene == "Title", 3000);
			Assert.Equal("Title", Engine.CurrentScene);
		}

		static Training LoadTraining()
		{
			Engine.LoadScene("Training");
			Training t = UnityEngine.Object.FindObjectOfType<Training>();
			StepUntil(() => Field(t, "m_Process").ToString() == "SELECT_SKILL", 600);
			return t;
		}

		[Fact]
		public void Training_RetryThenLeave_KeepsTheResultAndGoesBackToTheSourceScene()
		{
			lock (Harness.Lock)
			{
				BootToTitle();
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
				StepUntil(() => Field(t, "m_Process").ToString() == "FINISH_TRAINING", 900);
				Assert.Equal("FINISH_TRAINING", Field(t, "m_Process").ToString());
				SkillInfoData trained = MonoSingleton<SkillInfo>.instance.GetData((int)Field(t, "m_SelectSkillID"));
				float first = trained.DisciplinePoint;
				Assert.True(first > 0);

				Harness.Run("wait 150", "tap 780 420", "wait 60", "tap 60 540", "wait 180");	// retry, yes
				Assert.Equal("PLAY_TRAINING", Field(t, "m_Process").ToString());
				Harness.Run(taps);
				StepUntil(() => Field(t, "m_Process").ToString() == "FINISH_TRAINING", 900);
				Assert.True(trained.DisciplinePoint > first);

				Harness.Run("wait 150", "tap 660 420", "wait 90");						// close
				Assert.Equal("SELECT_SKILL", Field(t, "m_Process").ToString());
				Harness.Run("tap 60 40");
				StepUntil(() => Engine.CurrentScene != "Training", 300);
				Assert.Equal("Skill", Engine.CurrentScene);								// Training.s_SourceScene
			}
		}

		[Fact]
		public void Training_SpecialTrainingWithoutCoins_AsksForThePurchaseScene()
		{
			lock (Harness.Lock)
			{
				BootToTitle();
				LoadTraining();
				Assert.Equal(0, MonoSingleton<UserData>.instance.SpecialMoney);
				Harness.Run("tap 720 120", "wait 60", "tap 660 300", "wait 60", "tap 180 60");
				StepUntil(() => Engine.CurrentScene != "Training", 300);
				Assert.Equal("Purchase", Engine.CurrentScene);
			}
		}

		[Fact]
		public void SkillEdit_SortAndSetASkillIntoASlot_KeptInUserDataThenLeaves()
		{
			lock (Harness.Lock)
			{
				BootToTitle();
				Skill.s_SourceScene = Skill.eNextScene.MAIN_MENU;
				Engine.LoadScene("Skill");
				if (GameObject.Find("uGUICamera") == null) new GameObject("uGUICamera").AddComponent<Camera>();
				TabSkillEdit tab = null;
				StepUntil(() => (tab = UnityEngine.Object.FindObjectOfType<TabSkillEdit>()) != null && Field(tab, "m_Process").ToString() == "SELECT_SLOT", 600);
				Assert.Equal("SELECT_SLOT", Field(tab, "m_Process").ToString());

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
				StepUntil(() => Engine.CurrentScene != "Skill", 300);
				Assert.Equal("MainMenu", Engine.CurrentScene);
				JsonData sets = JsonMapper.ToObject((string)JsonMapper.ToObject(Start.Host.Server.GetUserJson(MonoSingleton<UserData>.instance.UserId))["body"]["option_001"]);
				Assert.Equal(chosen, (int)sets[MonoSingleton<UserData>.instance.SelectDeck * 3]);
			}
		}

		static TabSkillEdit LoadSkill()
		{
			Engine.LoadScene("Skill");
			if (GameObject.Find("uGUICamera") == null) new GameObject("uGUICamera").AddComponent<Camera>();
			TabSkillEdit tab = null;
			StepUntil(() => (tab = UnityEngine.Object.FindObjectOfType<TabSkillEdit>()) != null && Field(tab, "m_Process").ToString() == "SELECT_SLOT", 600);
			Assert.Equal("SELECT_SLOT", Field(tab, "m_Process").ToString());
			return tab;
		}

		static JsonData ServerTechnic(int id)
		{
			JsonData u = JsonMapper.ToObject(Start.Host.Server.GetUserJson(MonoSingleton<UserData>.instance.UserId));
			foreach (JsonData t in u["technics"]) if ((int)t["technic_id"] == id) return t;
			return null;
		}

		static void Request(MenuServerDataMan.eKind kind, int p0 = 0, int p1 = 0, float p2 = 0f)
		{
			MenuServerDataMan server = MenuServerDataMan.GetComponent();
			StepUntil(() => !server.IsContinueFlag(), 100);
			server.ClearData(kind);
			Assert.True(server.Request(kind, p0, p1, p2));
			StepUntil(() => server.IsComplete(), 300);
			Assert.True(server.IsComplete());
			server.ClearContinueFlag();
		}

		[Fact]
		public void SkillEdit_SellAnExtraCopy_KeepsTheSkillAndPaysMoney()
		{
			lock (Harness.Lock)
			{
				BootToTitle();
				TabSkillEdit tab = LoadSkill();
				Harness.Run("tap 60 150", "wait 30");										// slot 1
				ItemWindowBase list = ((ItemWindowBase[])Field(tab, "m_ItemWindow"))[0];
				int id = ((int[])typeof(ItemWindowBase).GetField("m_ElementList", Any).GetValue(list))[0];
				SkillInfoData skill = MonoSingleton<SkillInfo>.instance.GetData(id);
				Assert.True(skill.HaveFlag);
				Harness.Run("tap 720 120", "wait 30", "tap 660 255", "wait 30");			// the first skill: sale is off with no copy
				Assert.Equal("EXPLAIN_SKILL", Field(tab, "m_Process").ToString());

				// A second copy bought from the shop (shop item n sells technic n), the owned list received again.
				Request(MenuServerDataMan.eKind.TRANSMIT_BUY_SHOP_ITEM, id, 2);
				Request(MenuServerDataMan.eKind.RECEIVE_HAVE_SKILL);
				Assert.Equal(1, skill.BaseAddCount);
				int money = MonoSingleton<UserData>.instance.GameMoney;

				Harness.Run("tap 180 255", "wait 30", "tap 720 120", "wait 30", "tap 660 255", "wait 60");	// back, the skill again, sell
				Assert.Equal("CONFIRM_SELL_SKILL", Field(tab, "m_Process").ToString());
				Harness.Run("tap 480 520", "wait 60", "tap 600 460", "wait 120");			// sell one, yes
				StepUntil(() => skill.BaseAddCount == 0, 300);
				Assert.Equal(0, skill.BaseAddCount);
				Assert.True(skill.HaveFlag);
				Assert.Equal(money + 100, MonoSingleton<UserData>.instance.GameMoney);
				JsonData t = ServerTechnic(id);
				Assert.NotNull(t);
				Assert.Equal(0, (int)t["plus_attack_number"]);
			}
		}

		[Fact]
		public void SkillTag_SetASkillIntoASlot_KeptInUserDataAndOnTheServer()
		{
			lock (Harness.Lock)
			{
				BootToTitle();
				MenuServerDataMan.AddComponent();
				Request(MenuServerDataMan.eKind.RECEIVE_USER_TAG_DATA);		// the tag body, as the tag menu holds it
				Skill.s_SourceScene = Skill.eNextScene.MAIN_MENU_TAG;			// as the tag menu sets it
				Engine.LoadScene("SkillTag");
				if (GameObject.Find("uGUICamera") == null) new GameObject("uGUICamera").AddComponent<Camera>();
				TabSkillEditTag tab = null;
				StepUntil(() => (tab = UnityEngine.Object.FindObjectOfType<TabSkillEditTag>()) != null && Field(tab, "m_Process").ToString() == "SELECT_SLOT", 600);
				Assert.Equal("SELECT_SLOT", Field(tab, "m_Process").ToString());
				UserData ud = MonoSingleton<UserData>.instance;

				Harness.Run("tap 60 150", "wait 30");										// slot 1
				Assert.Equal("SELECT_SKILL", Field(tab, "m_Process").ToString());
				ItemWindowBase list = ((ItemWindowBase[])Field(tab, "m_ItemWindow"))[0];
				int chosen = ((int[])typeof(ItemWindowBase).GetField("m_ElementList", Any).GetValue(list))[1];
				Assert.NotEqual(chosen, ud.GetTagDeckSkillId(ud.TagSkillSetId, 0));
				Harness.Run("tap 720 190", "wait 30");									// the second skill of the list
				Assert.Equal("EXPLAIN_SKILL", Field(tab, "m_Process").ToString());
				Harness.Run("tap 660 255", "wait 60");									// equip
				Assert.Equal("SELECT_SLOT", Field(tab, "m_Process").ToString());
				Assert.Equal(chosen, ud.GetTagDeckSkillId(ud.TagSkillSetId, 0));

				Harness.Run("tap 60 40");
				StepUntil(() => Engine.CurrentScene != "SkillTag", 300);
				Assert.Equal("MainMenuTag", Engine.CurrentScene);
				// The skill sets go to the server as the tag body's option_001 (read back by AnalyzeTagSkillSetText).
				JsonData sets = JsonMapper.ToObject((string)JsonMapper.ToObject(Start.Host.Server.GetUserJson(ud.UserId))["tag"]["option_001"]);
				Assert.Equal(chosen, (int)sets[ud.TagSkillSetId * 3]);
			}
		}

		[Fact]
		public void SkillTraining_ResultIsKept_GainsCarryIntoLevelsAndSpecialTrainingNeedsCoins()
		{
			lock (Harness.Lock)
			{
				BootToTitle();
				Training t = LoadTraining();
				MenuServerDataMan server = MenuServerDataMan.GetComponent();
				SkillInfoData skill = MonoSingleton<SkillInfo>.instance.GetData(1);
				Assert.Equal(0, skill.Discipline);

				Func<int, int, float, bool> train = (mode, id, times) =>
				{
					StepUntil(() => !server.IsContinueFlag(), 100);
					Assert.True(server.Request(MenuServerDataMan.eKind.TRANSMIT_SKILL_TRAINING, mode, id, times));
					StepUntil(() => server.IsComplete(), 300);
					bool ok = server.IsComplete();
					server.ClearContinueFlag();
					return ok;
				};

				// Own training: the points are added; 100 points make a level and the rest carries over.
				Assert.True(train((int)MenuServerDataMan.eTrainingMode.PLAYER, 1, 60.5f));
				Assert.Equal(0, skill.Discipline);
				Assert.Equal(60.5, (double)skill.DisciplinePoint, 1);
				Assert.True(train((int)MenuServerDataMan.eTrainingMode.PLAYER, 1, 45f));
				Assert.Equal(1, skill.Discipline);
				Assert.Equal(5.5, (double)skill.DisciplinePoint, 1);
				MenuServerDataMan.SkillDisciplineParam result = server.GetSkillDisciplineData();
				Assert.Equal(0, result.m_SkillBeforeDiscipline);
				Assert.Equal(1, result.m_SkillAfterDiscipline);

				// Special training costs coins; a new player has none, so the server refuses and nothing changes.
				Assert.Equal(0, MonoSingleton<UserData>.instance.SpecialMoney);
				train((int)MenuServerDataMan.eTrainingMode.NJG, 1, 10f);
				Assert.Equal(1, skill.Discipline);
			}
		}
	

		// Opens a skill item's window as the Item scene does on the item's use (TabItemSelect / WindowItemUse
		// USE_ITEM_SKILL_*), then picks the first skill, confirms and closes the result.
		// The use button itself stays disabled for these items: MenuServerDataMan.CheckUseConsumeItem has no case for them.
		static void UseSkillItem(Item item, int itemId, string phase)
		{
			Type ePhase = item.GetType().GetNestedType("ePhase", Any);
			item.GetType().GetField("m_ConsumeItemID", Any).SetValue(item, itemId);
			item.GetType().GetMethod("ChangePhase", Any).Invoke(item, new[] { Enum.Parse(ePhase, phase), Enum.Parse(ePhase, "NULL") });
			Harness.Run("wait 60", "tap 480 200", "wait 60", "tap 600 500", "wait 100", "tap 480 580", "wait 60");
			Assert.Equal("MAIN", Field(item, "m_Phase").ToString());
		}

		[Fact]
		public void ItemScene_CountUpAndDisciplineASkillWithItems_KeptInUserDataAndOnTheServer()
		{
			lock (Harness.Lock)
			{
				string dir = Harness.Boot(server: true);
				Engine.LoadScene("PreTitle");
				StepUntil(() => Engine.CurrentScene == "WrestlerMaking", 3000);
				UserData user = MonoSingleton<UserData>.instance;
				user.Tutorial = true;
				user.TutorialBattle = true;
				user.InitStep = 2;
				user.Save();
				Start.Host.Boot(dir, true);
				Item.s_SourceScene = Item.eNextScene.MAIN_MENU;
				Assert.True(Start.Host.StartScene("Item", 3000));
				Harness.Run("wait 200");
				Item item = UnityEngine.Object.FindObjectOfType<Item>();
				ConsumeItemInfo items = MonoSingleton<ConsumeItemInfo>.instance;
				SkillInfoData skill = MonoSingleton<SkillInfo>.instance.GetData(1);
				int count = skill.AddCount, have = items.GetHaveNum(21);

				UseSkillItem(item, 21, "SKILL_COUNT_UP_ITEM");
				Assert.Equal(count + 1, skill.AddCount);
				Assert.Equal(have - 1, items.GetHaveNum(21));
				Assert.Equal(count + 1, (int)ServerTechnic(1)["value"]);

				int discipline = skill.Discipline;
				UseSkillItem(item, 22, "SKILL_DISCIPLINE_ITEM");
				Assert.Equal(discipline + 1, skill.Discipline);
				Assert.Equal(discipline + 1, (int)ServerTechnic(1)["enhance_level"]);
				Assert.Empty(Engine.Exceptions);
			}
		}
	}
}
