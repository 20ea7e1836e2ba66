using System;
using LitJson;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Part H2: ranking, trivia, mail, mission card, login bonus, tutorial and the debug tools.</summary>
	public class RankingTriviaMailTests
	{
		// ---- helpers: the boot path's log-in, made here; a window driven as its (scriptless) host scene would ----

		/// <summary>A user registered and logged in, its data read (what PreTitleLogIn leaves); body fields set first when given.</summary>
		static UserData LogIn(string bodyJson = null)
		{
			// A server of its own, so that the users other tests made are not in its rankings.
			if (Start.Host.Server != null) { Start.Host.Server.Stop(); Start.Host.Server = null; }
			Harness.Boot(server: true);
			Engine.LoadScene("NoLevel");
			Harness.Frames(3);
			Register();
			if (bodyJson != null) Call(NetworkUtility.eStub.ID0202, "{\"User\":" + bodyJson + "}");
			UserData user = MonoSingleton<UserData>.instance;
			user.SetNetBody(Call(NetworkUtility.eStub.ID0201));
			return user;
		}

		static void Register()
		{
			UserData user = MonoSingleton<UserData>.instance;
			JsonData reg = JsonMapper.ToObject(Call(NetworkUtility.eStub.ID0101, "test", "1"));
			user.UserId = (string)reg["User"]["username"];
			user.Password = (string)reg["User"]["password"];
			Call(NetworkUtility.eStub.ID0102);
		}

		static string Call(NetworkUtility.eStub stub, params string[] args)
		{
			NetworkUtility net = MonoSingleton<NetworkUtility>.instance;
			net.WwwRequest(stub, args);
			Until(net.IsEnd, stub.ToString());
			Assert.True(net.IsSuccess(), stub + ": " + net.GetError());
			return net.GetData();
		}

		/// <summary>A request through MenuServerDataMan, as the menu scenes make it, run to its end.</summary>
		static void Request(MenuServerDataMan.eKind kind, int param0 = 0, int param1 = 0)
		{
			MenuServerDataMan data = MenuServerDataMan.GetComponent();
			Assert.True(data.Request(kind, param0, param1, 0f, string.Empty, null, false), kind.ToString());
			Until(data.IsComplete, kind.ToString());
			data.ClearContinueFlag();
		}

		/// <summary>Runs frames (the server answers on its own threads) until done holds.</summary>
		static void Until(Func<bool> done, string what)
		{
			for (int i = 0; i < 3000 && !done(); i++) { System.Threading.Thread.Sleep(1); Harness.Frames(1); }
			Assert.True(done(), what);
		}

		static JsonData Stored()
		{
			return JsonMapper.ToObject(Start.Host.Server.GetUserJson(MonoSingleton<UserData>.instance.UserId));
		}

		/// <summary>A level object with the server data component the menu scenes add, for requests made by the rule tests themselves.</summary>
		static void DataLevel()
		{
			new GameObject("LevelScript");
			MenuServerDataMan.AddComponent();
		}

		/// <summary>
		/// The MainMenu scene with MainMenuWindows on its level object, as the start's table joins them
		/// (added here while the table does not carry it yet).
		/// </summary>
		static void MainMenuWithWindows()
		{
			string[] scripts = Start.Host.Scenes["MainMenu"];
			Engine.LoadScene("MainMenu");
			if (Array.IndexOf(scripts, "MainMenuWindows") < 0)
				Start.Host.Fill(GameObject.Find("LevelScript").AddComponent<MainMenuWindows>());
		}

		static bool MailListShown()
		{
			WindowMail mail = UnityEngine.Object.FindObjectOfType<WindowMail>();
			return mail != null && mail.GetConnectData() != null && mail.GetConnectData().m_Process == WindowMail.eProcess.SELECT_LIST;
		}

		/// <summary>The menu entered: today's stamp card shown and closed with its OK, the mail box open.</summary>
		static void ThroughStampCard()
		{
			MainMenuWithWindows();
			Until(() => UnityEngine.Object.FindObjectOfType<WindowLoginBonusStamp>() != null && UnityEngine.Object.FindObjectOfType<WindowLoginBonusStamp>().IsOpen(), "stamp card open");
			Harness.Run("wait 90", STAMP_OK);
			Until(MailListShown, "mail box open");
			Harness.Run("wait 10");
		}

		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(o);
		}

		// ---- one test a job ----

		[Fact]
		public void Ranking_ShowsEveryUserByPointsWithOwnPlaceAndSwitchesTabs()
		{
			lock (Harness.Lock)
			{
				UserData me = LogIn("{\"nickname\":\"ME\",\"wrestler_point\":50}");
				string myId = me.UserId, myPassword = me.Password;
				Register();
				Call(NetworkUtility.eStub.ID0202, "{\"User\":{\"nickname\":\"TOP\",\"wrestler_point\":300}}");
				me.UserId = myId; me.Password = myPassword;
				Call(NetworkUtility.eStub.ID0102);

				Engine.LoadScene("Ranking");
				Ranking ranking = UnityEngine.Object.FindObjectOfType<Ranking>();
				Until(() => Field<object>(ranking, "m_Phase").ToString() == "MAIN", "ranking shown");
				MenuServerDataMan data = MenuServerDataMan.GetComponent();
				Assert.Equal(2, data.GetRankingNum(MenuServerDataMan.eRanking.TOTAL, 0));
				Assert.Equal(2, Field<int>(ranking, "m_RankingMaxB"));

				MenuServerDataMan.RankingParam first = null, mine = null;
				for (int i = 0; i < data.GetRankingMax(); i++)
				{
					MenuServerDataMan.RankingParam p = data.GetRankingDataForIndex(MenuServerDataMan.eRanking.TOTAL, i, 0);
					if (p == null || !p.m_Enable) continue;
					if (p.m_Rank == 1) first = p;
					if (p.m_Mine) mine = p;
				}
				Assert.Equal("TOP", first.m_UserName);
				Assert.Equal(2, mine.m_Rank);
				Assert.Equal(50, mine.m_Value);

				Harness.Run("tap 270 400", "wait 5");
				Assert.Equal(6, Field<int>(ranking, "m_SelectRankingB"));
			}
		}

		[Fact]
		public void Trivia_OpensTheFirstAndMarksItRead()
		{
			lock (Harness.Lock)
			{
				LogIn("{\"win\":1,\"lose\":1}");
				Engine.LoadScene("Trivia");
				Trivia trivia = UnityEngine.Object.FindObjectOfType<Trivia>();
				Until(() => Field<object>(trivia, "m_Phase").ToString() == "MAIN", "trivia shown");
				MenuServerDataMan data = MenuServerDataMan.GetComponent();
				Assert.Equal(6, data.GetTriviaMax());
				Assert.True(data.GetTriviaData(1).m_NewFlag);

				Harness.Run("tap 250 320");
				Until(() => Field<object>(trivia, "m_Phase").ToString() == "MAIN" && !data.GetTriviaData(1).m_NewFlag, "trivia read");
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
				LogIn();
				MainMenuWithWindows();
				Until(() => UnityEngine.Object.FindObjectOfType<WindowLoginBonusStamp>() != null && UnityEngine.Object.FindObjectOfType<WindowLoginBonusStamp>().IsOpen(), "stamp card open");
				WindowLoginBonusStamp card = UnityEngine.Object.FindObjectOfType<WindowLoginBonusStamp>();
				Assert.Equal(GameServer.Api.LOGIN_BONUS_DAYS, Field<int>(card, "m_BonusStampNum"));
				Assert.Equal(1, (int)Stored()["login_bonus_total"]);
				Harness.Run("wait 90", STAMP_OK);
				Until(MailListShown, "mail box open");
				Assert.False(card.IsOpen());
			}
		}

		[Fact]
		public void Mail_ReceivingThePresentAddsItsMoneyToUserData()
		{
			lock (Harness.Lock)
			{
				UserData user = LogIn();
				ThroughStampCard();
				int money = user.GameMoney;
				WindowMail mail = UnityEngine.Object.FindObjectOfType<WindowMail>();
				Harness.Run(PRESENT);
				Until(() => mail.GetConnectData().m_Process == WindowMail.eProcess.SELECT_TEXTUAL && !MenuServerDataMan.GetComponent().GetMailData(1).m_New, "present read");
				Harness.Run("wait 30", GET);
				Until(() => user.GameMoney != money, "present received");
				Assert.Equal(money + GameServer.Api.WELCOME_MONEY, user.GameMoney);
				Assert.True(MenuServerDataMan.GetComponent().GetMailData(1).m_Received);
				Assert.True((bool)Stored()["mails"][0]["is_received"]);
			}
		}

		[Fact]
		public void MissionCard_ACompleteCardsRewardIsTakenAndShownAfterTheMailBox()
		{
			lock (Harness.Lock)
			{
				LogIn("{\"win\":5}");
				ThroughStampCard();
				int money = (int)Stored()["body"]["game_money"];
				Harness.Run(CLOSE);
				Until(() => UnityEngine.Object.FindObjectOfType<WindowCardReward>() != null && UnityEngine.Object.FindObjectOfType<WindowCardReward>().IsOpen(), "reward window open");
				Assert.Equal(money + 1000, (int)Stored()["body"]["game_money"]);
				MenuServerDataMan.SelectMissionCardParam card = MenuServerDataMan.GetComponent().GetSelectMissionCardData();
				Assert.Equal(3, card.m_CompleteNum);
				Assert.True(card.m_IsFinish);
				WindowCardReward window = UnityEngine.Object.FindObjectOfType<WindowCardReward>();
				Assert.True(window.IsOpen());
				Harness.Run("wait 30", "tap 480 560");
				Until(window.IsClose, "reward window closed");
			}
		}

		[Fact]
		public void Tutorial_WrestlerMakingShowsItsStepAndATapMovesToTheNext()
		{
			lock (Harness.Lock)
			{
				UserData user = LogIn();
				Assert.Equal(0, user.TutorialStep);
				Engine.LoadScene("WrestlerMaking");
				Until(() => UnityEngine.Object.FindObjectOfType<TutorialMan>() != null
					&& Field<object>(UnityEngine.Object.FindObjectOfType<TutorialMan>(), "m_TutorialTask").ToString() == "WAIT_MESSAGE", "tutorial message shown");
				Assert.True(MonoSingleton<TutorialDialog>.instance.window_w > 0);

				Harness.Run("tap 480 320");
				Until(() => user.TutorialStep == (int)TutorialMan.eType.MAIN_MENU, "next tutorial step");
			}
		}

		[Fact]
		public void SampleMenuAndDebugLog_AsTheCodeOffersThem()
		{
			lock (Harness.Lock)
			{
				LogIn();
				Engine.LoadScene("SampleMenu");
				SampleMenu menu = UnityEngine.Object.FindObjectOfType<SampleMenu>();
				Harness.Run("wait 40", "tap 660 320", "wait 5", "tap 300 320", "wait 5", "tap 300 320", "wait 5");
				Assert.Equal(95, Field<int>(menu, "m_Price"));
				Harness.Run("tap 480 500", "wait 60");
				Assert.Equal("MESSAGE", Field<object>(menu, "m_Phase").ToString());
				Harness.Run("tap 480 320", "wait 60", "tap 80 590", "wait 30");
				Assert.Equal("PreTitle", Engine.CurrentScene);

				DebugLogMan log = new GameObject("DebugLog").AddComponent<DebugLogMan>();
				int first = log.AddLog("a");
				Assert.Equal(first, log.AddLog("a"));
				Assert.NotEqual(first, log.AddLog("b"));
				Harness.Run("key M");
				Assert.Equal("MEMORY", Field<object>(log, "m_Mode").ToString());
			}
		}

		// ---- rules ----

		[Fact]
		public void MailRule_APresentIsReceivedOnceAndPagedByCategory()
		{
			lock (Harness.Lock)
			{
				UserData user = LogIn();
				DataLevel();
				Request(MenuServerDataMan.eKind.RECEIVE_MAIL, 1, 2);
				MenuServerDataMan data = MenuServerDataMan.GetComponent();
				Assert.Equal(1, data.GetTotalMailMax());
				int money = user.GameMoney;
				Request(MenuServerDataMan.eKind.TRANSMIT_GET_MAIL_ITEM, 1);
				Assert.Equal(money + GameServer.Api.WELCOME_MONEY, user.GameMoney);
				// A second receipt is refused and leaves the money as it is.
				NetworkUtility net = MonoSingleton<NetworkUtility>.instance;
				net.WwwRequest(NetworkUtility.eStub.ID0702, new[] { "1" });
				Until(net.IsEnd, "second receipt");
				Assert.Contains("already received", net.GetData() + net.GetError());
				Assert.Equal(money + GameServer.Api.WELCOME_MONEY, (int)Stored()["body"]["game_money"]);
				Request(MenuServerDataMan.eKind.RECEIVE_MAIL, 1, 0);
				Assert.Equal(2, data.GetTotalMailMax());
			}
		}

		[Fact]
		public void MissionRule_ProgressFollowsWinsAndTheRewardNeedsAllAndComesOnce()
		{
			lock (Harness.Lock)
			{
				LogIn("{\"win\":3}");
				DataLevel();
				Request(MenuServerDataMan.eKind.RECEIVE_PROGRESS_CARD, 1);
				MenuServerDataMan.SelectMissionCardParam card = MenuServerDataMan.GetComponent().GetSelectMissionCardData();
				Assert.Equal(2, card.m_CompleteNum);
				Assert.False(card.m_IsComplete);
				Assert.Contains("card not complete", JsonMapper.ToObject(RawCall("user_cards/get_complete_item", "{\"card_id\":\"1\"}"))["msg"].ToString());

				Call(NetworkUtility.eStub.ID0202, "{\"User\":{\"win\":5}}");
				int money = (int)Stored()["body"]["game_money"];
				Request(MenuServerDataMan.eKind.TRANSMIT_GET_CARD_REWARD, 1);
				Assert.Equal(money + 1000, (int)Stored()["body"]["game_money"]);
				Assert.Contains("already received", JsonMapper.ToObject(RawCall("user_cards/get_complete_item", "{\"card_id\":\"1\"}"))["msg"].ToString());
				Assert.Equal(money + 1000, (int)Stored()["body"]["game_money"]);
			}
		}

		[Fact]
		public void LoginBonusRule_OneStampADayCountingOnAndRoundTheCard()
		{
			lock (Harness.Lock)
			{
				Func<DateTime> clock = GameServer.Api.LoginBonusClock;
				try
				{
					DateTime day = new DateTime(2030, 1, 1, 12, 0, 0);
					GameServer.Api.LoginBonusClock = () => day;
					UserData user = LogIn();
					DataLevel();
					MenuServerDataMan data = MenuServerDataMan.GetComponent();
					int money = (int)Stored()["body"]["game_money"];
					int stamps = 0, paid = 0, lastStamp = 0;
					for (int d = 0; d < GameServer.Api.LOGIN_BONUS_DAYS + 1; d++)
					{
						for (int again = 0; again < 2; again++)
						{
							Call(NetworkUtility.eStub.ID0203, "0", "1");
							int got = data.AnalyzeLoginBonusGetItem();
							Assert.Equal(again == 0 ? 1 : 0, got);
							if (got == 0) continue;
							MenuServerDataMan.LoginBonusGetItemParam item = data.GetLoginBonusGetItemData(0);
							stamps++;
							Assert.Equal(stamps, item.m_TotalDay);
							Assert.Equal((stamps - 1) % GameServer.Api.LOGIN_BONUS_DAYS + 1, item.m_StampID);
							paid += item.m_ItemValue;
							lastStamp = item.m_StampID;
						}
						day = day.AddDays(1);
					}
					Assert.Equal(1, lastStamp);
					Assert.Equal(money + paid, (int)Stored()["body"]["game_money"]);
				}
				finally { GameServer.Api.LoginBonusClock = clock; }
			}
		}

		[Fact]
		public void RankingAndTriviaRule_TopTenAndOwnRowBeyondItAndTriviaOpensWithBattles()
		{
			lock (Harness.Lock)
			{
				UserData me = LogIn("{\"nickname\":\"ME\",\"lose\":4}");
				string myId = me.UserId, myPassword = me.Password;
				for (int i = 0; i < 11; i++)
				{
					Register();
					Call(NetworkUtility.eStub.ID0202, "{\"User\":{\"wrestler_point\":" + (10 + i) + "}}");
				}
				me.UserId = myId; me.Password = myPassword;
				Call(NetworkUtility.eStub.ID0102);
				JsonData ranking = JsonMapper.ToObject(RawCall("user_rankings/load", "{}"))["Ranking"][0];
				Assert.Equal(GameServer.Api.RANKING_TOP, ranking["ranking"].Count);
				Assert.Equal(20, (int)ranking["ranking"][0]["value"]);
				Assert.True(ranking.ToJson().IndexOf("\"ME\"") > 0);
				Assert.True((int)ranking["user_rank"]["rank"] >= 12);

				JsonData trivia = JsonMapper.ToObject(RawCall("user_trivias/load", "{}"))["UserTrivia"];
				int open = 0;
				foreach (JsonData t in trivia) if (!(bool)t["is_lock"]) open++;
				Assert.Equal(1 + 4 / GameServer.Api.TRIVIA_BATTLES, open);
				Assert.Contains("no such trivia", RawCall("user_trivias/unset_new", "{\"user_trivia_id\":\"" + (open + 1) + "\"}"));
			}
		}

		/// <summary>A server path called with the client's session as it is, the answer as sent.</summary>
		static string RawCall(string path, string body)
		{
			string sid = Field<System.Collections.Generic.Dictionary<string, string>>(MonoSingleton<NetworkUtility>.instance, "m_Cookie")["Cookie"];
			using (System.Net.Http.HttpClient http = new System.Net.Http.HttpClient())
			{
				System.Net.Http.HttpRequestMessage req = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, Start.Host.Server.BaseUrl + path);
				req.Content = new System.Net.Http.StringContent(body);
				req.Headers.Add("Cookie", sid);
				return http.Send(req).Content.ReadAsStringAsync().Result;
			}
		}

		// ---- what the server offers a new player, from the start ----

		/// <summary>The server offers an open GPS window: Title shows its button to a player past the tutorial, and it leads to Option.</summary>
		[Fact]
		public void Title_TheGpsButtonOfTheServersOpenWindowLeadsToOption()
		{
			lock (Harness.Lock)
			{
				Harness.NewPlayer();
				Engine.LoadScene("PreTitle");
				Harness.Until(() => Engine.CurrentScene == "Title", 3000);
				Harness.Until(() => Engine.CurrentScene == "Option", 600, "wait 120", "tap 870 70");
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
				Harness.NewPlayer();
				foreach (string scene in new[] { "Ranking", "Trivia" })
				{
					Assert.True(Start.Host.StartScene(scene, 3000));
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
				Harness.NewPlayer();
				Assert.True(Start.Host.StartScene("MainMenu", 3000));
				UserData user = MonoSingleton<UserData>.instance;
				Harness.Until(() => UnityEngine.Object.FindObjectOfType<WindowMail>() != null && UnityEngine.Object.FindObjectOfType<WindowMail>().GetConnectData() != null
					&& UnityEngine.Object.FindObjectOfType<WindowMail>().GetConnectData().m_Process == WindowMail.eProcess.SELECT_LIST, 1000, "wait 90", STAMP_OK);
				int money = user.GameMoney;
				Harness.Until(() => user.GameMoney == money + GameServer.Api.LOGIN_MONEY, 600, "wait 10", "tap 300 165", "wait 30", GET);
				Harness.Until(() => user.GameMoney == money + GameServer.Api.LOGIN_MONEY + GameServer.Api.WELCOME_MONEY, 600, "wait 30", "tap 640 600", "wait 30", PRESENT, "wait 30", GET);
				foreach (JsonData m in JsonMapper.ToObject(Start.Host.Server.GetUserJson(user.UserId))["mails"]) Assert.True((bool)m["is_received"]);
			}
		}
	}
}
