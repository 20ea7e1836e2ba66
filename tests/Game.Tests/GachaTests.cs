using System;
using System.Reflection;
using LitJson;
using UnityEngine;
using Xunit;

using static Game.Tests.Read;

namespace Game.Tests
{
	/// <summary>
	/// The Gacha scene's jobs (draw, gacha bonus, purchase and detail page) run through the
	/// scripts against the server stand-in.
	/// </summary>
	public class GachaTests
	{
		// Screen points of the Gacha layouts (Resources/Layout/Gacha.*).
		const string GROUP_NORMAL = "tap 250 180";		// group 2: ノーマルガチャ, 100 game money
		const string GROUP_SPECIAL = "tap 700 180";		// group 4: スペシャルガチャ, 30 special money or one ticket
		const string DETAIL_NORMAL = "tap 250 255";		// detail button of group 2
		const string YES = "tap 600 430";				// confirm / purchase / ticket / retry: yes
		const string YES_BONUS = "tap 600 350";			// confirm yes while the bonus campaign shows (special money)
		const string NO = "tap 360 430";
		const string BONUS_GUIDE = "tap 480 520";		// confirm window: the bonus guide
		const string BONUS_CLOSE = "tap 860 100";		// WindowGachaBonus close
		const string BONUS_GET_CLOSE = "tap 480 480";	// WindowGachaBonusGet close
		const string WEBVIEW_CLOSE = "tap 870 80";
		const string ANYWHERE = "tap 480 300";
		const string MESSAGE_CLOSE = "tap 480 470";		// the message window's close (a skill drawn again)

		// The start's `-- Gacha` on the player's data folder, up to the gacha select.
		static Gacha OpenGacha(string dir)
		{
			Gacha g = null;
			Harness.Play(dir, "Gacha", () => (g = UnityEngine.Object.FindObjectOfType<Gacha>()) != null && Read.Phase(g, "SELECT_GACHA")(), 300);
			return g;
		}

		// Whether the scene's phase is the confirm phase and its window (m_WindowCommon, m_WindowTicket) is open, so that its buttons take a tap.
		static Func<bool> Asks(Gacha g, string phase, string window)
		{
			return () => Read.Phase(g, phase)() && Field<WindowCommon>(g, window).IsOpen();
		}

		static Func<bool> Task(MonoBehaviour o, string task) { return () => Field(o, "m_EffectTask").ToString() == task; }

		// Whether the drawn item is shown (the server's answer came) and its reveal sprite has stopped, so that a tap goes on:
		// the state (Gacha's m_EffectTask, ResultGachaGetItem's m_Process) is GET_ITEM past its first frame.
		static Func<bool> Revealed(MonoBehaviour o, string state, string init, string sprite)
		{
			return () => Field(o, state).ToString() == "GET_ITEM" && (bool)Field(o, init)
				&& !((GameSprite2D)((Array)Field(o, "m_Sprite")).GetValue((int)Enum.Parse(o.GetType().GetNestedType("eSprite", BindingFlags.NonPublic), sprite))).IsAnim(0);
		}

		static Func<bool> Revealed(Gacha g) { return Revealed(g, "m_EffectTask", "m_InitEffectTask", "WRITE_APPLAUSE_TICKET"); }

		// A tap on the shown item, until the draw's effect reaches task; a skill the player owns already is a draw
		// that first tells of its raised use count (or its discipline) in a message, closed once it has opened.
		static void TapOn(Gacha g, string task)
		{
			Harness.Until(() => !Task(g, "GET_ITEM")(), 300, ANYWHERE);
			if (Task(g, "MESSAGE_SKILL_ADD_COUNT")() || Task(g, "MESSAGE_SKILL_DISCIPLINE")())
			{
				Harness.Until(() => (bool)Field(g, "m_InitEffectTask") && Field(g, "m_WindowPlayAnime").ToString() == "NULL", 300);
				Harness.Until(() => !Task(g, "MESSAGE_SKILL_ADD_COUNT")() && !Task(g, "MESSAGE_SKILL_DISCIPLINE")(), 300, MESSAGE_CLOSE);
			}
			Harness.Until(Task(g, task), 300);
		}

		// Whether the client's data holds the item a draw handed out.
		static bool Owned(MenuServerDataMan.eItemKind kind, int id)
		{
			switch (kind)
			{
				case MenuServerDataMan.eItemKind.TECHNIC: return MonoSingleton<SkillInfo>.instance.GetData(id).HaveFlag;
				case MenuServerDataMan.eItemKind.PERFORMANCE: return MonoSingleton<PerformanceInfo>.instance.GetData(id).m_HaveFlag;
				case MenuServerDataMan.eItemKind.VOICE: return MonoSingleton<VoiceInfo>.instance.GetData(id).m_HaveFlag;
				case MenuServerDataMan.eItemKind.EDIT_PARTS: return MonoSingleton<EditPartsInfo>.instance.GetData(id).HaveFlag;
				case MenuServerDataMan.eItemKind.CONSUME_ITEM: return MonoSingleton<ConsumeItemInfo>.instance.GetHaveNum(id) > 0;
			}
			return false;
		}

