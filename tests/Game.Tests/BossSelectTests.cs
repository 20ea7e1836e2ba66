using System;
using UnityEngine;
using Xunit;

using static Game.Tests.Harness;
using static Game.Tests.Read;

namespace Game.Tests
{
	/// <summary>Opponent select (BossSelect, BossSelectTag) and the main-menu header (MainMenuInterface).</summary>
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

		static Func<bool> InScene(string scene) { return () => Engine.CurrentScene == scene; }

		/// <summary>Sends the user's body to the server as the client does (users/update).</summary>
		static void Save(UserData user) { Call(NetworkUtility.eStub.ID0202, user.GetNetBodyJson()); }

		/// <summary>A wrestler hurt in every part, with no action points left: the header offers a massage.</summary>
		static void Tired(UserData user)
		{
			user.NeckDamage = user.ArmDamage = user.WaistDamage = user.LegDamage = 60;
			user.ActionPoint = 0;
			Save(user);
		}

		/// <summary>Massage from the condition window; at 0 action points it fails and the host opens the recharge offers.</summary>
		static readonly string[] MassageFails = { CONDITION, "wait 30", MASSAGE, "wait 90", YES, "wait 90" };

		// ---- job 1: choose an opponent and fight ----

		[Fact]
		public void BossSelectTag_FightLoadsBattleWithTheServersTeam()
		{
			lock (Harness.Lock)
			{
				Play(NewPlayer(), "BossSelectTag", InScene("Battle"), 1000, "wait 200", FIGHT);	// the entry loads the team's stage from the server
				UserData user = MonoSingleton<UserData>.instance;
				Assert.Equal(1, user.NowStageNumber);
				// The stage's last team (index 10 of boss flag 2): id 211, wrestlers 211 and 212.
				Assert.Equal(211, user.TagTeamId);
				Assert.Equal(211, user.EnemyWrestlerId);
				Assert.Equal(212, user.TagWrestlerId);
			}
		}

		/// <summary>
		/// A match from the start against the opponent BossSelect offers: Fight, then the VS start button, and at each
		/// skill select the strongest skill (slot 3, WrestlerMaking's third), slots 1 and 2 once it has no uses left.
		/// The opponent's id.
		/// </summary>
		static int Match()
		{
			Assert.True(Start.Host.StartScene("BossSelect", 3000));
			Until(Phase(UnityEngine.Object.FindObjectOfType<BossSelect>(), "SELECT"), 400);
			Until(InScene("Battle"), 200, FIGHT);
			int enemy = MonoSingleton<UserData>.instance.EnemyWrestlerId;
			Func<bool> select = Phase(UnityEngine.Object.FindObjectOfType<Battle>(), "SKILL_SELECT");
			for (int i = 0, since = 0; i < 6000 && Engine.CurrentScene == "Battle"; i++)
			{
				since = select() ? since + 1 : 0;
				if (since % 10 == 1) Start.Host.Feed(new[] { "tap 440 560", "tap 120 560", "tap 280 560" }[since / 10 % 3]);
				else if (since == 0 && i % 10 == 0) Start.Host.Feed("tap 480 560");
				Start.Host.Step();
			}
			Assert.Equal("MapMenu", Engine.CurrentScene);
			return enemy;
		}

		/// <summary>A new wrestler can beat stage 1's first opponent (within a few matches, while its skills have uses left); BossSelect then offers the second.</summary>
		[Fact]
		public void BossSelect_ANewWrestlerBeatsStage1sFirstOpponentThenMeetsTheSecond()
		{
			lock (Harness.Lock)
			{
				Harness.NewPlayer();
				int n = 0;
				do Assert.Equal(1, Match()); while ((int)Stored()["body"]["win"] == 0 && ++n < 3);
				Assert.Equal(1, (int)Stored()["body"]["win"]);
				Assert.Equal(101, Match());
			}
		}

		/// <summary>A player at stage 6 (a battle result that reached it): BossSelect offers stage 6's first boss and the battle starts, with no exception.</summary>
		[Fact]
		public void BossSelect_AStage6PlayerFightsStage6sFirstBoss()
		{
			lock (Harness.Lock)
			{
				Play(NewPlayer(() => Result("win", "3", "6")), "BossSelect", InScene("Battle"), 1000, "wait 200", FIGHT);
				Frames(100);
				Assert.Equal(6, MonoSingleton<UserData>.instance.NowStageNumber);
				Assert.Equal(601, MonoSingleton<UserData>.instance.EnemyWrestlerId);	// boss_flag 6, lowest id first
				Assert.Empty(Engine.Exceptions);
			}
		}

