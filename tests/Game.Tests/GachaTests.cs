using System;
using LitJson;
using UnityEngine;
using Xunit;

using static Game.Tests.Read;

namespace Game.Tests
{
	/// <summary>
	/// Part E: the Gacha scene's jobs (draw, gacha bonus, purchase and detail page) run through the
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

		// The start's `-- Gacha` on the player's data folder, up to the gacha select.
		static Gacha OpenGacha(string dir)
		{
			Gacha g = null;
			Harness.Play(dir, "Gacha", () => (g = UnityEngine.Object.FindObjectOfType<Gacha>()) != null && Phase(g) == "SELECT_GACHA", 300);
			return g;
		}

		static string Phase(Gacha g)
		{
			return Field(g, "m_Phase").ToString();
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
				Harness.Run(GROUP_NORMAL, "wait 40", YES, "wait 60");
				Assert.Equal("EFFECT_GACHA", Phase(g));
				MenuServerDataMan.GetGachaParam got = MenuServerDataMan.GetComponent().GetGachaData();
				Assert.Equal(1, got.m_ItemMax);
				Assert.True(Owned(got.m_ItemKindArray[0], got.m_ItemIDArray[0]));
				Assert.Equal(money - 100, (int)Stored()["body"]["game_money"]);

				Harness.Run("wait 90", ANYWHERE, "wait 40", NO, "wait 90");
				Assert.Equal("SELECT_GACHA", Phase(g));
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
				string dir = Harness.NewPlayer(() => BuySpecialMoney(100));
				Gacha g = OpenGacha(dir);
				Assert.Equal(100, MonoSingleton<UserData>.instance.SpecialMoney);
				Harness.Run(GROUP_SPECIAL, "wait 40", BONUS_GUIDE, "wait 30");
				Assert.Equal("CONFIRM_BONUS", Phase(g));
				Harness.Run(BONUS_CLOSE, "wait 40");
				Assert.Equal("CONFIRM_PLAY", Phase(g));
				Harness.Run(YES_BONUS, "wait 150", ANYWHERE, "wait 30");
				Assert.True(MenuServerDataMan.GetComponent().GetGachaData() != null);
				Assert.Equal("NOTICE_GET_BONUS", Field(g, "m_EffectTask").ToString());
				JsonData u = Stored();
				Assert.Equal(70, (int)u["body"]["special_money"]);
				Assert.Equal(30, (int)u["gacha_bonus_point"]);
				Assert.Equal(1, TicketsOf(u));
				Harness.Run(BONUS_GET_CLOSE, "wait 40");
				Assert.NotEqual("NOTICE_GET_BONUS", Field(g, "m_EffectTask").ToString());

				g = OpenGacha(dir);
				Assert.Equal(1, MonoSingleton<ConsumeItemInfo>.instance.GetHaveNum(GameServer.Api.GACHA_TICKET_ID));
				Harness.Run(GROUP_SPECIAL, "wait 40");
				Assert.Equal("CONFIRM_TICKET", Phase(g));
				Harness.Run(YES, "wait 60");
				Assert.Equal("EFFECT_GACHA", Phase(g));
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
				Harness.Run(DETAIL_NORMAL, "wait 20");
				Assert.Equal("WEB_VIEW", Phase(g));
				Harness.Run(WEBVIEW_CLOSE, "wait 40");
				Assert.Equal("SELECT_GACHA", Phase(g));

				Harness.Run(GROUP_SPECIAL, "wait 40");
				Assert.Equal("QUESTION_PURCHASE", Phase(g));
				Harness.Run(YES, "wait 60");
				Assert.Equal("Purchase", Engine.CurrentScene);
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

				Harness.Run(MENU_TAB_PICKUP, "wait 20");
				Assert.Equal(3, (int)Field(m, "m_SelectGachaPage"));
				Harness.Run(MENU_PLAY_SINGLE, "wait 40");
				Assert.Equal("CONFIRM_MONEY", Field(m, "m_Phase").ToString());
				Harness.Run(MENU_YES, "wait 120");
				Assert.Equal("DISP_RESULT_GET_ITEM", Field(m, "m_EffectTask").ToString());
				ResultGachaGetItem result = UnityEngine.Object.FindObjectOfType<ResultGachaGetItem>();
				Assert.Equal("GET_ITEM", Field(result, "m_Process").ToString());
				MenuServerDataMan.GetGachaParam got = MenuServerDataMan.GetComponent().GetGachaData();
				Assert.Equal(1, got.m_ItemMax);
				Assert.Equal(MenuServerDataMan.eItemKind.TECHNIC, got.m_ItemKindArray[0]);
				Assert.InRange(got.m_ItemIDArray[0], 19, 20);
				Assert.True(Owned(got.m_ItemKindArray[0], got.m_ItemIDArray[0]));
				Assert.Equal(money - 100, (int)Stored()["body"]["game_money"]);

				Harness.Run(ANYWHERE, "wait 60");
				Assert.Equal("QUESTION_RETRY", Field(m, "m_EffectTask").ToString());
				Harness.Run(MENU_NO, "wait 100");
				Assert.Equal("SELECT_GACHA", Field(m, "m_Phase").ToString());
				Harness.Run(MENU_BACK, "wait 60");
				Assert.Equal("MainMenu", Engine.CurrentScene);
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
				string dir = Harness.NewPlayer(() => BuySpecialMoney(30));
				OpenGacha(dir);
				Harness.Until(() => TicketsOf(Stored()) == 1, 300, GROUP_SPECIAL, "wait 40", YES_BONUS, "wait 150");
				Gacha g = OpenGacha(dir);
				Assert.Equal(1, MonoSingleton<ConsumeItemInfo>.instance.GetHaveNum(GameServer.Api.GACHA_TICKET_ID));
				Harness.Run(TICKET_LIST, "wait 30");
				Assert.True((bool)Field(g, "m_OnWindowTicket"));
				Harness.Run(TICKET_LIST_FIRST, "wait 30");
				Assert.Equal("CONFIRM_TICKET", Phase(g));
				Assert.Equal(GameServer.Api.GACHA_TICKET_ID, (int)Field(g, "m_TicketID"));
				Harness.Run(YES, "wait 60");
				Assert.Equal("EFFECT_GACHA", Phase(g));
				Assert.Equal(0, TicketsOf(Stored()));
				Assert.Equal(0, MonoSingleton<ConsumeItemInfo>.instance.GetHaveNum(GameServer.Api.GACHA_TICKET_ID));
			}
		}

		// The test's own paid purchase of special money for the logged-in player.
		static void BuySpecialMoney(int amount)
		{
			Start.Host.Server.SetPaid(MonoSingleton<UserData>.instance.UserId, true);
			Harness.Call(NetworkUtility.eStub.ID0504, "0", amount.ToString(), "test");
		}

		static int TicketsOf(JsonData u)
		{
			foreach (JsonData c in u["consume_items"]) if ((int)c["consume_item_id"] == GameServer.Api.GACHA_TICKET_ID) return (int)c["value"];
			return 0;
		}
	}
}