		[Fact]
		public void Draw_PaysCoinsAndTheDrawnItemIsInUserData()
		{
			lock (Harness.Lock)
			{
				Gacha g = OpenGacha(Harness.NewPlayer());
				int money = (int)Stored()["body"]["game_money"];
				Harness.Until(Asks(g, "CONFIRM_PLAY", "m_WindowCommon"), 300, GROUP_NORMAL);
				Harness.Until(Revealed(g), 1000, YES);
				Assert.True(Read.Phase(g, "EFFECT_GACHA")());
				MenuServerDataMan.GetGachaParam got = MenuServerDataMan.GetComponent().GetGachaData();
				Assert.Equal(1, got.m_ItemMax);
				Assert.True(Owned(got.m_ItemKindArray[0], got.m_ItemIDArray[0]));
				Assert.Equal(money - 100, (int)Stored()["body"]["game_money"]);

				TapOn(g, "QUESTION_RETRY");
				Harness.Until(Read.Phase(g, "SELECT_GACHA"), 1000, "wait 40", NO);
			}
		}

		// A player who bought 100 special money (the test's own paid billing) draws the special gacha
		// for 30: the bonus guide shows the points, and reaching the first tier (30) grants its reward,
		// a gacha ticket, which at the next start pays the special gacha instead of the money.
		[Fact]
		public void Bonus_PointsReachTheTier_TheRewardIsShown_AndItsTicketPaysTheNextDraw()
		{
			lock (Harness.Lock)
			{
				string dir = Harness.NewPlayer(() => Harness.BuySpecialMoney(100));
				Gacha g = OpenGacha(dir);
				Assert.Equal(100, MonoSingleton<UserData>.instance.SpecialMoney);
				Harness.Until(Read.Phase(g, "CONFIRM_BONUS"), 300, GROUP_SPECIAL, "wait 40", BONUS_GUIDE, "wait 30");
				Harness.Until(Read.Phase(g, "CONFIRM_PLAY"), 300, BONUS_CLOSE, "wait 40");
				Harness.Until(Revealed(g), 1000, YES_BONUS);
				Assert.True(MenuServerDataMan.GetComponent().GetGachaData() != null);
				TapOn(g, "NOTICE_GET_BONUS");
				Harness.Until(Task(g, "NOTICE_GET_BONUS"), 300, "wait 30");
				JsonData u = Stored();
				Assert.Equal(70, (int)u["body"]["special_money"]);
				Assert.Equal(30, (int)u["gacha_bonus_point"]);
				Assert.Equal(1, TicketsOf(u));
				Harness.Until(() => !Task(g, "NOTICE_GET_BONUS")(), 300, BONUS_GET_CLOSE, "wait 40");

				g = OpenGacha(dir);
				Assert.Equal(1, MonoSingleton<ConsumeItemInfo>.instance.GetHaveNum(GameServer.Api.GACHA_TICKET_ID));
				Harness.Until(Asks(g, "CONFIRM_TICKET", "m_WindowTicket"), 300, GROUP_SPECIAL);
				Harness.Until(Revealed(g), 1000, YES);
				Assert.True(Read.Phase(g, "EFFECT_GACHA")());
				MenuServerDataMan.GetGachaParam got = MenuServerDataMan.GetComponent().GetGachaData();
				Assert.True(Owned(got.m_ItemKindArray[0], got.m_ItemIDArray[0]));
				Assert.Equal(0, MonoSingleton<ConsumeItemInfo>.instance.GetHaveNum(GameServer.Api.GACHA_TICKET_ID));
				Assert.Equal(70, (int)Stored()["body"]["special_money"]);
				Assert.Equal(0, TicketsOf(Stored()));
			}
		}

		[Fact]
		public void TooFewCoins_GoesToPurchase_AndTheDetailPageOpensInTheWebView()
		{
			lock (Harness.Lock)
			{
				Gacha g = OpenGacha(Harness.NewPlayer());
				Harness.Until(Read.Phase(g, "WEB_VIEW"), 300, DETAIL_NORMAL, "wait 20");
				Harness.Until(Read.Phase(g, "SELECT_GACHA"), 300, WEBVIEW_CLOSE, "wait 40");

				Harness.Until(Read.Phase(g, "QUESTION_PURCHASE"), 300, GROUP_SPECIAL, "wait 40");
				Harness.Until(() => Engine.CurrentScene == "Purchase", 600, YES);
				Assert.Equal(1, MonoSingleton<UserData>.instance.SelectedGachaGroup);
			}
		}

