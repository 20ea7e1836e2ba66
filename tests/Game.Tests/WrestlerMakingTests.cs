using System;
using LitJson;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WrestlerMakingTests
	{
		// The tutorial's first tap (it ends the tutorial), then the item screen.
		static readonly string[] EndTutorial = { "wait 60", "tap 100 620", "wait 30" };
		const string TapName = "tap 550 152", TapStyle = "tap 550 262", TapBody = "tap 550 372", TapOk = "tap 480 560";
		const string TapYes = "tap 580 380", TapNo = "tap 380 380", TapClose = "tap 480 380";

		[Fact]
		public void WrestlerMaking_FirstRun_NameStyleBodySavedThenOnToTitle()
		{
			lock (Harness.Lock)
			{
				Harness.ReachWrestlerMaking();
				Harness.Run(EndTutorial);
				// name through the software keyboard, fight style 2, body 2 (heavy), OK, Yes
				Harness.Run("text Rikishi", TapName, "wait 15", TapStyle, "wait 15", "tap 480 270", "wait 15",
					TapBody, "wait 15", "tap 480 240", "wait 15", TapOk, "wait 60", TapYes);
				for (int i = 0; i < 3000 && Engine.CurrentScene != "Title"; i++) Start.Host.Step();

				Assert.Equal("Title", Engine.CurrentScene);
				Assert.Equal(2, MonoSingleton<UserData>.instance.InitStep);
				JsonData u = Read.Stored();
				Assert.Equal("Rikishi", (string)u["body"]["nickname"]);
				Assert.Equal("heavy", (string)u["body"]["shape_name"]);
				Assert.Equal(1, (int)u["body"]["style"]);
				// the heavy body's preset (default_init_B): InitEdit's heavy row, its head and arm accessories (243, 506:
				// "none" models) empty, the skin in colour 1
				int[] body = { 5, 105, 233, 145, 131, 0, 0, 258, 313, 318, 0, 329, 372, 395, 0, 411, 0 };
				JsonData parts = u["edit"]["PartsId"], colors = u["edit"]["ColorNum"];
				for (int t = 0; t < (int)BattleConst.eEditPartsType.MAX; t++)
				{
					Assert.Equal(body[t], (int)parts[t]);
					Assert.Equal(t == (int)BattleConst.eEditPartsType.SKIN ? 1 : 0, (int)colors[t]);
				}
			}
		}

		// The tag team's making scene carries no script the files hold (the single WrestlerMaking is not its
		// script): the same taps there leave the single wrestler as the first run made it.
		[Fact]
		public void WrestlerMakingTag_LeavesTheSingleWrestlerAsItWas()
		{
			lock (Harness.Lock)
			{
				Harness.ReachWrestlerMaking();
				Harness.Run(EndTutorial);
				Harness.Run("text Rikishi", TapName, "wait 15", TapOk, "wait 60", TapYes);
				for (int i = 0; i < 3000 && Engine.CurrentScene != "Title"; i++) Start.Host.Step();
				Start.Host.Boot(Application.persistentDataPath, true);
				Assert.True(Start.Host.StartScene("WrestlerMakingTag", 3000));
				Harness.Run(EndTutorial);
				Harness.Run("text Other", TapName, "wait 15", TapStyle, "wait 15", "tap 480 270", "wait 15", TapOk, "wait 60", TapYes, "wait 300");
				Assert.Equal("WrestlerMakingTag", Engine.CurrentScene);
				Assert.Equal("Rikishi", (string)Read.Stored()["body"]["nickname"]);
				Assert.Equal(0, (int)Read.Stored()["body"]["style"]);
			}
		}

		// The name rules: fewer than 2 characters asks for a name and saves nothing; characters the
		// server cannot take are dropped (with a message) before the name is cut to 11; No keeps editing.
		[Fact]
		public void WrestlerMaking_NameRules_EmptyAskedDisallowedDroppedLongCut()
		{
			lock (Harness.Lock)
			{
				Harness.ReachWrestlerMaking();
				Harness.Run(EndTutorial);
				Harness.Run(TapOk, "wait 60", TapClose, "wait 60");
				Assert.Equal("NULL", (string)Read.Stored()["body"]["nickname"]);

				Harness.Run("text <Big&Strong{Rikishi}>", TapName, "wait 60", "tap 480 320", "wait 60",
					TapOk, "wait 60", TapNo, "wait 60");
				Assert.Equal("WrestlerMaking", Engine.CurrentScene);
				Assert.Equal("NULL", (string)Read.Stored()["body"]["nickname"]);

				Harness.Run(TapOk, "wait 60", TapYes);
				for (int i = 0; i < 600 && Engine.CurrentScene == "WrestlerMaking"; i++) Start.Host.Step();
				JsonData u = Read.Stored();
				Assert.Equal("BigStrongRi", (string)u["body"]["nickname"]);
				// nothing chosen: style 0 and the first body's preset (default_init_A, skin colour 0)
				Assert.Equal(0, (int)u["body"]["style"]);
				Assert.Equal(411, (int)u["edit"]["PartsId"][(int)BattleConst.eEditPartsType.SKIN]);
				Assert.Equal(0, (int)u["edit"]["ColorNum"][(int)BattleConst.eEditPartsType.SKIN]);
			}
		}

		// Job 2, the body edit, on later starts of a played player's folder (past the first battle, so the header's back
		// button is live): `-- BodyMake` opens with the stored body (the start loads it before the scene, as the MainMenu
		// scene does as it is entered); point 2's first unit (the leg), an unowned part (WindowConfirmBody, bought with
		// money), then worn; the foot unit's part of another first body (owned from the start) and a knee unit's part
		// (1301), worn with no purchase window; back asks to save, Yes saves it (edit_update) with the rest of the body as
		// it was and leaves for MainMenu. A later `-- MainMenu` dresses the player's wrestler with the stored body as the
		// menu is entered.
		[Fact]
		public void BodyMake_OpensWithTheStoredBody_APartOfAnotherPointBoughtWornSaved()
		{
			lock (Harness.Lock)
			{
				string dir = Harness.NewPlayer();
				BodyMake body = null;
				Harness.Play(dir, "BodyMake", () => (body = UnityEngine.Object.FindObjectOfType<BodyMake>()) != null && Read.Field(body, "m_Phase").ToString() == "MAIN", 900);
				int leg = (int)BattleConst.eEditPartsType.LEG, foot = (int)BattleConst.eEditPartsType.FOOT, knee = (int)BattleConst.eEditPartsType.KNEE;
				int money = (int)Read.Stored()["body"]["game_money"];
				JsonData first = Read.Stored()["edit"];
				Assert.Equal(411, (int)first["PartsId"][(int)BattleConst.eEditPartsType.SKIN]);
				Assert.Equal(first.ToJson(), Read.Field(body, "m_InitPartsJson"));

				// point 2 (right of the point carousel), its leg unit: its parts list shows each slot's disable plate only where
				// the slot is disabled, and no price icon on an owned part
				Harness.Run("tap 936 200", "wait 30", "tap 868 306", "wait 30");
				object list = ((object[])Read.Field(UnityEngine.Object.FindObjectOfType<TabBodyEdit>(), "m_ItemWindow"))[0];
				int[] elements = Read.Field<int[]>(list, "m_ElementList"), index = Read.Field<int[]>(list, "m_ItemIndexList");
				for (int i = 0; i < Read.Field<int>(list, "m_ItemNum"); i++)
				{
					Func<string, bool> shown = f => Read.Field<GameSprite2D[]>(list, f)[i].GetComponent<Renderer>().enabled;
					Assert.Equal(Read.Field<bool[]>(list, "m_DisableItem")[i], shown("m_ItemParamPartsDisableSprite"));
					if (MonoSingleton<EditPartsInfo>.instance.GetData(elements[index[i]]).HaveFlag)
						Assert.False(shown("m_ItemParamPartsPriceKindSpriteA") || shown("m_ItemParamPartsPriceKindSpriteB"));
				}
				// the list's fifth part 1102 (not owned): buy with money
				Harness.Run("tap 968 306", "wait 30", "tap 380 420", "wait 60");
				Assert.Equal(money - 200, (int)Read.Stored()["body"]["game_money"]);
				// wear it; the foot unit, its list's second part 373; the knee unit (the lower accessory), its second part 1301
				Harness.Run("tap 968 306", "wait 30", "tap 870 200", "wait 30", "tap 768 406", "wait 30", "tap 564 200", "wait 30", "tap 768 406", "wait 30");
				Assert.Equal("SELECT_PARTS", Read.Field(UnityEngine.Object.FindObjectOfType<TabBodyEdit>(), "m_Process").ToString());
				Assert.Empty(Engine.Exceptions);
				// back, "save the changes?" Yes
				Harness.Run("tap 60 40", "wait 60", "tap 480 400");
				for (int i = 0; i < 600 && Engine.CurrentScene == "BodyMake"; i++) Start.Host.Step();

				Assert.Equal("MainMenu", Engine.CurrentScene);
				JsonData u = Read.Stored();
				Assert.Equal(money - 200, (int)u["body"]["game_money"]);
				JsonData expected = first["PartsId"];
				expected[leg] = 1102; expected[foot] = 373; expected[knee] = 1301;
				Assert.Equal(expected.ToJson(), u["edit"]["PartsId"].ToJson());
				bool owned = false;
				foreach (JsonData e in u["edit_items"]) owned |= (int)e["edit_item_id"] == 1102;
				Assert.True(owned);

				// a later start: the menu, as it is entered, dresses the player's wrestler with the stored body
				Harness.Play(dir, "MainMenu", () => MonoSingleton<UserData>.instance.GetEditPartsId(BattleConst.eEditPartsType.LEG) == 1102, 300);
				Assert.Equal(u["edit"].ToJson(), GameObject.Find("/GlobalGameMan/PlayerWrestler").GetComponent<WrestlerController>().GetEditPartsSaveData());
			}
		}

		// `-- BodyMakeTag` on a played player's folder: a tap on a unit's uGUI button (unit 1, the units' grid over the
		// right-hand window) opens its parts list; the list's second part (1602, for the team from stage 2 only) opens
		// the purchase window, bought with money (200 spent on the server, the part owned) and back to the list; a
		// second tap has the team wear it; back asks to save the changed model, and Yes stores it as the tag body's package.
		[Fact]
		public void BodyMakeTag_UnitButtonOpensThePartsList_APartIsBoughtWornAndStored()
		{
			lock (Harness.Lock)
			{
				TabBodyEditTag tab = null;
				Harness.Play(Harness.NewPlayer(), "BodyMakeTag", () => (tab = UnityEngine.Object.FindObjectOfType<TabBodyEditTag>()) != null && Read.Field(tab, "m_Process").ToString() == "SELECT_UNIT", 900);
				int money = (int)Read.Stored()["body"]["game_money"];
				Harness.Run("tap 720 295", "wait 60");
				Assert.Equal(1, (int)Read.Field(tab, "m_SelectUnit"));
				Harness.Run("tap 768 418", "wait 60", "tap 380 420", "wait 60");
				Assert.Equal(money - 200, (int)Read.Stored()["body"]["game_money"]);
				bool owned = false;
				foreach (JsonData e in Read.Stored()["edit_items"]) owned |= (int)e["edit_item_id"] == 1602;
				Assert.True(owned);
				Assert.Equal("SELECT_PARTS", Read.Field(tab, "m_Process").ToString());
				Harness.Run("tap 768 418", "wait 60");
				Assert.Equal(1602, MonoSingleton<UserData>.instance.TagPackage);
				Harness.Run("tap 60 40", "wait 60", "tap 540 400");	// back; "save the changes?" Yes
				Harness.Until(() => Engine.CurrentScene == "MainMenuTag", 600);
				Assert.Equal(1602, (int)Read.Stored()["tag"]["package"]);
			}
		}

		// The body edit's carousel: items laid out around a wrap-around strip, in order from the left.
		static int[] Order(RotationCalculator rc, int n)
		{
			int[] idx = new int[n];
			for (int i = 0; i < n; i++) idx[i] = i;
			Array.Sort(idx, (a, b) => rc.GetData(a).m_Offset.x.CompareTo(rc.GetData(b).m_Offset.x));
			return idx;
		}

		[Fact]
		public void RotationCalculator_WrapsItemsAroundAndReportsOrderChanges()
		{
			// five 100-wide items, 2 apart (the body edit's point buttons): total 5*100 + 4*2 = 508
			RotationCalculator rc = new RotationCalculator();
			rc.InitParam(RotationCalculator.eDir.HORIZON, new Vector2(100f, 100f), Vector2.zero, new Vector2(2f, 0f));
			for (int i = 0; i < 5; i++) rc.AddList(new Vector2(100f, 100f));
			Assert.Equal(508f, rc.GetTotalSizeH());

			rc.SetRotationH(0f);
			rc.Update();
			float[] x = new float[5];
			for (int i = 0; i < 5; i++) x[i] = rc.GetData(i).m_Offset.x;
			Assert.Equal(new[] { 0f, 102f, 204f, -204f, -102f }, x);
			Assert.Equal(new[] { 3, 4, 0, 1, 2 }, Order(rc, 5));
			Assert.True(rc.IsRotation());
			rc.Update();
			Assert.False(rc.IsRotation());
			Assert.True(rc.GetData(0).m_Visible);
			Assert.False(rc.GetData(2).m_Visible);

			// one step to the right; a rotation past half the strip wraps (102 + 508 = 610)
			rc.SetRotationH(610f);
			rc.Update();
			Assert.True(rc.IsRotation());
			Assert.Equal(new[] { 2, 3, 4, 0, 1 }, Order(rc, 5));
			Assert.Equal(102f, rc.GetData(0).m_Offset.x);

			// items that do not fill twice the visible area stay centred and ignore the rotation
			RotationCalculator few = new RotationCalculator();
			few.InitParam(RotationCalculator.eDir.HORIZON, new Vector2(480f, 100f), Vector2.zero, new Vector2(2f, 0f));
			few.AddList(new Vector2(100f, 100f));
			few.AddList(new Vector2(100f, 100f));
			few.SetRotationH(40f);
			few.Update();
			Assert.Equal(-50f, few.GetData(0).m_Offset.x);
			Assert.Equal(52f, few.GetData(1).m_Offset.x);
		}
	}
}
