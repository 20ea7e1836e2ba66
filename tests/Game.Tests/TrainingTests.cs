using System;
using System.Collections.Generic;
using System.Reflection;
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

		// What the start's table and scene data still lack for this path (reported to the lead): the level
		// objects that look up Waiting carry it, and the player's wrestler object that the menu scenes find.
		static void SceneGaps()
		{
			foreach (string s in new[] { "PreTitleLogIn", "PreTitleCommunicationData", "Training" })
				if (Array.IndexOf(Start.Host.Scenes[s], "Waiting") < 0) Start.Host.Scenes[s] = new[] { Start.Host.Scenes[s][0], "Waiting" };
		}

		static void Wrestlers()
		{
			foreach (string n in new[] { "PlayerWrestler", "TagWrestler" })
			{
				if (GameObject.Find(n) != null) continue;
				GameObject go = new GameObject(n);
				go.AddComponent<WrestlerController>();
				go.transform.parent = GameObject.Find("GlobalGameMan").transform;
			}
		}

		// Logs a new player in as the boot path does, with a wrestler made, up to Title.
		static void BootToTitle()
		{
			Harness.Boot(server: true);
			SceneGaps();
			Engine.LoadScene("PreTitleLogIn");
			StepUntil(() => Engine.CurrentScene == "WrestlerMaking", 600);
			MonoSingleton<UserData>.instance.InitStep = 2;
			MonoSingleton<UserData>.instance.Save();
			Engine.LoadScene("PreTitleLogIn");
			StepUntil(() => Engine.CurrentScene == "Title", 1500);
			Assert.Equal("Title", Engine.CurrentScene);
			Wrestlers();
		}

		static Training LoadTraining()
		{
			Engine.LoadScene("Training");
			Training t = UnityEngine.Object.FindObjectOfType<Training>();
			GameObject rope = (GameObject)Field(t, "m_Rope");
			if (rope.GetComponent<Animation>() == null) rope.AddComponent<Animation>();
			// The scene sets 13 number layouts; the script's initializer holds one.
			FieldInfo f = typeof(Training).GetField("m_NumberSpriteLayout", Any);
			List<TextAsset> list = new List<TextAsset>();
			for (TextAsset a; (a = Resources.Load<TextAsset>("Layout/Training.m_NumberSpriteLayout." + list.Count)) != null;) list.Add(a);
			f.SetValue(t, list.ToArray());
			StepUntil(() => Field(t, "m_Process").ToString() == "SELECT_SKILL", 600);
			return t;
		}

		[Fact]
		public void Training_ChooseSkillAndTraining_PlaysTheTapTraining()
		{
			lock (Harness.Lock)
			{
				BootToTitle();
				Training t = LoadTraining();
				Assert.Equal("SELECT_SKILL", Field(t, "m_Process").ToString());
				Assert.Equal(2, (int)Field(t, "m_TrainerNum"));

				Harness.Run("tap 480 325", "wait 60");					// the first skill of the list
				Assert.Equal("SELECT_TRAINING", Field(t, "m_Process").ToString());
				Assert.Equal(MonoSingleton<SkillInfo>.instance.GetListData(0).SkillId, (int)Field(t, "m_SelectSkillID"));

				Harness.Run("tap 540 300", "wait 60");					// own training
				Assert.Equal("CONFIRM_TRAINING", Field(t, "m_Process").ToString());
				Assert.Equal(MenuServerDataMan.eTrainingMode.PLAYER, (MenuServerDataMan.eTrainingMode)Field(t, "m_TrainingMode"));

				Harness.Run("tap 180 420", "wait 120");					// start
				Assert.Equal("PLAY_TRAINING", Field(t, "m_Process").ToString());
				// Discipline 0 falls in the trainer's first range: squats.
				Assert.Equal(MenuServerDataMan.eTrainingKind.SQUAT, (MenuServerDataMan.eTrainingKind)Field(t, "m_TrainingKind"));
				Harness.Run("wait 60");									// the count-down
				string[] taps = new string[20];
				for (int i = 0; i < taps.Length; i++) taps[i] = "tap 480 400";
				Harness.Run(taps);
				Assert.Equal(taps.Length, (int)Field(t, "m_TrainingNowPushCount"));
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
	}
}
