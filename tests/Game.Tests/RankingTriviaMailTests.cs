using LitJson;
using UnityEngine;
using Xunit;

using static Game.Tests.Read;

namespace Game.Tests
{
	/// <summary>Ranking, trivia, mail, mission card, login bonus, tutorial and the debug tools.</summary>
	public class RankingTriviaMailTests
	{
		// ---- helpers: users log in through Harness.LogIn (body fields sent as users/update sends them); the scenes' windows ----

		/// <summary>The Ranking scene loaded and its list shown.</summary>
		static Ranking RankingShown()
		{
			Engine.LoadScene("Ranking");
			Ranking ranking = UnityEngine.Object.FindObjectOfType<Ranking>();
			Harness.Until(Phase(ranking, "MAIN"), 3000);
			return ranking;
		}

		static bool MailListShown()
		{
			WindowMail mail = UnityEngine.Object.FindObjectOfType<WindowMail>();
			return mail != null && mail.GetConnectData() != null && mail.GetConnectData().m_Process == WindowMail.eProcess.SELECT_LIST;
		}

		/// <summary>The menu entered: today's stamp card shown and closed with its OK, the mail box open.</summary>
		static void ThroughStampCard()
		{
			Engine.LoadScene("MainMenu");
			Harness.Until(() => UnityEngine.Object.FindObjectOfType<WindowLoginBonusStamp>() != null && UnityEngine.Object.FindObjectOfType<WindowLoginBonusStamp>().IsOpen(), 3000);
			Harness.Run("wait 90", STAMP_OK);
			Harness.Until(MailListShown, 3000);
			Harness.Run("wait 10");
		}

		// ---- one test a job ----

		/// <summary>
		/// The ranking of every user by points, on a server of its own (so that the users other tests made are not in it):
		/// the top ten in order, then the player's own row beyond them with its place; the tab switch.
		/// </summary>
		[Fact]
		public void Ranking_ShowsTheTopTenByPointsThenOwnPlaceAndSwitchesTabs()
		{
			lock (Harness.Lock)
			{
				if (Start.Host.Server != null) { Start.Host.Server.Stop(); Start.Host.Server = null; }
				for (int i = 0; i < 12; i++)
				{
					Harness.LogIn();
					string name = i == 10 ? "TOP" : i == 11 ? "ME" : "U" + i;
					Harness.Call(NetworkUtility.eStub.ID0202, "{\"User\":{\"nickname\":\"" + name + "\",\"wrestler_point\":" + (i == 11 ? 5 : 10 + i) + "}}");
				}

				Ranking ranking = RankingShown();
				MenuServerDataMan data = MenuServerDataMan.GetComponent();
				Assert.Equal(11, data.GetRankingNum(MenuServerDataMan.eRanking.TOTAL, 0));
				Assert.Equal(11, Field<int>(ranking, "m_RankingMaxB"));
				for (int i = 0; i < 10; i++)
				{
					MenuServerDataMan.RankingParam p = data.GetRankingDataForIndex(MenuServerDataMan.eRanking.TOTAL, i, 0);
					Assert.Equal(i + 1, p.m_Rank);
					Assert.Equal(20 - i, p.m_Value);
					Assert.False(p.m_Mine);
				}
				Assert.Equal("TOP", data.GetRankingDataForIndex(MenuServerDataMan.eRanking.TOTAL, 0, 0).m_UserName);
				MenuServerDataMan.RankingParam mine = data.GetRankingDataForIndex(MenuServerDataMan.eRanking.TOTAL, 10, 0);
				Assert.True(mine.m_Mine);
				Assert.Equal("ME", mine.m_UserName);
				Assert.Equal(12, mine.m_Rank);
				Assert.Equal(5, mine.m_Value);

				Harness.Run("tap 270 400", "wait 5");
				Assert.Equal(6, Field<int>(ranking, "m_SelectRankingB"));
			}
		}

