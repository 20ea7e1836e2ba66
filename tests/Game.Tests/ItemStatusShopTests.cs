using System;
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

using static Game.Tests.Read;

namespace Game.Tests
{
	/// <summary>Items, status, the coin shop and options.</summary>
	public class ItemStatusShopTests
	{
		[Fact]
		public void Status_ShowsTheRecordsPointsAndAchievementsUserDataHolds()
		{
			lock (Harness.Lock)
			{
				Harness.Play(Harness.NewPlayer(), "Status", () => Engine.CurrentScene == "Status", 1);
				UserData user = MonoSingleton<UserData>.instance;
				user.WinCount = 7;
				user.LoseCount = 3;
				user.WrestlerPointTotal = 1234;
				user.PopularCount = 56;
				Engine.LoadScene("Status");
				Harness.Frames(200);

				Assert.Empty(Engine.Exceptions);
				ItemWindowResult record = UnityEngine.Object.FindObjectOfType<ItemWindowResult>();
				Assert.Equal(7, (int)Field(record, "m_WinNum"));
				Assert.Equal(3, (int)Field(record, "m_LoseNum"));
				Assert.True(Shows("1234"));
				Assert.True(Shows("56"));
				// the achievement list, one entry each
				Assert.Equal(MonoSingleton<AchievementInfo>.instance.GetListDataMax(), (int)Field(UnityEngine.Object.FindObjectOfType<TabStatusView>(), "m_PrizeMax"));
			}
		}

		[Fact]
		public void StatusTag_ShowsTheTagRecordsAndTagAchievements()
		{
			lock (Harness.Lock)
			{
				// the team's records on the server (user_tags/update), which the start's entry loads
				Harness.Play(Harness.NewPlayer(() => Harness.Call(NetworkUtility.eStub.ID1503, "{\"UserTag\":{\"win\":4,\"lose\":2,\"wrestler_point\":4321,\"popular_point\":65}}")), "StatusTag", () => Engine.CurrentScene == "StatusTag", 1);
				UserData user = MonoSingleton<UserData>.instance;
				Harness.Frames(200);

				Assert.Empty(Engine.Exceptions);
				Assert.Equal(UserData.eMatch.TAG, user.GameMatchMode);
				ItemWindowResult record = UnityEngine.Object.FindObjectOfType<ItemWindowResult>();
				Assert.Equal(4, (int)Field(record, "m_WinNum"));
				Assert.Equal(2, (int)Field(record, "m_LoseNum"));
				Assert.True(Shows("4321"));
				Assert.True(Shows("65"));
				Assert.Equal(MonoSingleton<AchievementInfo>.instance.GetTagListDataMax(), (int)Field(UnityEngine.Object.FindObjectOfType<TabStatusView>(), "m_PrizeMax"));
			}
		}

		[Fact]
		public void Option_SoundSettingKeptThenBackToTheSourceScene()
		{
			lock (Harness.Lock)
			{
				Option.s_SourceScene = Option.eNextScene.MAIN_MENU;
				Harness.Play(Harness.NewPlayer(), "Option", () => Engine.CurrentScene == "Option", 1);
				UserData user = MonoSingleton<UserData>.instance;
				Assert.True(user.BGM);
				// the settings button, BGM off, OK
				Harness.Run("wait 60", "tap 100 300", "wait 60", "tap 400 150", "wait 15", "tap 480 560", "wait 60");
				Assert.False(user.BGM);
				Assert.True(user.SE);
				user.Load();
				Assert.False(user.BGM);

				Harness.Run("tap 60 40", "wait 120");
				Assert.Equal("MainMenu", Engine.CurrentScene);
				Assert.Empty(Engine.Exceptions);
			}
		}

		[Fact]
		public void Option_DividePartsOn_ItsNoticeTakesATapThenOkKeepsItAndBackLeaves()
		{
			lock (Harness.Lock)
			{
				Option.s_SourceScene = Option.eNextScene.MAIN_MENU;
				Harness.Play(Harness.NewPlayer(), "Option", () => Engine.CurrentScene == "Option", 1);
				UserData user = MonoSingleton<UserData>.instance;
				Assert.False(user.IsDressup);
				// the settings, divide parts On: the notice it opens closes on the next tap; then OK and Back
				Harness.Run("wait 60", "tap 100 300", "wait 60", "tap 560 390", "wait 60", "tap 480 320", "wait 30", "tap 480 560", "wait 60", "tap 60 40", "wait 120");
				Assert.Equal("MainMenu", Engine.CurrentScene);
				Assert.True(user.IsDressup);
				Assert.True((bool)JsonMapper.ToObject(Start.Host.Server.GetUserJson(user.UserId))["body"]["is_dressup"]);
				Assert.Empty(Engine.Exceptions);
			}
		}

