// Stands in for the game's server: the master data it hands out (skills, wrestlers, voices, items, ...),
// a small plain set with every field the client reads.
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	public static class Master
	{
		public const int TECHNIC_COUNT = 40;
		public const int EDIT_PARTS_TYPES = 17;

		static readonly string[] s_Attribute = { "打撃", "関節", "投げ", "飛び" };
		static readonly string[] s_FallType = { "体固め", "ｷﾞﾌﾞUP", "ﾌｫｰﾙ" };
		static readonly string[] s_DamagePart = { "首", "腕", "足", "腰", "" };
		static readonly string[] s_Style = { "ｽﾄﾛﾝｸﾞ", "ｻﾌﾞﾐｯｼｮﾝ", "打撃", "ﾊﾟﾜｰ" };

		// technics/load: "Technic".
		public static JsonData Technics()
		{
			List<JsonData> list = new List<JsonData>();
			for (int id = 1; id <= TECHNIC_COUNT; id++)
			{
				int k = id - 1;
				list.Add(J.Obj(
					"id", id,
					"skill_name", "技" + id.ToString("00"),
					"short_name", "技" + id.ToString("00"),
					"description", "技" + id.ToString("00") + "の説明",
					"attack_attribute", s_Attribute[k % 4],
					"fall_type", s_FallType[k % 3],
					"damage_part_when_attacked", s_DamagePart[k % 5],
					"reverse_skill", id,
					"damage", 100 + 10 * k,
					"add_injury", k % 3,
					"cut_skill", 0,
					"friendly_fire_skill", 0,
					"skill_range", 1 + k % 5,
					"neck_damage", k % 4 == 0 ? 10 : 0,
					"arm_damage", k % 4 == 1 ? 10 : 0,
					"waist_damage", k % 4 == 2 ? 10 : 0,
					"leg_damage", k % 4 == 3 ? 10 : 0,
					"option", 0,
					"attack_number", 3,
					"is_condition_display", true,
					"min_parts_damage_rate", 0,
					"is_two_platoons", id > TECHNIC_COUNT - 3,
					"is_wrestler_4", false,
					"max_enhance_level", 10,
					"sales_type", 0,
					"sort_by", id,
					"sale_price", 100 + 10 * k,
					"is_sale", true));
			}
			return J.Arr(list);
		}

		// wrestlers/load: "Wrestler", the computer opponents.
		public static JsonData Wrestlers()
		{
			List<JsonData> list = new List<JsonData>();
			for (int id = 1; id <= 8; id++)
			{
				int k = id - 1;
				list.Add(J.Obj(
					"id", id,
					"sub_id", 0,
					"file_id", id,
					"wrestler_name", "レスラー" + id,
					"team_name", "チーム" + (1 + k / 2),
					"style", s_Style[k % 4],
					"level", 1 + k * 2,
					"appearance_ratio", 10,
					"boss_flag", id == 1 ? 1 : 0,
					"corrected_value", 0,
					"stamina_point", 100 + 20 * k,
					"mental_point", 10 + k,
					"appeal", 1 + k % 3,
					"technic1_id", 1 + (k * 3) % TECHNIC_COUNT,
					"technic1_count", 3,
					"technic2_id", 2 + (k * 3) % TECHNIC_COUNT,
					"technic2_count", 3,
					"technic3_id", 3 + (k * 3) % TECHNIC_COUNT,
					"technic3_count", 3,
					"voice_number", 1 + k % 4));
			}
			return J.Arr(list);
		}

		// voices/load: "Voice", three lines per character set.
		public static JsonData Voices()
		{
			List<JsonData> list = new List<JsonData>();
			for (int id = 1; id <= 12; id++)
			{
				list.Add(J.Obj(
					"id", id,
					"name", "セリフ" + id,
					"set_name", "ボイス" + (1 + (id - 1) / 3),
					"sales_type", 0,
					"is_condition_display", true));
			}
			return J.Arr(list);
		}

		// performances/load: "Performance"; id 0 is no performance (a list's empty slots look it up).
		public static JsonData Performances()
		{
			List<JsonData> list = new List<JsonData>();
			for (int id = 0; id <= 6; id++)
			{
				list.Add(J.Obj(
					"id", id,
					"name", "パフォーマンス" + id,
					"is_condition_display", true,
					"is_play", true,
					"sales_type", 0));
			}
			return J.Arr(list);
		}

		// consume_items/load: "ConsumeItem". Effect categories follow ConsumeItemData.eItemEffect.
		public static JsonData ConsumeItems()
		{
			List<JsonData> list = new List<JsonData>();
			string[] names = { "行動力ドリンク", "スタミナ強化", "根性強化", "コンディション回復", "技回数アップ", "技強化" };
			for (int id = 1; id <= names.Length; id++)
			{
				JsonData effect = J.Arr();
				effect.Add(J.Obj("category", id, "value", id == 1 ? 5 : 1));
				list.Add(J.Obj(
					"id", id,
					"name", names[id - 1],
					"description", names[id - 1] + "の説明",
					"is_sale", true,
					"is_only_one", false,
					"use_partner", 0,
					"once_num", 1,
					"sale_price", 50,
					"sort_by", id,
					"effect", effect));
			}
			return J.Arr(list);
		}

		// edit_items/load: "EditItem", the wrestler's body/costume parts: two parts of each of the
		// 17 parts types, id = type * 100 + number. The second (the shop's) is for the tag team only
		// from stage 2 (tag_cond_stage), so a new team buys it.
		public static JsonData EditItems()
		{
			List<JsonData> list = new List<JsonData>();
			for (int type = 0; type < EDIT_PARTS_TYPES; type++)
			{
				for (int n = 1; n <= 2; n++)
				{
					int id = type * 100 + n;
					list.Add(J.Obj(
						"id", id,
						"name", "パーツ" + type.ToString("00") + "-" + n,
						"file_name", "parts_" + type.ToString("00") + "_" + n.ToString("00"),
						"type", type,
						"category", type,
						"color_num", 4,
						"description", "パーツの説明",
						"sales_type", 0,
						"sale_price", 100,
						"is_sale", true,
						"sort_by", id,
						"tag_cond_stage", n == 2 ? 2 : 0,
						"is_condition_display", true));
				}
			}
			return J.Arr(list);
		}

		public static JsonData FindEditItem(int id)
		{
			foreach (JsonData e in EditItems()) if ((int)e["id"] == id) return e;
			return null;
		}

		// The level table that achievements/load sends too (category 1, LEVEL_UP; single and tag): level n from
		// (n - 1) * 100 wrestler points, as the server counts levels (Api.ApplyResult).
		public const int LEVEL_MAX = 99;

		public static JsonData Levels()
		{
			List<JsonData> list = new List<JsonData>();
			for (int tag = 0; tag <= 1; tag++)
				for (int n = 1; n <= LEVEL_MAX; n++)
					list.Add(J.Obj("id", 1000 * (tag + 1) + n, "is_tag", tag, "title", "Lv" + n, "sort_by", n, "category", 1,
						"value", (n - 1) * 100, "value2", 0, "bonus", J.Arr()));
			return J.Arr(list);
		}

		// achievements/load: "Achievement": win 5, 10, ... 25 matches (category 4 is WIN).
		public static JsonData Achievements()
		{
			List<JsonData> list = new List<JsonData>();
			for (int id = 1; id <= 5; id++)
			{
				JsonData bonus = J.Arr();
				bonus.Add(J.Obj("value", 100 * id, "NumberItem", 2));
				list.Add(J.Obj(
					"id", id,
					"is_tag", 0,
					"title", id * 5 + "勝",
					"sort_by", id,
					"category", 4,
					"value", id * 5,
					"value2", 0,
					"bonus", bonus));
			}
			return J.Arr(list);
		}

		// technic_add_enhance_points/load: six personality rows and three reserve rows.
		public static JsonData AddEnhancePoints()
		{
			JsonData rows = J.Arr();
			for (int r = 0; r < 9; r++)
			{
				JsonData row = J.Arr();
				for (int l = 0; l < 10; l++) row.Add(l * 2);
				rows.Add(row);
			}
			return rows;
		}

		// gachas/load: "Gacha", one plain gacha paid in game money.
		public static JsonData Gachas()
		{
			JsonData list = J.Arr();
			list.Add(J.Obj(
				"id", 1,
				"name", "ノーマルガチャ",
				"description", "技が当たる",
				"price", 100,
				"price_category", 2,
				"group", 1,
				"category", 1,
				"ticket_id", 0,
				"decision_gacha_id", 0));
			return list;
		}

		// The items the shop sells: "ShopItem". price_category 2 is game money, 1 special money.
		public static JsonData ShopItems()
		{
			JsonData list = J.Arr();
			int sid = 1;
			for (int id = 1; id <= 10; id++) list.Add(Shop(sid++, "Technic", id, 1, 500, 2));
			for (int id = 1; id <= 6; id++) list.Add(Shop(sid++, "Performance", id, 1, 300, 2));
			for (int id = 1; id <= 12; id += 3) list.Add(Shop(sid++, "Voice", id, 1, 300, 2));
			for (int id = 1; id <= 6; id++) list.Add(Shop(sid++, "ConsumeItem", id, 1, 100, 2));
			for (int type = 0; type < EDIT_PARTS_TYPES; type++) list.Add(Shop(sid++, "EditItem", type * 100 + 2, 1, 200, 2));
			// Special money: bought with real money through shop_items/billing, which pays nothing here.
			list.Add(Shop(sid++, "NumberItem", 1, 10, 120, 0));
			return list;
		}

		static JsonData Shop(int id, string type, int itemId, int value, int price, int priceCategory)
		{
			// is_sale is an int for the shop's readers (0: no sale).
			return J.Obj("id", id, "item_type", type, "item_id", itemId, "value", value, "price", price,
				"price_category", priceCategory, "is_sale", 0);
		}

		public static JsonData FindShopItem(int id)
		{
			foreach (JsonData e in ShopItems()) if ((int)e["id"] == id) return e;
			return null;
		}

		public static JsonData FindConsumeItem(int id)
		{
			foreach (JsonData e in ConsumeItems()) if ((int)e["id"] == id) return e;
			return null;
		}
	}
}