		// ---- job 2: the event stage road ----

		/// <summary>A battle result sent as Battle sends it (users/battle_finish): p[index] = value pairs set.</summary>
		static void Result(string result, params string[] set)
		{
			string[] p = new string[32];
			for (int i = 0; i < p.Length; i++) p[i] = "0";
			p[0] = result; p[1] = "cpu"; p[2] = ""; p[22] = ""; p[28] = "";
			for (int i = 0; i < set.Length; i += 2) p[int.Parse(set[i])] = set[i + 1];
			Call(NetworkUtility.eStub.ID0206, p);
		}

		/// <summary>A won event-stage battle (stage, level, wrestler in p[29..31]).</summary>
		static void Win(int stage, int level, int wrestler)
		{
			Result("win", "29", stage.ToString(), "30", level.ToString(), "31", wrestler.ToString());
		}

		const string ROAD_SQUARE_1 = "tap 46 196", ROAD_SQUARE_3 = "tap 222 196", ROAD_FIGHT = "tap 480 580";
		const string HEADER_BACK = "tap 60 40";

		/// <summary>
		/// The road opens at the level's progress (square 2 after square 1 is beaten); a tapped
		/// square is chosen, a beaten one is not; FIGHT loads Battle with the chosen wrestler set as
		/// Battle reads it.
		/// </summary>
		[Fact]
		public void EllaLioStage_FightsTheChosenWrestlerOfTheRoad()
		{
			lock (Harness.Lock)
			{
				Play(NewPlayer(() => Win(1, 1, 101)), "EllaLioStage", () => true, 0);
				UserData user = MonoSingleton<UserData>.instance;
				Until(Phase(UnityEngine.Object.FindObjectOfType<EllaLioStage>(), "SELECT"), 600);
				Until(InScene("Battle"), 300, "wait 30", ROAD_SQUARE_3, "wait 10", ROAD_SQUARE_1, "wait 10", ROAD_FIGHT);
				Assert.Equal(BattleConst.eFightMode.ELLALIO_STAGE_UNDERCARD, user.FightMode);
				Assert.Equal(1, user.LastEllaLioStageID);
				Assert.Equal(103, user.EllaLioStageWrestlerID);
				Assert.Equal(103, user.EllaLioStageWrestlerData.Id);
			}
		}

		/// <summary>
		/// The reward rule: with a reward to take the stage opens its reward window first; only a
		/// reached achievement's reward is taken, once. With two squares of level 1 beaten, the first
		/// (two beaten, 100 coins) is taken; the next tap takes nothing. Back leads to the road, then
		/// to the main menu.
		/// </summary>
		[Fact]
		public void EllaLioStage_OnlyAReachedRewardIsTakenOnce()
		{
			lock (Harness.Lock)
			{
				Play(NewPlayer(() => { Win(1, 1, 101); Win(1, 1, 102); }), "EllaLioStage", () => true, 0);
				UserData user = MonoSingleton<UserData>.instance;
				EllaLioStage stage = UnityEngine.Object.FindObjectOfType<EllaLioStage>();
				Until(Phase(stage, "REWARD"), 600);
				int money = user.GameMoney;
				Harness.Run("wait 60", "tap 256 224", "wait 60");	// the first reward (level 1: two beaten)
				Assert.Equal(money + 100, user.GameMoney);
				Harness.Run("tap 256 224", "wait 60");
				Assert.Equal(money + 100, user.GameMoney);
				Until(Phase(stage, "SELECT"), 100, HEADER_BACK);
				Until(InScene("MainMenu"), 200, "wait 30", HEADER_BACK);
			}
		}

		// ---- job 3: regulation battles' rewards ----