		// Screen points of the GachaMenu layouts (Resources/Layout/GachaMenu.*, ResultGachaGetItem.*).
		const string MENU_TAB_PICKUP = "tap 750 120";	// page tab 3: the pickup page (gachas 4 and 5)
		const string MENU_PLAY_SINGLE = "tap 330 560";
		const string MENU_YES = "tap 600 430";
		const string MENU_NO = "tap 360 430";			// the retry question after a draw: no
		const string MENU_BACK = "tap 60 40";

		// The menu with its banner pages: the pickup page's single draw pays 100 game money, the
		// drawn item is shown by ResultGachaGetItem and owned, no retry goes back to the pages,
		// and back leaves for the main menu.
		[Fact]
		public void GachaMenu_BannerPages_PickupDrawShownByTheResult_BackToMainMenu()
		{
			lock (Harness.Lock)
			{
				GachaMenu m = null;
				Harness.Play(Harness.NewPlayer(), "GachaMenu", () => (m = UnityEngine.Object.FindObjectOfType<GachaMenu>()) != null && Field(m, "m_Phase").ToString() == "SELECT_GACHA", 300);
				int money = (int)Stored()["body"]["game_money"];
				MenuServerDataMan.GameSettingParam setting = MenuServerDataMan.GetComponent().GetGameSettingData();
				Assert.Equal(4, setting.m_GachaBannerDataNum);
				Assert.True(setting.m_GachaBannerData[3].m_EnableFlag);

				Harness.Until(() => (int)Field(m, "m_SelectGachaPage") == 3, 300, MENU_TAB_PICKUP, "wait 20");
				Harness.Until(Read.Phase(m, "CONFIRM_MONEY"), 300, MENU_PLAY_SINGLE, "wait 40");
				Harness.Until(Task(m, "DISP_RESULT_GET_ITEM"), 1000, MENU_YES);
				ResultGachaGetItem result = UnityEngine.Object.FindObjectOfType<ResultGachaGetItem>();
				Harness.Until(Revealed(result, "m_Process", "m_InitProcess", "EFFECT_RESULT_WINDOW_GET_ITEM"), 600);
				MenuServerDataMan.GetGachaParam got = MenuServerDataMan.GetComponent().GetGachaData();
				Assert.Equal(1, got.m_ItemMax);
				Assert.Equal(MenuServerDataMan.eItemKind.TECHNIC, got.m_ItemKindArray[0]);
				Assert.InRange(got.m_ItemIDArray[0], 19, 20);
				Assert.True(Owned(got.m_ItemKindArray[0], got.m_ItemIDArray[0]));
				Assert.Equal(money - 100, (int)Stored()["body"]["game_money"]);

				Harness.Until(Task(m, "QUESTION_RETRY"), 300, ANYWHERE, "wait 60");
				Harness.Until(Read.Phase(m, "SELECT_GACHA"), 1000, MENU_NO, "wait 100");
				Harness.Until(() => Engine.CurrentScene == "MainMenu", 600, MENU_BACK);
			}
		}

		const string TICKET_LIST = "tap 890 590";		// the ticket list window (ItemWindowGachaTicket)
		const string TICKET_LIST_FIRST = "tap 450 200";	// its first entry

		// A player holding a gacha ticket (the bonus reward of a 30 special money draw, bought by the
		// test's own paid billing and drawn at a first start) opens the ticket list at the next start,
		// chooses the ticket, and it pays the special gacha whose ticket it is.
		[Fact]
		public void TicketList_ChoosingTheTicket_PaysItsGacha()
		{
			lock (Harness.Lock)
			{
				string dir = Harness.NewPlayer(() => Harness.BuySpecialMoney(30));
				OpenGacha(dir);
				Harness.Until(() => TicketsOf(Stored()) == 1, 1000, GROUP_SPECIAL, "wait 40", YES_BONUS, "wait 150");
				Gacha g = OpenGacha(dir);
				Assert.Equal(1, MonoSingleton<ConsumeItemInfo>.instance.GetHaveNum(GameServer.Api.GACHA_TICKET_ID));
				Harness.Until(() => (bool)Field(g, "m_OnWindowTicket"), 300, TICKET_LIST, "wait 30");
				Harness.Until(Asks(g, "CONFIRM_TICKET", "m_WindowTicket"), 300, TICKET_LIST_FIRST);
				Assert.Equal(GameServer.Api.GACHA_TICKET_ID, (int)Field(g, "m_TicketID"));
				Harness.Until(Revealed(g), 1000, YES);
				Assert.True(Read.Phase(g, "EFFECT_GACHA")());
				Assert.Equal(0, TicketsOf(Stored()));
				Assert.Equal(0, MonoSingleton<ConsumeItemInfo>.instance.GetHaveNum(GameServer.Api.GACHA_TICKET_ID));
			}
		}

		static int TicketsOf(JsonData u)
		{
			foreach (JsonData c in u["consume_items"]) if ((int)c["consume_item_id"] == GameServer.Api.GACHA_TICKET_ID) return (int)c["value"];
			return 0;
		}
	}
}