		[Fact]
		public void Trivia_OpensTheFirstAndMarksItRead()
		{
			lock (Harness.Lock)
			{
				Harness.LogIn();
				Harness.Call(NetworkUtility.eStub.ID0202, "{\"User\":{\"win\":1,\"lose\":1}}");
				Engine.LoadScene("Trivia");
				Trivia trivia = UnityEngine.Object.FindObjectOfType<Trivia>();
				Harness.Until(Phase(trivia, "MAIN"), 3000);
				MenuServerDataMan data = MenuServerDataMan.GetComponent();
				Assert.Equal(6, data.GetTriviaMax());
				Assert.True(data.GetTriviaData(1).m_NewFlag);

				Harness.Run("tap 250 320");
				Harness.Until(() => Field<object>(trivia, "m_Phase").ToString() == "MAIN" && !data.GetTriviaData(1).m_NewFlag, 3000);
				Assert.True(Field<bool>(trivia, "m_OnWindowContent"));
				Assert.Equal(1, Field<int>(trivia, "m_TriviaID"));
				Assert.False(data.GetTriviaData(1).m_NewFlag);
				Assert.Equal(1, (int)Stored()["trivias_read"][0]["id"]);
			}
		}

		// The main menu's windows, as MainMenuWindows (on the MainMenu scene) opens them: today's stamp card,
		// then the mail box, then a complete mission card's reward. Taps: the stamp card's OK, the present
		// (second in the list, newest first), its Get button, the mail box's Close (from the list).
		const string STAMP_OK = "tap 480 580", PRESENT = "tap 300 245", GET = "tap 760 520", CLOSE = "tap 880 600";

		[Fact]
		public void LoginBonus_TheMenuShowsTodaysStampCardAndItsOkClosesIt()
		{
			lock (Harness.Lock)
			{
				Harness.LogIn();
				Engine.LoadScene("MainMenu");
				Harness.Until(() => UnityEngine.Object.FindObjectOfType<WindowLoginBonusStamp>() != null && UnityEngine.Object.FindObjectOfType<WindowLoginBonusStamp>().IsOpen(), 3000);
				WindowLoginBonusStamp card = UnityEngine.Object.FindObjectOfType<WindowLoginBonusStamp>();
				Assert.Equal(GameServer.Api.LOGIN_BONUS_DAYS, Field<int>(card, "m_BonusStampNum"));
				Assert.Equal(1, (int)Stored()["login_bonus_total"]);
				Harness.Run("wait 90", STAMP_OK);
				Harness.Until(MailListShown, 3000);
				Assert.False(card.IsOpen());
			}
		}

		[Fact]
		public void MissionCard_ACompleteCardsRewardIsTakenAndShownAfterTheMailBox()
		{
			lock (Harness.Lock)
			{
				Harness.LogIn();
				Harness.Call(NetworkUtility.eStub.ID0202, "{\"User\":{\"win\":5}}");
				ThroughStampCard();
				int money = (int)Stored()["body"]["game_money"];
				Harness.Run(CLOSE);
				Harness.Until(() => UnityEngine.Object.FindObjectOfType<WindowCardReward>() != null && UnityEngine.Object.FindObjectOfType<WindowCardReward>().IsOpen(), 3000);
				Assert.Equal(money + 1000, (int)Stored()["body"]["game_money"]);
				MenuServerDataMan.SelectMissionCardParam card = MenuServerDataMan.GetComponent().GetSelectMissionCardData();
				Assert.Equal(3, card.m_CompleteNum);
				Assert.True(card.m_IsFinish);
				WindowCardReward window = UnityEngine.Object.FindObjectOfType<WindowCardReward>();
				Assert.True(window.IsOpen());
				Harness.Run("wait 30", "tap 480 560");
				Harness.Until(window.IsClose, 3000);
			}
		}

