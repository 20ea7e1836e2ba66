using System;
using System.Reflection;
using UnityEngine;
using Xunit;

using static Game.Tests.Harness;
using static Game.Tests.Read;

namespace Game.Tests
{
	/// <summary>The battle (single and tag matches against the CPU, the result).</summary>
	public class BattleTests
	{
		const string FIGHT = "tap 800 560";			// BossSelect(Tag) FightButton

		static Func<bool> InScene(string scene) { return () => Engine.CurrentScene == scene; }

		// Taps on the layouts shipped under Resources/Layout (screen pixels from the top left).
		const string VS_START = "tap 480 560";		// VsMenu start button
		static readonly string[] SKILLS = { "tap 120 560", "tap 280 560", "tap 440 560" };	// SkillIcon slots 1-3
		const string CONTINUE_YES = "tap 580 420";	// BattleSelectContinue yes
		const string TAG_MENU = "tap 120 400", TAG_TOUCH = "tap 280 400", TAG_CUT = "tap 640 400";	// SkillIcon tag menu (and back), its touch, the cut
		static readonly string[] TAPS = { VS_START, SKILLS[0], VS_START, SKILLS[1], VS_START, SKILLS[2] };
		/// <summary>A tag match's skill select: the tag menu and its touch of the partner when it can (bonds enough), else back to slots 1-3.</summary>
		static readonly string[] TAG_SELECT = { VS_START, VS_START, VS_START, VS_START, TAG_MENU, TAG_TOUCH, TAG_MENU, SKILLS[0], SKILLS[1], SKILLS[2] };

		/// <summary>
		/// Runs the battle with the player choosing skill slots 1 to 3 in turn (and closing the VS menu) until the scene
		/// leaves Battle; returns the phases
		/// Battle went through, in order, each once. Given select, each skill select taps those lines instead, one
		/// every 10 frames from the phase's start; given taps, the other phases take those lines in turn.
		/// </summary>
		static System.Collections.Generic.List<string> Fight(int max, string onContinue = null, string[] select = null, string[] taps = null)
		{
			Battle b = UnityEngine.Object.FindObjectOfType<Battle>();
			var phases = new System.Collections.Generic.List<string>();
			string last = null;
			for (int i = 0, since = 0; i < max && Engine.CurrentScene == "Battle"; i++)
			{
				string p = Field(b, "m_Phase").ToString();
				since = p == last ? since + 1 : 0;
				last = p;
				if (select != null && p == "SKILL_SELECT") { if (since % 10 == 0) Start.Host.Feed(select[since / 10 % select.Length]); }
				else if (i % 10 == 0) Start.Host.Feed(p == "SELECT_CONTINUE" && onContinue != null ? onContinue : (taps ?? TAPS)[i / 10 % (taps ?? TAPS).Length]);
				if (!phases.Contains(p)) phases.Add(p);
				Start.Host.Step();
			}
			return phases;
		}

		/// <summary>The logged-in user's body as the server stand-in stores it.</summary>
		static int Stored(string key) { return (int)Read.Stored()["body"][key]; }

		// ---- job 1: a single match against the CPU, to the result ----

		[Fact]
		public void SingleMatch_FromBossSelect_RunsToAResultTheServerStores()
		{
			lock (Harness.Lock)
			{
				Play(NewPlayer(), "BossSelect", InScene("Battle"), 1000, "wait 200", FIGHT);	// the start sets the player's stage, as the map does
				// Stage 1's first boss as the server lists them (boss_flag 1, lowest id first).
				Assert.Equal(1, MonoSingleton<UserData>.instance.EnemyWrestlerId);
				Assert.Equal(0, MonoSingleton<UserData>.instance.NowStageBossIndex);
				int results = Stored("win") + Stored("lose"), exceptions = Engine.Exceptions.Count;
				var phases = Fight(6000);
				Assert.Equal("MapMenu", Engine.CurrentScene);
				Assert.Equal(exceptions, Engine.Exceptions.Count);
				foreach (string p in new[] { "VS_MENU_WAIT", "SKILL_SELECT", "ENEMY_SKILL_SELECT", "ICON_BATTLE", "SKILL_ANIM_WAIT", "FALL_BIFURCATION", "VIC_OR_DEF", "RESULT_WAIT", "NEXT_LEVEL" })
					Assert.Contains(p, phases);
				// users/battle_finish stored one win or one loss.
				Assert.Equal(results + 1, Stored("win") + Stored("lose"));
			}
		}