		/// <summary>
		/// The server's open series event (users/main_menu names it) counts the player's matches, 3 a win and 1 a
		/// loss; MapRegulation's reward window lists its rewards (3, 6, 10 points), marks those the points reach
		/// and pays them into the user's data.
		/// </summary>
		[Fact]
		public void MapRegulation_MatchesCountAndTheWindowPaysTheRewardsThePointsReach()
		{
			lock (Harness.Lock)
			{
				Harness.NewPlayer();
				int n = 0;
				do Match(); while (SeriesPoints() < 3 && ++n < 3);
				int points = SeriesPoints(), money = (int)Stored()["body"]["game_money"];
				Assert.True(points >= 3);
				Assert.True(Start.Host.StartScene("MapRegulation", 3000));
				WindowRegulationReward window = null;
				Until(() => (window = UnityEngine.Object.FindObjectOfType<WindowRegulationReward>()) != null && window.IsOpen(), 300);
				var F = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
				Assert.Equal(3, (int)typeof(WindowRegulationReward).GetField("m_RewardMax", F).GetValue(window));
				Assert.Equal(points, (int)typeof(WindowRegulationReward).GetField("m_UserPoint", F).GetValue(window));
				ItemWindowRegulationReward list = (ItemWindowRegulationReward)((ItemWindowBase[])typeof(WindowRegulationReward).GetField("m_ItemWindow", F).GetValue(window))[0];
				GameSprite2D[] reached = (GameSprite2D[])typeof(ItemWindowRegulationReward).GetField("m_ItemParamRewardSpriteComplete", F).GetValue(list);
				int paid = 0;
				for (int i = 0; i < 3; i++)
				{
					Assert.Equal(points >= new[] { 3, 6, 10 }[i], reached[i].IsVisible());
					if (reached[i].IsVisible()) paid += 100 * (i + 1);
				}
				Assert.Equal(money + paid, (int)Stored()["body"]["game_money"]);
			}
		}

		/// <summary>The user's points in the server's open series event (1).</summary>
		static int SeriesPoints()
		{
			LitJson.JsonData u = Stored();
			return u.ContainsKey("series_points") && u["series_points"].ContainsKey("1") ? (int)u["series_points"]["1"] : 0;
		}

		// ---- job 4: the header ----

		[Fact]
		public void Header_RenameSendsTheNewName()
		{
			lock (Harness.Lock)
			{
				Play(NewPlayer(), "Trivia", () => Phase(UnityEngine.Object.FindObjectOfType<Trivia>(), "MAIN")(), 400);
				UserData user = MonoSingleton<UserData>.instance;
				Harness.Run(NAME_PLATE, "wait 60", YES, "wait 60", "text ニューネーム", "tap 480 300", "wait 10",
					"tap 580 480", "wait 60", YES, "wait 90");
				Assert.Equal("ニューネーム", user.NickName);
				user.SetNetBody(Call(NetworkUtility.eStub.ID0201));
				Assert.Equal("ニューネーム", user.NickName);
			}
		}

		/// <summary>
		/// A massage at 0 action points fails and the host offers a drink, then a recharge with coins. The recharge cost
		/// check: with the coin a recharge costs, the recharge window spends it and fills the points; without it, the
		/// offer is to buy coins and leads to Purchase. A drink fills the points and the massage then takes one and the damage.
		/// </summary>
		[Fact]
		public void Header_MassageWithoutActionPoints_RechargesWithTheCoinItCostsOrADrink()
		{
			lock (Harness.Lock)
			{
				UserData user = LogIn();
				Action massageFails = () =>
				{
					Tired(user);
					Engine.LoadScene("Trivia");
					Until(Phase(UnityEngine.Object.FindObjectOfType<Trivia>(), "MAIN"), 400);
					Harness.Run("wait 120");	// the header's own start
					Harness.Run(MassageFails);
				};
				BuySpecialMoney(1);	// a coin, read back into the user's body
				user.SetNetBody(Call(NetworkUtility.eStub.ID0201));
				massageFails();
				Harness.Run(NO, "wait 120", YES, "wait 120", RECHARGE, "wait 100", CONFIRM_YES, "wait 150");
				Assert.Equal(0, user.SpecialMoney);
				Assert.Equal(user.MaxActionPoint, user.ActionPoint);

				int drinks = MonoSingleton<ConsumeItemInfo>.instance.GetData(1).HaveNum;
				massageFails();
				Harness.Run(YES, "wait 150");	// use a drink
				Assert.Equal(drinks - 1, MonoSingleton<ConsumeItemInfo>.instance.GetData(1).HaveNum);
				// The drink filled the action points and the massage then took one and the damage.
				Assert.Equal(user.MaxActionPoint - 1, user.ActionPoint);
				Assert.Equal(0, user.NeckDamage);

				massageFails();
				Until(InScene("Purchase"), 400, NO, "wait 120", YES);	// no drink; buy coins
				Assert.Equal(0, user.ActionPoint);
			}
		}
	}
}