		[Fact]
		public void Purchase_AgeThenCoinPacksListedNotSoldThenBackToTheSourceScene()
		{
			lock (Harness.Lock)
			{
				Purchase.s_SourceScene = Purchase.eNextScene.STATUS;
				Harness.Play(Harness.NewPlayer(), "Purchase", () => Engine.CurrentScene == "Purchase", 1);
				int coins = MonoSingleton<UserData>.instance.SpecialMoney;
				Harness.Run("wait 200");
				Assert.True(Shows("100 NJG"));
				WindowPurchaseCoin window = UnityEngine.Object.FindObjectOfType<WindowPurchaseCoin>();
				Assert.Equal("SELECT_AGE", Field(window, "m_Process").ToString());

				// the first age, then the first coin pack: this build sells none (open beta), so no billing
				Harness.Run("tap 480 200", "wait 60");
				Assert.Equal("SELECT_COIN", Field(window, "m_Process").ToString());
				Harness.Run("tap 682 200", "wait 60");
				Assert.Equal("SELECT_COIN", Field(window, "m_Process").ToString());
				Assert.Equal(coins, MonoSingleton<UserData>.instance.SpecialMoney);

				Harness.Run("tap 60 40", "wait 120");
				Assert.Equal("Status", Engine.CurrentScene);
				Assert.Empty(Engine.Exceptions);
			}
		}

		// Item scene points: the shop list's first item (the action-point drink), the confirm window's
		// buy / use-yes button, the owned-item window's item, its sell button, the sell window's OK
		// and its confirm Yes; the menu's back button.
		const string SHOP_FIRST = "tap 700 130", CONFIRM_YES = "tap 600 480", OWNED_FIRST = "tap 480 320", SELL = "tap 780 480", SELL_OK = "tap 600 520", BACK = "tap 60 40";

		[Fact]
		public void Item_BuyUseAndSellTheDrinkThenBackToTheSourceScene()
		{
			lock (Harness.Lock)
			{
				Item.s_SourceScene = Item.eNextScene.MAIN_MENU;
				// four match starts spend the points the battle tutorial left (4 of 5), each on the server as it leaves the
				// opponent select, single and tag in turn (users/battle_start)
				string dir = Harness.NewPlayer();
				for (int i = 0; i < 4; i++)
				{
					Harness.Play(dir, i % 2 == 0 ? "BossSelect" : "BossSelectTag", () => Engine.CurrentScene == "Battle", 1000, "wait 200", "tap 800 560");
					Assert.Equal(3 - i, (int)Stored()["body"]["action_point"]);
				}
				Harness.Play(dir, "Item", () => Engine.CurrentScene == "Item", 1);
				Harness.Run("wait 200");
				UserData user = MonoSingleton<UserData>.instance;
				ConsumeItemInfo items = MonoSingleton<ConsumeItemInfo>.instance;
				Assert.Equal(0, user.ActionPoint);
				Assert.True(Shows(items.GetData(1).Name));
				int have = items.GetHaveNum(1), money = user.GameMoney;

				// bought for 100 in game money, then used at once: +5 action points
				Harness.Run(SHOP_FIRST, "wait 60", CONFIRM_YES, "wait 60");
				Assert.Equal(money - 100, user.GameMoney);
				Assert.Equal(have + 1, items.GetHaveNum(1));
				Harness.Run(CONFIRM_YES, "wait 100");
				Assert.Equal(5, user.ActionPoint);
				Assert.Equal(5, (int)Stored()["body"]["action_point"]);
				Assert.Equal(have, items.GetHaveNum(1));

				// one sold from the owned items for its sale price, 50
				Harness.Run(OWNED_FIRST, "wait 60", SELL, "wait 60", SELL_OK, "wait 60", CONFIRM_YES, "wait 100");
				Assert.Equal(money - 100 + 50, user.GameMoney);
				Assert.Equal(have - 1, items.GetHaveNum(1));
				JsonData body = JsonMapper.ToObject(Start.Host.Server.GetUserJson(user.UserId));
				Assert.Equal(money - 50, (int)body["body"]["game_money"]);

				Harness.Run(BACK, "wait 120");
				Assert.Equal("MainMenu", Engine.CurrentScene);
				Assert.Empty(Engine.Exceptions);
			}
		}

