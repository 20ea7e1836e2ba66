// Stands in for the game server's answers for part G (opponent select, event stages, the main-menu
// header): the stage bosses among the computer opponents, the tag boss teams.
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	public partial class Api
	{
		// Bosses a stage lists (BossSelect shows BattleConst.GetStageBossCharaCount of them; stages
		// past 5 show stage 5's). Wrestler 8 of the master is stage 1's first boss.
		static readonly int[] s_StageBosses = { 0, 3, 19, 13, 10, 11 };

		// Tag boss teams of stages 2 to 5 (GetTagStageBossCharaCount: 11 a stage; stage 1 has none).
		const int TAG_TEAMS = 11;

		partial void RegisterG()
		{
			m_User["wrestlers/load"] = c => J.Obj("Wrestler", Wrestlers());
			m_User["wrestler_tags/load"] = c => J.Obj("WrestlerTag", TagTeams());
			m_User["consume_items/load"] = c => J.Obj("ConsumeItem", ConsumeItems());
			m_User["users/rest"] = Massage;
			m_User["users/buy_ap"] = BuyAp;
		}

		// The header's massage and rehabilitation items (MainMenuInterface offers items 6 to 9, then
		// 10 to 12), added to the master's items where it has none of that id.
		static JsonData ConsumeItems()
		{
			JsonData list = Master.ConsumeItems();
			string[] names = { "マッサージ券", "上級マッサージ券", "特上マッサージ券", "湿布", "包帯", "ギプス" };
			for (int id = 7; id <= 12; id++)
			{
				if (Master.FindConsumeItem(id) != null) continue;
				JsonData effect = J.Arr();
				effect.Add(J.Obj("category", id <= 9 ? 4 : 9, "value", 1));
				list.Add(J.Obj("id", id, "name", names[id - 7], "description", names[id - 7] + "の説明", "is_sale", true, "is_only_one", false,
					"use_partner", 0, "once_num", 1, "sale_price", 50, "sort_by", id, "effect", effect));
			}
			return list;
		}

		// users/rest: a massage (or rehabilitation) with fighting spirit: one action point, and the
		// wrestler's damage and injury gone.
		JsonData Massage(Call c)
		{
			JsonData b = c.User["body"];
			if (J.Int(b, "action_point") < 1) throw new Fail("no action points left");
			if (J.Int(b, "action_point") >= J.Int(b, "max_action_point")) b["cure_start_at"] = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			b["action_point"] = J.Int(b, "action_point") - 1;
			return Rest(c);
		}

		// What the header charges in coins (special money) for action points, as its defaults
		// (MainMenuInterface m_BuyRechargeAP, m_BuyMaxAP, m_BuyEventAP): category 1 fills the action
		// points, 2 raises their maximum by one, 3 fills the event action points.
		public static readonly int[] BuyApPrice = { 0, 1, 5, 3 };

		JsonData BuyAp(Call c)
		{
			JsonData b = c.User["body"];
			int category = J.Int(c.Body, "category");
			if (category < 1 || category > 3) throw new Fail("no such category");
			Spend(c.User, "special_money", BuyApPrice[category]);
			if (category == 1) b["action_point"] = J.Int(b, "max_action_point");
			else if (category == 2) b["max_action_point"] = J.Int(b, "max_action_point") + 1;
			else b["event_action_point"] = J.Int(b, "max_event_action_point");
			return J.Obj("User", J.Obj("action_point", J.Int(b, "action_point"), "max_action_point", J.Int(b, "max_action_point"),
				"event_action_point", J.Int(b, "event_action_point"), "max_event_action_point", J.Int(b, "max_event_action_point"),
				"special_money", J.Int(b, "special_money")));
		}

		// The master's opponents and each stage's bosses: id stage*100+n, boss_flag = stage.
		static JsonData Wrestlers()
		{
			JsonData list = Master.Wrestlers();
			for (int stage = 1; stage < s_StageBosses.Length; stage++)
			{
				int have = 0;
				foreach (JsonData w in list) if (J.Int(w, "boss_flag") == stage) have++;
				for (int n = 1; have < s_StageBosses[stage]; n++, have++)
				{
					JsonData boss = J.Copy(list[(stage * 7 + n) % 8]);
					boss["id"] = stage * 100 + n;
					boss["wrestler_name"] = "ボス" + stage + "-" + n;
					boss["boss_flag"] = stage;
					boss["level"] = stage * 10 + n;
					list.Add(boss);
				}
			}
			return list;
		}

		// Stage s's teams pair its bosses n and n+1.
		static JsonData TagTeams()
		{
			List<JsonData> list = new List<JsonData>();
			for (int stage = 2; stage < s_StageBosses.Length; stage++)
				for (int n = 1; n <= TAG_TEAMS; n++)
					list.Add(J.Obj("id", stage * 100 + n, "team_name", "ステージ" + stage, "tag_name", "タッグ" + stage + "-" + n,
						"wrestler_id_1", stage * 100 + 1 + (n - 1) % s_StageBosses[stage], "wrestler_id_2", stage * 100 + 1 + n % s_StageBosses[stage],
						"appearance_ratio", 10, "boss_flag", stage, "two_platoons_id", 0, "bonus_two_platoons", 0,
						"friendship_points", 0, "balance_points", 0));
			return J.Arr(list);
		}
	}
}