		[Fact]
		public void SampleMenuAndDebugLog_AsTheCodeOffersThem()
		{
			lock (Harness.Lock)
			{
				Harness.LogIn();
				Engine.LoadScene("SampleMenu");
				SampleMenu menu = UnityEngine.Object.FindObjectOfType<SampleMenu>();
				Harness.Run("wait 40", "tap 660 320", "wait 5", "tap 300 320", "wait 5", "tap 300 320", "wait 5");
				Assert.Equal(95, Field<int>(menu, "m_Price"));
				Harness.Run("tap 480 500", "wait 60");
				Assert.Equal("MESSAGE", Field<object>(menu, "m_Phase").ToString());
				Harness.Run("tap 480 320", "wait 60", "tap 80 590", "wait 30");
				Assert.Equal("PreTitle", Engine.CurrentScene);

				// The debug overlay sits on the managers' prefab beside SystemDebug, in every scene; M switches its mode.
				DebugLogMan log = GameObject.Find(GlobalScriptManLoader.GLOBAL_SCRIPT_MAN_NAME).GetComponent<DebugLogMan>();
				int first = log.AddLog("a");
				Assert.Equal(first, log.AddLog("a"));
				Assert.NotEqual(first, log.AddLog("b"));
				Harness.Run("key M");
				Assert.Equal("MEMORY", Field<object>(log, "m_Mode").ToString());
				Assert.StartsWith("mono:", log.GetLog(0));
				Assert.Equal("PreTitle", log.GetLog(3));
				Harness.Run("key M");
				Assert.Equal("NORMAL", Field<object>(log, "m_Mode").ToString());
			}
		}

		// ---- what the server offers a new player, from the start ----

		/// <summary>The server offers an open GPS window: Title shows its button to a player past the tutorial, and it leads to Option, entered from Title.</summary>
		[Fact]
		public void Title_TheGpsButtonOfTheServersOpenWindowLeadsToOption()
		{
			lock (Harness.Lock)
			{
				Harness.Play(Harness.NewPlayer(), "PreTitle", () => Engine.CurrentScene == "Title", 3000);
				Harness.Until(() => Engine.CurrentScene == "Option", 600, "wait 120", "tap 870 70");
				Assert.Equal(Option.eNextScene.TITLE, Option.s_SourceScene);
			}
		}

		/// <summary>
		/// A player with no wrestler points leaves Ranking and Trivia with the header's Back; the header's level gauge
		/// stands at 0 between the server's level table's first two levels (0 and 100 points).
		/// </summary>
		[Fact]
		public void RankingAndTrivia_BackLeavesThemWithNoPoints()
		{
			lock (Harness.Lock)
			{
				string dir = Harness.NewPlayer();
				foreach (string scene in new[] { "Ranking", "Trivia" })
				{
					Harness.Play(dir, scene, () => Engine.CurrentScene == scene, 1);
					Harness.Run("wait 200");
					Assert.Equal(0, MonoSingleton<UserData>.instance.WrestlerPointTotal);
					MainMenuInterface header = UnityEngine.Object.FindObjectOfType<MainMenuInterface>();
					Assert.Equal(0f, (float)typeof(MainMenuInterface).GetField("m_LevelUpProg", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(header));
					Harness.Until(() => Engine.CurrentScene == "MainMenu", 600, "tap 60 40");
				}
			}
		}

		/// <summary>
		/// The mail box's two presents (the newest, the login bonus, first in the list): each read, received with Get
		/// (then Back to the list) adds its money.
		/// </summary>
		[Fact]
		public void Mail_BothPresentsAreReceived()
		{
			lock (Harness.Lock)
			{
				Harness.Play(Harness.NewPlayer(), "MainMenu", () => Engine.CurrentScene == "MainMenu", 1);
				UserData user = MonoSingleton<UserData>.instance;
				Harness.Until(MailListShown, 1000, "wait 90", STAMP_OK);
				int money = user.GameMoney;
				Harness.Until(() => user.GameMoney == money + GameServer.Api.LOGIN_MONEY, 600, "wait 10", "tap 300 165", "wait 30", GET);
				Harness.Until(() => user.GameMoney == money + GameServer.Api.LOGIN_MONEY + GameServer.Api.WELCOME_MONEY, 600, "wait 30", "tap 640 600", "wait 30", PRESENT, "wait 30", GET);
				foreach (JsonData m in JsonMapper.ToObject(Start.Host.Server.GetUserJson(user.UserId))["mails"]) Assert.True((bool)m["is_received"]);
				// the mail box's own list: each read (no longer new) and received
				foreach (int id in new[] { 1, 2 })
				{
					Assert.False(MenuServerDataMan.GetComponent().GetMailData(id).m_New);
					Assert.True(MenuServerDataMan.GetComponent().GetMailData(id).m_Received);
				}
			}
		}
	}
}