		[Fact]
		public void Item_DrinkRefusedAtFullActionPoints_ItsNoClosesTheQuestionThenSellAndBackWork()
		{
			lock (Harness.Lock)
			{
				Item.s_SourceScene = Item.eNextScene.MAIN_MENU;
				Harness.Play(Harness.NewPlayer(), "Item", () => Engine.CurrentScene == "Item", 1);
				UserData user = MonoSingleton<UserData>.instance;
				ConsumeItemInfo items = MonoSingleton<ConsumeItemInfo>.instance;
				// a drink bought and used fills the points the first matches spent
				Harness.Run("wait 200", SHOP_FIRST, "wait 60", CONFIRM_YES, "wait 60", CONFIRM_YES, "wait 100");
				Assert.Equal(user.MaxActionPoint, user.ActionPoint);
				int have = items.GetHaveNum(1), money = user.GameMoney;

				// bought; its use refused at full points: the question stays up (taking sell and Back) until its No
				Harness.Run(SHOP_FIRST, "wait 60", CONFIRM_YES, "wait 60", CONFIRM_YES, "wait 100", SELL, "wait 60", BACK, "wait 60");
				Assert.Equal(have + 1, items.GetHaveNum(1));
				Assert.Equal("Item", Engine.CurrentScene);
				Harness.Run("tap 360 480", "wait 60");

				// then one sold from the owned items, and Back to the source scene
				Harness.Run(OWNED_FIRST, "wait 60", SELL, "wait 60", SELL_OK, "wait 60", CONFIRM_YES, "wait 100");
				Assert.Equal(have, items.GetHaveNum(1));
				Assert.Equal(money - 100 + 50, (int)JsonMapper.ToObject(Start.Host.Server.GetUserJson(user.UserId))["body"]["game_money"]);
				Harness.Run(BACK, "wait 120");
				Assert.Equal("MainMenu", Engine.CurrentScene);
				Assert.Empty(Engine.Exceptions);
			}
		}

		// The owned-item window's second and third items (the skill items 21 and 22, after the drink), then
		// in the skill window: the deck's first skill, the confirm OK and the result's close.
		const string OWNED_SECOND = "tap 480 352", OWNED_THIRD = "tap 480 384", SKILL_FIRST = "tap 480 200", SKILL_OK = "tap 600 500", SKILL_CLOSE = "tap 480 580";

		[Fact]
		public void Item_CountUpAndDisciplineASkillWithItems_KeptInUserDataAndOnTheServer()
		{
			lock (Harness.Lock)
			{
				Item.s_SourceScene = Item.eNextScene.MAIN_MENU;
				Harness.Play(Harness.NewPlayer(), "Item", () => Engine.CurrentScene == "Item", 1);
				Harness.Run("wait 200");
				Item item = UnityEngine.Object.FindObjectOfType<Item>();
				ConsumeItemInfo items = MonoSingleton<ConsumeItemInfo>.instance;
				int first = MonoSingleton<UserData>.instance.Skill1;		// the deck's first skill
				SkillInfoData skill = MonoSingleton<SkillInfo>.instance.GetData(first);
				int count = skill.AddCount, discipline = skill.Discipline, have = items.GetHaveNum(21);

				// the count-up book: used on the deck's first skill, one more use of it
				Harness.Run(OWNED_SECOND, "wait 60", CONFIRM_YES, "wait 60", SKILL_FIRST, "wait 60", SKILL_OK, "wait 100", SKILL_CLOSE, "wait 60");
				Assert.Equal("MAIN", Field(item, "m_Phase").ToString());
				Assert.Equal(count + 1, skill.AddCount);
				Assert.Equal(have - 1, items.GetHaveNum(21));
				Assert.Equal(count + 1, (int)Harness.ServerTechnic(first)["value"]);

				// the discipline book: the same skill one level up
				Harness.Run(OWNED_THIRD, "wait 60", CONFIRM_YES, "wait 60", SKILL_FIRST, "wait 60", SKILL_OK, "wait 100", SKILL_CLOSE, "wait 60");
				Assert.Equal("MAIN", Field(item, "m_Phase").ToString());
				Assert.Equal(discipline + 1, skill.Discipline);
				Assert.Equal(discipline + 1, (int)Harness.ServerTechnic(first)["enhance_level"]);
				Assert.Empty(Engine.Exceptions);
			}
		}

		[Fact]
		public void ItemTag_BuyTheDrinkThenBackToTheSourceScene()
		{
			lock (Harness.Lock)
			{
				ItemTag.s_SourceScene = ItemTag.eNextScene.MAIN_MENU;
				Harness.Play(Harness.NewPlayer(), "ItemTag", () => Engine.CurrentScene == "ItemTag", 1);
				UserData user = MonoSingleton<UserData>.instance;
				ConsumeItemInfo items = MonoSingleton<ConsumeItemInfo>.instance;
				Harness.Run("wait 200");
				Assert.True(Shows(items.GetData(1).Name));
				int have = items.GetHaveNum(1), money = user.GameMoney;

				Harness.Run(SHOP_FIRST, "wait 60", CONFIRM_YES, "wait 60");
				Assert.Equal(money - 100, user.GameMoney);
				Assert.Equal(have + 1, items.GetHaveNum(1));
				Harness.Run("tap 360 480", "wait 60", BACK, "wait 120");
				Assert.Equal("MainMenuTag", Engine.CurrentScene);
				Assert.Empty(Engine.Exceptions);
			}
		}

