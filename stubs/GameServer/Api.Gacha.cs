// Stands in for the game's server: the gacha paths. The gachas on offer, the items each one
// hands out (with their rates), the gacha bonus, and the draw: it charges the price (or one ticket),
// picks each item from the gacha's own item list by rate, gives it to the user and, for special
// money spent, adds bonus points and grants a bonus tier's items when its point is reached.
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	public partial class Api
	{
		// The gacha ticket (a consume item whose effect is PLAY_GACHA, 100).
		public const int GACHA_TICKET_ID = 89;

		// The main tutorial's gacha (group 8, which the Gacha tutorial leaves open): free, drawn once, listed
		// to a user who has not drawn it.
		public const int TUTORIAL_GACHA_ID = 12;

		// gachas/load: "Gacha". price_category 1 is special money, 2 game money. A group holding one
		// gacha is drawn from its button at once.
		static JsonData Gachas(JsonData u = null)
		{
			JsonData list = J.Arr(new[] {
				J.Obj("id", 2, "group", 2, "category", 1, "name", "ノーマルガチャ", "description", "技や衣装が当たる",
					"price_category", 2, "price", 100, "ticket_id", 0, "decision_gacha_id", 0),
				J.Obj("id", 3, "group", 4, "category", 1, "name", "スペシャルガチャ", "description", "レアな技が当たる",
					"price_category", 1, "price", 30, "ticket_id", GACHA_TICKET_ID, "decision_gacha_id", 0),
				// GachaMenu's pages pair a one-draw gacha with a five-draw one: the campaign page groups 4 and 6,
				// the pickup page groups 18 and 20.
				J.Obj("id", 6, "group", 6, "category", 1, "name", "スペシャル5連ガチャ", "description", "レアな技が5つ当たる",
					"price_category", 1, "price", 150, "ticket_id", 0, "decision_gacha_id", 0),
				J.Obj("id", 4, "group", 18, "category", 1, "name", "ピックアップガチャ", "description", "ピックアップの技が当たる",
					"price_category", 2, "price", 100, "ticket_id", 0, "decision_gacha_id", 0),
				J.Obj("id", 5, "group", 20, "category", 1, "name", "ピックアップ5連ガチャ", "description", "ピックアップの技が5つ当たる",
					"price_category", 2, "price", 500, "ticket_id", 0, "decision_gacha_id", 0),
			});
			if (u == null || !J.Bool(u, "tutorial_gacha"))
				list.Add(J.Obj("id", TUTORIAL_GACHA_ID, "group", 8, "category", 1, "name", "はじめてのガチャ", "description", "技が必ず当たる",
					"price_category", 2, "price", 0, "ticket_id", 0, "decision_gacha_id", 0));
			return list;
		}

		// gacha_items/load: "GachaItem", what each gacha hands out and how often (rate).
		static JsonData GachaItems()
		{
			List<JsonData> list = new List<JsonData>();
			int id = 1;
			for (int t = 13; t <= 20; t++) list.Add(GachaItem(id++, 2, "Technic", t, 1, 10));
			list.Add(GachaItem(id++, 2, "Performance", 2, 1, 5));
			list.Add(GachaItem(id++, 2, "Voice", 4, 1, 5));
			list.Add(GachaItem(id++, 2, "EditItem", 102, 1, 5));
			list.Add(GachaItem(id++, 2, "ConsumeItem", 1, 2, 20));
			for (int t = 17; t <= 30; t++) list.Add(GachaItem(id++, 3, "Technic", t, 1, 10));
			list.Add(GachaItem(id++, 3, "Performance", 3, 1, 5));
			list.Add(GachaItem(id++, 3, "EditItem", 202, 1, 5));
			for (int g = 4; g <= 5; g++) for (int t = 19; t <= 20; t++) list.Add(GachaItem(id++, g, "Technic", t, 1, 10));
			for (int t = 17; t <= 30; t++) list.Add(GachaItem(id++, 6, "Technic", t, 1, 10));
			for (int t = 13; t <= 16; t++) list.Add(GachaItem(id++, TUTORIAL_GACHA_ID, "Technic", t, 1, 10));
			return J.Arr(list);
		}

		static JsonData GachaItem(int id, int gachaId, string type, int itemId, int value, int rate)
		{
			return J.Obj("id", id, "gacha_id", gachaId, "item_type", type, "item_id", itemId, "value", value, "rate", rate);
		}

		// The gacha bonus: special money spent on gachas inside the period gathers points; each tier
		// is granted once when its point is reached (again at every multiple of it when is_repeat).
		static readonly int[] s_BonusPoints = { 30, 90 };

		static JsonData BonusTierItems(int tier)
		{
			if (tier == 0) return J.Arr(new[] { J.Obj("item_type", "ConsumeItem", "item_id", GACHA_TICKET_ID, "value", 1) });
			return J.Arr(new[] { J.Obj("item_type", "Technic", "item_id", 31, "value", 1) });
		}

		const bool BONUS_REPEAT = false;

		static JsonData GachaBonus(JsonData u)
		{
			JsonData tiers = J.Arr();
			for (int i = 0; i < s_BonusPoints.Length; i++) tiers.Add(J.Obj("point", s_BonusPoints[i], "items", BonusTierItems(i)));
			return J.Arr(new[] { J.Obj("id", 1, "title", "ガチャボーナス", "is_repeat", BONUS_REPEAT,
				"start_at", "2000-01-01 00:00:00", "end_at", "2099-12-31 23:59:59",
				"use_special_money", J.Int(u, "gacha_bonus_point"), "bonuses", tiers) });
		}

		// The gacha ticket added to the consume items that consume_items/load answers.
		static JsonData WithTicket(JsonData answer)
		{
			JsonData list = answer["ConsumeItem"];
			if (Store.FindIn(list, "id", GACHA_TICKET_ID) != null) return answer;
			JsonData effect = J.Arr();
			effect.Add(J.Obj("category", 100, "value", 1));
			list.Add(J.Obj("id", GACHA_TICKET_ID, "name", "ガチャチケット", "description", "スペシャルガチャを1回引ける",
				"is_sale", false, "is_only_one", false, "use_partner", 0, "once_num", 1, "sale_price", 0, "sort_by", GACHA_TICKET_ID,
				"effect", effect));
			return answer;
		}

		partial void RegisterGacha()
		{
			m_User["gachas/load"] = c => J.Obj("Gacha", Gachas(c.User));
			m_User["gacha_items/load"] = c => J.Obj("GachaItem", GachaItems());
			m_User["gacha_bonuses/load"] = c => J.Obj("GachaBonus", GachaBonus(c.User));
			m_User["gachas/lot"] = GachaLotE;
			// Another part answers consume_items/load too (registered after this one): the ticket is added
			// to whichever answer is in place when a user logs in (before any item load).
			Handler login = m_Open["users/login"];
			m_Open["users/login"] = c =>
			{
				Handler items = m_User["consume_items/load"], mine = ConsumeItemsE;
				if (!items.Equals(mine)) { m_ItemsBeforeE = items; m_User["consume_items/load"] = mine; }
				return login(c);
			};
		}

		Handler m_ItemsBeforeE;

		JsonData ConsumeItemsE(Call c)
		{
			return WithTicket(m_ItemsBeforeE(c));
		}

		JsonData GachaLotE(Call c)
		{
			JsonData u = c.User;
			int gachaId = J.Int(c.Body, "gacha_id");
			JsonData gacha = null;
			foreach (JsonData g in Gachas()) if ((int)g["id"] == gachaId) gacha = g;
			if (gacha == null) throw new Fail("no such gacha");
			if (gachaId == TUTORIAL_GACHA_ID)
			{
				if (J.Bool(u, "tutorial_gacha")) throw new Fail("the tutorial gacha is drawn once");
				u["tutorial_gacha"] = true;
			}

			// Payment: one ticket of the gacha's own kind, or its price.
			int priceCategory = J.Int(gacha, "price_category");
			int price = J.Int(gacha, "price");
			bool paidNJG = false;
			if (J.Bool(c.Body, "is_ticket"))
			{
				int ticket = J.Int(gacha, "ticket_id");
				JsonData owned = ticket > 0 ? Store.FindIn(u["consume_items"], "consume_item_id", ticket) : null;
				if (owned == null || J.Int(owned, "value") < 1) throw new Fail("no ticket for this gacha");
				owned["value"] = J.Int(owned, "value") - 1;
			}
			else if (priceCategory == 1) { Spend(u, "special_money", price); paidNJG = true; }
			else if (priceCategory == 2) Spend(u, "game_money", price);

			// The five-draw gachas (5 and 6) hand out five items.
			JsonData result = J.Arr();
			for (int n = gachaId == 5 || gachaId == 6 ? 5 : 1; n > 0; n--) result.Add(Draw(u, gachaId));

			bool bonus = false;
			if (paidNJG && price > 0)
			{
				int before = J.Int(u, "gacha_bonus_point");
				int after = before + price;
				u["gacha_bonus_point"] = after;
				for (int i = 0; i < s_BonusPoints.Length; i++)
				{
					int times = BonusTimes(before, after, s_BonusPoints[i], BONUS_REPEAT);
					for (int n = 0; n < times; n++)
					{
						foreach (JsonData item in BonusTierItems(i)) GrantGachaItem(u, J.Str(item, "item_type"), J.Int(item, "item_id"), J.Int(item, "value"));
						bonus = true;
					}
				}
			}
			Refresh(u);
			return J.Obj("lot_result", result, "is_gacha_bonus", bonus,
				"server_time", (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), "User", PublicBody(u));
		}

		// LitJson keeps the text it last wrote for a node, and a change further down does not clear it:
		// the lists a draw may change are set again, so that their loads answer what the draw left.
		static void Refresh(JsonData u)
		{
			foreach (string k in new[] { "consume_items", "technics", "performances", "voices", "edit_items" })
			{
				JsonData list = u[k];
				for (int i = 0; i < list.Count; i++) list[i] = list[i];
				u[k] = list;
			}
		}

		// How many times a tier of the given point is reached when the points go from before to after.
		public static int BonusTimes(int before, int after, int point, bool repeat)
		{
			if (point <= 0 || after <= before) return 0;
			if (repeat) return after / point - before / point;
			return (before < point && point <= after) ? 1 : 0;
		}

		// One item picked by rate from the gacha's item list, given to the user: the lot_result entry.
		JsonData Draw(JsonData u, int gachaId)
		{
			List<JsonData> items = new List<JsonData>();
			int total = 0;
			foreach (JsonData i in GachaItems())
				if (J.Int(i, "gacha_id") == gachaId && J.Int(i, "rate") > 0) { items.Add(i); total += J.Int(i, "rate"); }
			if (total == 0) throw new Fail("the gacha has no items");
			int r = m_Random.Next(total);
			JsonData pick = items[items.Count - 1];
			foreach (JsonData i in items)
			{
				r -= J.Int(i, "rate");
				if (r < 0) { pick = i; break; }
			}
			return GrantGachaItem(u, J.Str(pick, "item_type"), J.Int(pick, "item_id"), J.Int(pick, "value"));
		}

		// Gives an item to the user and answers its lot_result entry. A technic already owned raises its
		// use count (plus_attack_number, above 0 means a duplicate to the client).
		JsonData GrantGachaItem(JsonData u, string type, int id, int value)
		{
			JsonData entry = J.Obj("item_type", type, "item_id", id, "value", value);
			if (type == "Technic")
			{
				JsonData t = Store.FindIn(u["technics"], "technic_id", id);
				if (t == null) { t = Store.NewTechnic(id); u["technics"].Add(t); }
				else t["plus_attack_number"] = J.Int(t, "plus_attack_number") + 1;
				entry["plus_attack_number"] = J.Int(t, "plus_attack_number");
				entry["item_attack_number"] = J.Int(t, "item_attack_number");
				entry["enhance_level"] = 0;
			}
			else if (type == "GameMoney") u["body"]["game_money"] = Money(u, "game_money") + value;
			else Grant(u, type, id, value);
			return entry;
		}
	}
}