		// ---- job 3: continue after a loss ----

		[Fact]
		public void BossMatch_LostAndContinued_PaysCoinsAndFightsOn()
		{
			lock (Harness.Lock)
			{
				// A new wrestler against the boss BossSelect offers, with coins bought for a continue; the player takes slot 1
				// only and taps little, a match again (the next, stronger boss after a win) until one is lost.
				string dir = NewPlayer(() => BuySpecialMoney(1000));
				var phases = new System.Collections.Generic.List<string>();
				int coins = 0;
				for (int n = 0; n < 3 && !phases.Contains("SELECT_CONTINUE"); n++)
				{
					Play(dir, "BossSelect", InScene("Battle"), 1000, "wait 200", FIGHT);
					coins = Stored("special_money");
					phases = Fight(9000, CONTINUE_YES, new[] { SKILLS[0] }, new[] { VS_START, "wait 1", "wait 1", "wait 1", "wait 1", "wait 1" });
				}
				Assert.Contains("SELECT_CONTINUE", phases);
				// users/battle_continue took the first continue's 1000 coins; the second costs 5000, so
				// the next loss ends the match.
				Assert.Equal(coins - 1000, Stored("special_money"));
				Assert.Equal("MapMenu", Engine.CurrentScene);
			}
		}

		// ---- job 4: an online match, two clients paired through the stand-in's match socket ----

		const string SWIPE = "down 480 500\nmove 480 100\nmove 480 500\nmove 480 100\nup\n";	// a swipe up the screen (an online submission's escape)
		const int FPS = 200;		// both clients' frames a second of wall time (their waits for each other count frames)