		[Fact]
		public void Shop_BuyWithoutTheMoneyBuysNothing()
		{
			lock (Harness.Lock)
			{
				Harness.Play(Harness.NewPlayer(), "Item", () => Engine.CurrentScene == "Item", 1);
				Harness.Run("wait 200");
				UserData user = MonoSingleton<UserData>.instance;
				ConsumeItemInfo items = MonoSingleton<ConsumeItemInfo>.instance;
				// the money spent on drinks, 100 each (their use declined), until less than one more is left
				for (int i = 0; i < 20 && user.GameMoney >= 100; i++) Harness.Run(SHOP_FIRST, "wait 60", CONFIRM_YES, "wait 60", "tap 360 480", "wait 60");
				int have = items.GetHaveNum(1), money = user.GameMoney;
				Assert.InRange(money, 0, 99);

				// the drink costs 100: the window says so and nothing is bought
				Harness.Run(SHOP_FIRST, "wait 60", CONFIRM_YES, "wait 100");
				Assert.Equal(money, user.GameMoney);
				Assert.Equal(have, items.GetHaveNum(1));
				JsonData body = JsonMapper.ToObject(Start.Host.Server.GetUserJson(user.UserId));
				Assert.Equal(money, (int)body["body"]["game_money"]);
				Assert.Equal(have, (int)body["consume_items"][0]["value"]);
			}
		}

		[Fact]
		public void Option_TermsInTheWebViewAndATransferCodeTheServerTakes()
		{
			lock (Harness.Lock)
			{
				Option.s_SourceScene = Option.eNextScene.MAIN_MENU;
				Harness.Play(Harness.NewPlayer(), "Option", () => Engine.CurrentScene == "Option", 1);
				UserData user = MonoSingleton<UserData>.instance;
				WebViewObject web = UnityEngine.Object.FindObjectOfType<WebViewObject>();
				WindowOption option = UnityEngine.Object.FindObjectOfType<WindowOption>();

				// the terms: the acceptable-use page from the server's resources in the web view, closed again
				Harness.Run("wait 60", "tap 385 300", "wait 60", "tap 480 150", "wait 60");
				Assert.True(web.GetVisibility());
				Assert.StartsWith(NetworkUtility.SP_PROW_RESOURCE_URL + "html/kiyaku.html?", web.GetURL());
				Harness.Run("tap 870 80", "wait 60", "tap 880 80", "wait 60");
				Assert.False(web.GetVisibility());
				Assert.Equal("SELECT_MAIN", Field(option, "m_Process").ToString());

				// account transfer: the user ID and code it shows, typed into WrestlerMaking's model change on a
				// second data folder (the same server): model change, enter the code, the two fields, OK, Yes
				Harness.Run("tap 670 200", "wait 60", "tap 480 300", "wait 60");
				string id = (string)Field(option, "m_UserID"), code = (string)Field(option, "m_ChangeID");
				Assert.Equal(user.UserId, id);
				string publicCode = (string)JsonMapper.ToObject(Start.Host.Server.GetUserJson(id))["public_code"];
				Harness.ModelChange(id, code);
				Harness.Until(() => Engine.CurrentScene == "Title", 3000);
				Assert.Equal(id, MonoSingleton<UserData>.instance.UserId);
				Assert.Equal(publicCode, MonoSingleton<UserData>.instance.PublicCode);
				Assert.Empty(Engine.Exceptions);
			}
		}

		// The model change on a second data folder, given the user's ID and, as the code, the user's public code (which
		// the code field takes whole): the server refuses it (err3004), the device stays in WrestlerMaking.
		[Fact]
		public void ModelChange_ThePublicCodeAsTheCode_IsRefused()
		{
			lock (Harness.Lock)
			{
				string id = null, publicCode = null;
				Harness.NewPlayer(() => { id = MonoSingleton<UserData>.instance.UserId; publicCode = (string)Stored()["public_code"]; });
				Harness.ModelChange(id, publicCode);
				Harness.Run("wait 300");
				Assert.Equal("WrestlerMaking", Engine.CurrentScene);
				Assert.NotEqual(id, MonoSingleton<UserData>.instance.UserId);
			}
		}
	}
}