		/// <summary>
		/// Client 1, in this process, is a player as the start makes one, started as `-- SCENE` (the online map's
		/// choice); client 2, a first run of the start on the same server in a data folder of its own, is the start's
		/// second process, tapping skill slots 1 to 3 in turn. Client 1 waits in the relay without running frames (so
		/// no computer opponent) until client 2 pairs with it, then fights (Fight's select) with no exception and no
		/// disconnect; returns client 1's phases once both are on MAP.
		/// </summary>
		static System.Collections.Generic.List<string> FightOnline(string scene, string map, out string id2, string[] select = null, string[] taps = null)
		{
			string dir = NewPlayer();
			id2 = Harness.LogIn().UserId;
			string dir2 = Application.persistentDataPath;
			Start.Host.Boot(dir, true);
			int exceptions = Engine.Exceptions.Count;
			Assert.True(Start.Host.StartScene(scene, 3000));
			Until(Phase(UnityEngine.Object.FindObjectOfType<VsMenu>(), "ONLINE_MATCH_WAIT"), 400);
			var psi = new System.Diagnostics.ProcessStartInfo("dotnet", System.IO.Path.Combine(AppContext.BaseDirectory, "Start.dll") + " " + scene + " 20000")
			{ RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
			psi.Environment["GAME_DATA_DIR"] = dir2;
			psi.Environment["GAME_SERVER_URL"] = Start.Host.Server.BaseUrl;
			psi.Environment["GAME_FPS"] = FPS.ToString();
			using (var p2 = System.Diagnostics.Process.Start(psi))
			try
			{
				var scenes2 = new System.Collections.Concurrent.ConcurrentQueue<string>();
				p2.OutputDataReceived += (o, e) => { if (e.Data != null && e.Data.StartsWith("[scene]")) scenes2.Enqueue(e.Data); };
				p2.BeginOutputReadLine();
				p2.StandardInput.Write("wait 30\n" + string.Concat(System.Linq.Enumerable.Repeat("tap 120 560\nwait 9\n" + SWIPE + "tap 280 560\nwait 9\ntap 440 560\nwait 9\n", 500)));
				p2.StandardInput.Close();
				System.Collections.Queue q = (System.Collections.Queue)Field(MonoSingleton<NetworkUtility>.instance, "m_MessageQueue");
				for (int i = 0; i < 3000 && q.Count == 0; i++) System.Threading.Thread.Sleep(10);
				Start.Host.FramesPerSecond = FPS;
				var phases = Fight(8000, null, select, taps);
				for (int i = 0; i < 3000 && !System.Linq.Enumerable.Contains(scenes2, "[scene] " + map); i++) System.Threading.Thread.Sleep(10);
				Assert.Contains("[scene] " + map, scenes2);
				Assert.Equal(exceptions, Engine.Exceptions.Count);
				Assert.Equal(map, Engine.CurrentScene);
				Assert.DoesNotContain("NETWORK_DISCONNECT", phases);
				return phases;
			}
			finally { Start.Host.FramesPerSecond = 0; if (!p2.HasExited) p2.Kill(); }
		}

		[Fact]
		public void OnlineMatch_TwoClientsPairedThroughTheRelay_SyncToAResultBothStore()
		{
			lock (Harness.Lock)
			{
				string id2;
				var phases = FightOnline("VsMenu", "MapOnline", out id2);
				foreach (string p in new[] { "ONLINE_LOAD_SYNC", "ENEMY_SKILL_SELECT", "ICON_BATTLE_ONLINE_SYNC", "VIC_OR_DEF", "RESULT_WAIT" })
					Assert.Contains(p, phases);
				// The relay stored each client's result through users/battle_finish's rules: one won, the other lost.
				LitJson.JsonData body2 = LitJson.JsonMapper.ToObject(Start.Host.Server.GetUserJson(id2))["body"];
				Assert.Equal(1, Stored("vs_win") + Stored("vs_lose"));
				Assert.Equal(Stored("vs_win"), (int)body2["vs_lose"]);
				Assert.Equal(Stored("vs_lose"), (int)body2["vs_win"]);
			}
		}

		// ---- job 4 in a tag match: two tag teams paired through the relay ----

		[Fact]
		public void OnlineTagMatch_TwoTeamsPairedThroughTheRelay_SyncOrderAndTouchesToATagResultBothStore()
		{
			lock (Harness.Lock)
			{
				string id2;
				// Client 1 opens the tag menu and touches its partner when it can (bonds enough), else back to slots 1-3.
				var phases = FightOnline("VsMenuTag", "MapOnlineTag", out id2, TAG_SELECT, (VS_START + "\n" + SWIPE).Split('\n', StringSplitOptions.RemoveEmptyEntries));
				foreach (string p in new[] { "ONLINE_LOAD_SYNC", "ICON_BATTLE_ONLINE_SYNC", "TAG_TOUCH_TELOP_ONLINE_SYNC", "VIC_OR_DEF", "RESULT_WAIT" })
					Assert.Contains(p, phases);
				// The relay stored each team's result through user_tags/battle_finish's rules: one won, the other lost.
				LitJson.JsonData tag = LitJson.JsonMapper.ToObject(Call(NetworkUtility.eStub.ID1502));
				LitJson.JsonData tag2 = LitJson.JsonMapper.ToObject(Start.Host.Server.GetUserJson(id2))["tag"];
				Assert.Equal(1, (int)tag["vs_win"] + (int)tag["vs_lose"]);
				Assert.Equal((int)tag["vs_win"], (int)tag2["vs_lose"]);
				Assert.Equal((int)tag["vs_lose"], (int)tag2["vs_win"]);
				// The result's "User" part (the main wrestler's points) counts no match of the wrestler's own.
				Assert.Equal(0, Stored("win") + Stored("lose"));
			}
		}

		// ---- job 6: an online match no partner comes to: a computer opponent stands in (for a team in a tag match) ----

		/// <summary>A played player started as `-- scene` alone: past the wait, the opponent's two files (Text/ComWrestler/) read from the server, the match fought to the map.</summary>
		static void ComputerOpponentMatch(string scene, string map)
		{
			// The boot path reads the battle parameters (the wait alone before a computer opponent).
			NewPlayer();
			Assert.True(Start.Host.StartScene(scene, 3000));
			VsMenu vs = UnityEngine.Object.FindObjectOfType<VsMenu>();
			Until(Phase(vs, "ONLINE_SELECT_WAIT"), 3000);
			Assert.True((bool)Field(vs, "m_flg_ComBattle"));
			int exceptions = Engine.Exceptions.Count;
			var phases = Fight(4000);
			Assert.Equal(exceptions, Engine.Exceptions.Count);
			Assert.Equal(map, Engine.CurrentScene);
			foreach (string p in new[] { "SKILL_SELECT", "ENEMY_SKILL_SELECT", "ICON_BATTLE", "VIC_OR_DEF", "RESULT_WAIT" })
				Assert.Contains(p, phases);
		}

		[Fact]
		public void OnlineMatch_NoPartnerComes_AComputerOpponentFromTheServersFilesFightsToAStoredResult()
		{
			lock (Harness.Lock)
			{
				ComputerOpponentMatch("VsMenu", "MapOnline");
				// The computer match's result went to users/battle_finish as an online match's.
				Assert.Equal(1, Stored("vs_win") + Stored("vs_lose"));
			}
		}

		[Fact]
		public void OnlineTagMatch_NoPartnerComes_TheComputerOpponentsTeamFightsToAStoredTagResult()
		{
			lock (Harness.Lock)
			{
				ComputerOpponentMatch("VsMenuTag", "MapOnlineTag");
				// user_tags/battle_finish stored the team's online win or loss.
				LitJson.JsonData tag = LitJson.JsonMapper.ToObject(Call(NetworkUtility.eStub.ID1502));
				Assert.Equal(1, (int)tag["vs_win"] + (int)tag["vs_lose"]);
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

		// ---- the rules of damage, the fall and the tag team (Battle's own units, built without a scene) ----

		static T Bare<T>() { return (T)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(T)); }

		static void Set(object o, string name, object v)
		{
			o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, v);
		}

		static object Invoke(object o, string name, params object[] args)
		{
			foreach (MethodInfo m in o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
			{
				if (m.Name != name || m.GetParameters().Length != args.Length) continue;
				ParameterInfo[] ps = m.GetParameters();
				bool ok = true;
				for (int i = 0; i < ps.Length; i++) ok &= args[i] == null || ps[i].ParameterType.IsInstanceOfType(args[i]);
				if (ok) return m.Invoke(o, args);
			}
			throw new MissingMethodException(name);
		}

		static WrestlerController Wrestler(float baseStamina, float stamina)
		{
			WrestlerController w = Bare<WrestlerController>();
			w.SetBaseStamina(baseStamina);
			w.SetStamina(stamina);
			return w;
		}

		/// <summary>
		/// Damage and HP (WrestlerController): the gauge never rises over the base stamina; the ratio is the
		/// percent of the base; the real stamina goes below zero by the damage past the gauge and counts one
		/// over-damage per whole gauge lost, and healing is clamped at the base; an escape at 20% or less
		/// counts as a damage escape, above it does not.
		/// </summary>
		[Fact]
		public void Damage_ClampsTheGaugeAtTheBase_RealStaminaKeepsOverDamage_LowEscapesCounted()
		{
			WrestlerController w = Wrestler(1000f, 1500f);
			Assert.Equal(1000f, w.GetStamina());
			w.SetStamina(250f);
			Assert.Equal(25f, w.GetStaminaRatio(), 3);
			w.AddEscapeCount();
			Assert.Equal(1, w.GetEscapeCount());
			Assert.Equal(0, w.GetDamageEscapeCount());
			w.SetStamina(200f);
			w.AddEscapeCount();
			Assert.Equal(2, w.GetEscapeCount());
			Assert.Equal(1, w.GetDamageEscapeCount());

			Assert.Equal(1000f, w.GetRealStamina());
			w.AddRealDamage(800f);
			Assert.Equal(200f, w.GetRealStamina());
			Assert.Equal(0, w.GetOverDamageEscapeCount());
			w.AddRealDamage(1300f);				// 1100 past the gauge: one whole gauge over
			Assert.Equal(-1100f, w.GetRealStamina());
			Assert.Equal(1, w.GetOverDamageEscapeCount());
			w.SetHp0Damage();					// an overflow already below zero is kept
			Assert.Equal(-1100f, w.GetRealStamina());
			w.AddRealDamage(-5000f);			// healing stops at the base
			Assert.Equal(1000f, w.GetRealStamina());
			w.SetRealStamina(3000f);
			Assert.Equal(1000f, w.GetRealStamina());
			w.SetHp0Damage();
			Assert.Equal(0f, w.GetRealStamina());
		}

		/// <summary>
		/// Part damage (WrestlerController.AddPartsDamage): a hit's part points are scaled by 1 - endurance/275,
		/// never below the skill's minimum rate, truncated, and each part stops at 250; an online match leaves
		/// the parts alone.
		/// </summary>
		[Fact]
		public void PartDamage_ScaledByEndurance_NeverBelowTheSkillsFloor_CappedAt250()
		{
			lock (Harness.Lock)
			{
				Play(NewPlayer(), "Battle", () => true, 0);		// a CPU match, as the opponent select sets it
				Battle battle = Bare<Battle>();
				WrestlerController w = Wrestler(1000f, 1000f);
				Set(w, "m_script_Battle", battle);
				Set(w, "m_PartsDamage", new int[4]);
				Set(w, "m_LastingPoint", new int[4]);
				w.SetLastingPoint(0, 110, 275, 1000);
				w.AddPartsDamage(100, 100, 100, 100, 1, false);
				Assert.Equal(100, w.GetPartsDamage(BattleConst.ePartsDamage.NECK));
				Assert.Equal(60, w.GetPartsDamage(BattleConst.ePartsDamage.ARM));		// 1 - 110/275
				Assert.Equal(0, w.GetPartsDamage(BattleConst.ePartsDamage.LEG));		// 0, the skill's floor (the master's 0)
				Assert.Equal(0, w.GetPartsDamage(BattleConst.ePartsDamage.WAIST));	// below 0, raised to the floor
				w.AddPartsDamage(200, 0, 0, 0, 1, false);
				Assert.Equal(250, w.GetPartsDamage(BattleConst.ePartsDamage.NECK));
				MonoSingleton<UserData>.instance.FightMode = BattleConst.eFightMode.ONLINE;		// an online match, as the start's VsMenu entry sets it
				w.SetPartsDamage(0, 0, 0, 0);
				w.AddPartsDamage(100, 100, 100, 100, 1, false);
				Assert.Equal(0, w.GetPartsDamage(BattleConst.ePartsDamage.NECK));
			}
		}

		/// <summary>
		/// The fall escape (Battle.getEscapeNeed): the need is the table's step for the number of escapes the
		/// player's wrestler has made, so each escape makes the next harder; once the escapes reach the
		/// match's maximum (m_FallEscapeMax) the need is the last, unreachable step. Taps and swipes use it alike.
		/// </summary>
		[Fact]
		public void FallEscape_NeedRisesWithEachEscape_AndIsTheLastStepAtTheMaximum()
		{
			Battle b = Bare<Battle>();
			WrestlerController player = Wrestler(1000f, 1000f);
			Set(b, "m_Wrestler", new[] { player, Wrestler(1000f, 1000f) });
			Set(b, "m_PlayerWrestlerIndex", 0);
			Set(b, "m_FallEscapeMax", 3);
			int[] taps = { 5, 10, 20, 999 };
			float[] swipes = { 2.5f, 4f, 8f, 99f };
			float[] wantTaps = { 5f, 10f, 20f, 999f, 999f };
			float[] wantSwipes = { 2.5f, 4f, 8f, 99f, 99f };
			for (int escapes = 0; escapes < 5; escapes++)
			{
				Assert.Equal(wantTaps[escapes], (float)Invoke(b, "getEscapeNeed", taps));
				Assert.Equal(wantSwipes[escapes], (float)Invoke(b, "getEscapeNeed", swipes));
				player.AddEscapeCount();
			}
			// A match whose maximum is lower reaches the last step sooner.
			Set(b, "m_Wrestler", new[] { Wrestler(1000f, 1000f) });
			Set(b, "m_FallEscapeMax", 1);
			Assert.Equal(5f, (float)Invoke(b, "getEscapeNeed", taps));
			((WrestlerController[])Field(b, "m_Wrestler"))[0].AddEscapeCount();
			Assert.Equal(999f, (float)Invoke(b, "getEscapeNeed", taps));
		}

		/// <summary>
		/// The tag team (Battle): the partner is the other of 0/1 (player) or 2/3 (enemy), the wrestler himself
		/// in a single match; only the resting partner recovers, 5% of his base a turn (times the star bonus),
		/// never over the base, and not at all when down to 0; the escape power-ups of both partners make the
		/// team's two-man bonus (3 each).
		/// </summary>
		[Fact]
		public void TagTeam_RestingPartnerRecovers5PercentATurn_PartnersAndTwoManBonusFollowTheSwap()
		{
			lock (Harness.Lock)
			{
				Harness.Boot();
				Battle b = Bare<Battle>();
				WrestlerController[] w = { Wrestler(1000f, 1000f), Wrestler(1000f, 500f), Wrestler(2000f, 2000f), Wrestler(2000f, 1980f) };
				foreach (WrestlerController c in w) c.Set_StarRecoverStaminaUpRate(1);
				w[1].SetRealStamina(500f);
				Set(b, "m_Wrestler", w);
				Set(b, "m_WrestlerNum", 4);
				Set(b, "m_PlayerWrestlerIndex", 0);
				Set(b, "m_EnemyWrestlerIndex", 2);
				BattleHpBar bar = Bare<BattleHpBar>();
				GameSprite2D[] sprites = new GameSprite2D[64];
				for (int i = 0; i < sprites.Length; i++) sprites[i] = new GameObject("s" + i).AddComponent<GameSprite2D>();
				Set(bar, "m_Sprite", sprites);
				Set(b, "m_BattleHpBar", bar);

				Assert.Equal(1, (int)Invoke(b, "getNextWrestlerIndex", BattleConst.eCharaType.PLAYER));
				Assert.Equal(3, (int)Invoke(b, "getNextWrestlerIndex", BattleConst.eCharaType.ENEMY));

				Invoke(b, "recoverSubWrestler", BattleConst.eCharaType.PLAYER);
				Assert.Equal(550f, w[1].GetStamina(), 2);
				Assert.Equal(550f, w[1].GetRealStamina(), 2);
				Assert.Equal(1000f, w[0].GetStamina());
				w[1].Set_StarRecoverStaminaUpRate(2);
				Invoke(b, "recoverSubWrestler", BattleConst.eCharaType.PLAYER);
				Assert.Equal(650f, w[1].GetStamina(), 2);
				Invoke(b, "recoverSubWrestler", BattleConst.eCharaType.ENEMY);
				Assert.Equal(2000f, w[3].GetStamina(), 2);		// 1980 + 100 stops at the base
				w[1].SetStamina(0f);
				Invoke(b, "recoverSubWrestler", BattleConst.eCharaType.PLAYER);
				Assert.Equal(0f, w[1].GetStamina());

				// The swap: partner 1 in the ring, 0 rests and recovers.
				Set(b, "m_PlayerWrestlerIndex", 1);
				Set(b, "m_EnemyWrestlerIndex", 3);
				Assert.Equal(0, (int)Invoke(b, "getNextWrestlerIndex", BattleConst.eCharaType.PLAYER));
				Assert.Equal(2, (int)Invoke(b, "getNextWrestlerIndex", BattleConst.eCharaType.ENEMY));
				w[0].SetStamina(100f);
				Invoke(b, "recoverSubWrestler", BattleConst.eCharaType.PLAYER);
				Assert.Equal(150f, w[0].GetStamina(), 2);
				// A single match: no partner, no recovery.
				Set(b, "m_WrestlerNum", 1);
				Set(b, "m_PlayerWrestlerIndex", 0);
				Assert.Equal(0, (int)Invoke(b, "getNextWrestlerIndex", BattleConst.eCharaType.PLAYER));
				Invoke(b, "recoverSubWrestler", BattleConst.eCharaType.PLAYER);
				Assert.Equal(150f, w[0].GetStamina(), 2);

				// Two-man bonus: the team's escape power-ups together, 3 damage each.
				Set(b, "m_WrestlerNum", 4);
				w[0].AddEscapePowerUpCount(); w[1].AddEscapePowerUpCount(); w[1].AddEscapePowerUpCount();
				w[2].AddEscapePowerUpCount();
				Invoke(b, "SwapTagTeamEscapePowerUpCount");
				Assert.Equal(9, (int)Field(w[0], "m_TagBonusTwoPlatoons"));
				Assert.Equal(9, (int)Field(w[1], "m_TagBonusTwoPlatoons"));
				Assert.Equal(3, (int)Field(w[2], "m_TagBonusTwoPlatoons"));
				Assert.Equal(3, (int)Field(w[3], "m_TagBonusTwoPlatoons"));
			}
		}

		/// <summary>
		/// The result's rating (Battle_ResultEvaluate, as BattleResult starts it): taps on GREAT, NICE and GOOD
		/// add 5, 3 and 1, one button a frame with GREAT first; a disabled button does not score; input ends
		/// after 4.5 s and the window closes once the popups are done; a new window starts from 0.
		/// </summary>
		[Fact]
		public void ResultEvaluate_GreatNiceGoodAdd531_UntilTheWindowCloses()
		{
			lock (Harness.Lock)
			{
				Harness.Boot();
				Engine.LoadScene("NoLevel");
				Harness.Frames(2);
				Battle_ResultEvaluate ev = Start.Host.Build("Eval", new[] { "Battle_ResultEvaluate" }).GetComponent<Battle_ResultEvaluate>();
				GameButton[] buttons = (GameButton[])Field(ev, "m_Button");
				ev.Start_Window();
				Harness.Frames(2);
				Assert.True(ev.Is_Active());		// still open (Is_Active is true while active)
				Until(() => true, 20, "tap 480 320");	// the three buttons share the layout's spot: GREAT takes it
				Assert.Equal(5, ev.Get_Point());
				Until(() => true, 20, "tap 480 320", "wait 2", "tap 480 320");
				Assert.Equal(15, ev.Get_Point());
				buttons[0].SetDisableFlag(true);
				Until(() => true, 20, "tap 480 320");
				Assert.Equal(18, ev.Get_Point());
				buttons[1].SetDisableFlag(true);
				Until(() => true, 20, "tap 480 320");
				Assert.Equal(19, ev.Get_Point());
				buttons[2].SetDisableFlag(true);
				Until(() => true, 20, "tap 480 320");
				Assert.Equal(19, ev.Get_Point());
				buttons[0].SetDisableFlag(false);
				Until(() => !ev.Is_Active(), 2000);
				Until(() => true, 20, "tap 480 320");	// closed: GREAT, enabled again, no longer scores
				Assert.Equal(19, ev.Get_Point());
				Assert.Equal(ev.Get_Point(), ev.GetEvaluatePoint());
				ev.Start_Window();
				Assert.Equal(0, ev.Get_Point());
				Assert.True(ev.Is_Active());
			}
		}
	}
}
