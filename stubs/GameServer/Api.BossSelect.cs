// Stands in for the game server's answers for opponent select, event stages and the main-menu
// header: the stage bosses among the computer opponents, the tag boss teams, the header's
// massage (users/rest) and action-point purchase (users/buy_ap) and care items, the event stage's
// road, progress and rewards, and a regulation event's points and rewards.
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	public partial class Api
	{
		// Bosses a stage lists (BossSelect shows BattleConst.GetStageBossCharaCount of them; stage 6,
		// the last a player reaches, too). Wrestler 1 of the master, the weakest, is stage 1's first boss.
		static readonly int[] s_StageBosses = { 0, 3, 19, 13, 10, 11, 6 };

		// Tag boss teams of stages 2 to 6 (GetTagStageBossCharaCount: 11 a stage; stage 1 has none).
		const int TAG_TEAMS = 11;

		partial void RegisterBossSelect()
		{
			// Added to the answers in place (other parts may answer these paths too).
			Handler wrestlers = m_User["wrestlers/load"], items = m_User["consume_items/load"];
			m_User["wrestlers/load"] = c => { JsonData a = wrestlers(c); AddBosses(a["Wrestler"]); return a; };
			m_User["wrestler_tags/load"] = c => J.Obj("WrestlerTag", TagTeams());
			m_User["consume_items/load"] = c => { JsonData a = items(c); AddCareItems(a["ConsumeItem"]); return a; };
			m_User["users/rest"] = Massage;
			m_User["users/buy_ap"] = BuyAp;

			m_User["ellalio_stages/load"] = c => J.Obj("EllaLioStage", EllaLioStages(c.User));
			m_User["ellalio_stage_wrestlers/load"] = c => J.Obj("EllaLioStageWrestler", EllaLioWrestlers(J.Int(c.Body, "ellalio_stage_id"), J.Int(c.Body, "stage_level")));
			m_User["user_ellalio_stage_vs_bosses/load"] = EllaLioClears;
			m_User["ellalio_stage_achievements/load"] = c => J.Obj("EllaLioStageAchievement", EllaLioAchievements(c.User, J.Int(c.Body, "ellalio_stage_id")));
			m_User["user_ellalio_stage_achievements/get"] = EllaLioAchievementGet;
			m_User["user_series_event_points/load"] = c => SeriesEventPoints(c.User, J.Int(c.Body, "series_event_id"));
			Handler finish = m_User["users/battle_finish"];
			m_User["users/battle_finish"] = c => { JsonData answer = finish(c); EllaLioResult(c); SeriesEventResult(c); return answer; };
		}

		// ---- regulation battles: one series event is open (users/main_menu names it, category 2,
		// REGULATION); its points, SERIES_WIN_POINT a battle won and SERIES_LOSE_POINT one lost (a
		// result counts towards the event id it carries, or the open one when it carries none), and
		// its rewards, each reached at its points and paid into the user's data once, when the
		// reward window reads them.
		public const int SERIES_EVENT_ID = 1, SERIES_EVENT_CATEGORY = 2;
		const int SERIES_WIN_POINT = 3, SERIES_LOSE_POINT = 1;
		static readonly int[] s_SeriesRewardPoints = { 3, 6, 10 };

		static int SeriesPoint(JsonData u, int eventId)
		{
			if (!J.Has(u, "series_points")) u["series_points"] = J.Obj();
			return J.Int(u["series_points"], eventId.ToString());
		}

		void SeriesEventResult(Call c)
		{
			int eventId = J.Int(c.Body, "series_event_id");
			if (eventId <= 0) eventId = SERIES_EVENT_ID;
			string result = J.Str(c.Body, "result");
			if (result.Length == 0) return;
			bool win = result != "lose" && result != "0";
			int point = SeriesPoint(c.User, eventId) + (win ? SERIES_WIN_POINT : SERIES_LOSE_POINT);
			c.User["series_points"][eventId.ToString()] = point;
		}

		static JsonData SeriesEventPoints(JsonData u, int eventId)
		{
			int mine = SeriesPoint(u, eventId);
			if (!J.Has(u, "series_paid")) u["series_paid"] = J.Obj();
			JsonData rewards = J.Arr();
			for (int i = 0; i < s_SeriesRewardPoints.Length; i++)
			{
				string paid = eventId + "_" + i;
				if (mine >= s_SeriesRewardPoints[i] && !J.Bool(u["series_paid"], paid))
				{
					u["series_paid"][paid] = true;
					u["body"]["game_money"] = J.Int(u["body"], "game_money") + 100 * (i + 1);
				}
				JsonData items = J.Arr();
				items.Add(J.Obj("item_type", "NumberItem", "item_id", 2, "value", 100 * (i + 1)));
				rewards.Add(J.Obj("point", s_SeriesRewardPoints[i], "is_complete", mine >= s_SeriesRewardPoints[i], "items", items));
			}
			return J.Obj("rewards", rewards, "my_point", mine);
		}

		// ---- the event stage (EllaLioStage): one stage, five levels; a level's road has
		// ELLALIO_SQUARES undercard wrestlers on squares 1.. and a boss (boss_flag 1).
		const int ELLALIO_STAGE = 1;
		const int ELLALIO_LEVELS = 5;
		const int ELLALIO_SQUARES = 6;
		// Three achievements a level (id stage*100+level*10+k; the reward window shows 15): k=1 two
		// undercard wrestlers beaten, k=2 all of them, k=3 the boss; the reward, k*ELLALIO_REWARD
		// coins (game money, UserNumberItem 2).
		const int ELLALIO_REWARD = 100;

		static JsonData EllaLioWrestlers(int stage, int level)
		{
			JsonData list = J.Arr();
			if (stage != ELLALIO_STAGE || level < 1 || level > ELLALIO_LEVELS) return list;
			JsonData master = Master.Wrestlers();
			for (int n = 1; n <= ELLALIO_SQUARES + 1; n++)
			{
				JsonData w = master[(n - 1) % master.Count];
				bool boss = n > ELLALIO_SQUARES;
				list.Add(J.Obj("id", level * 100 + n, "ellalio_stage_id", stage, "stage_level", level, "pic_no", n, "mass_no", boss ? 0 : n,
					"team_name", "よろしく頼む！", "boss_flag", boss ? 1 : 0, "corrected_value", 0, "belt", 0, "second_name", "",
					"file_id", J.Int(w, "file_id"), "sub_id", 0, "wrestler_name", J.Str(w, "wrestler_name"), "level", level * 10 + n,
					"stamina_point", J.Int(w, "stamina_point"), "mental_point", J.Int(w, "mental_point"),
					"technic1_id", J.Int(w, "technic1_id"), "technic2_id", J.Int(w, "technic2_id"), "technic3_id", J.Int(w, "technic3_id"),
					"technic1_count", 3, "technic2_count", 3, "technic3_count", 3, "appeal", J.Int(w, "appeal"),
					"voice_number", J.Int(w, "voice_number"), "style", J.Str(w, "style")));
			}
			return list;
		}

		// The wrestler ids the user has beaten at a level.
		static JsonData EllaLioBeaten(JsonData u, int stage, int level)
		{
			if (!J.Has(u, "ellalio")) u["ellalio"] = J.Obj();
			string key = stage + "_" + level;
			if (!J.Has(u["ellalio"], key)) u["ellalio"][key] = J.Arr();
			return u["ellalio"][key];
		}

		static bool Beaten(JsonData beaten, int id)
		{
			foreach (JsonData b in beaten) if ((int)b == id) return true;
			return false;
		}

		// A level's progress: the undercard squares beaten; cleared once its boss is beaten too.
		static int EllaLioProgress(JsonData u, int level)
		{
			int n = 0;
			foreach (JsonData b in EllaLioBeaten(u, ELLALIO_STAGE, level)) if ((int)b % 100 <= ELLALIO_SQUARES) n++;
			return n;
		}

		static bool EllaLioCleared(JsonData u, int level)
		{
			return Beaten(EllaLioBeaten(u, ELLALIO_STAGE, level), level * 100 + ELLALIO_SQUARES + 1);
		}

		// Whether the user has reached an achievement (see ELLALIO_REWARD).
		static bool EllaLioReached(JsonData u, int level, int k)
		{
			return k == 3 ? EllaLioCleared(u, level) : EllaLioProgress(u, level) >= (k == 1 ? 2 : ELLALIO_SQUARES);
		}

		static JsonData EllaLioStages(JsonData u)
		{
			JsonData progress = J.Obj();
			bool receivable = false;
			for (int level = 1; level <= ELLALIO_LEVELS; level++)
			{
				progress["clear_stage_level_" + level] = EllaLioCleared(u, level) ? 1 : 0;
				progress["progress_stage_level_" + level] = EllaLioProgress(u, level);
				progress["big_match_stage_level_" + level] = 0;
				for (int k = 1; k <= 3; k++) receivable |= EllaLioReached(u, level, k) && !EllaLioGot(u, ELLALIO_STAGE * 100 + level * 10 + k);
			}
			JsonData list = J.Arr();
			list.Add(J.Obj("id", ELLALIO_STAGE, "year", 2017, "no", 1, "title", "G1", "description", "夏の祭典", "rule", "シングルマッチ",
				"is_receivable", receivable, "progress", progress));
			return list;
		}

		JsonData EllaLioClears(Call c)
		{
			int stage = J.Int(c.Body, "ellalio_stage_id"), level = J.Int(c.Body, "stage_level");
			JsonData beaten = EllaLioBeaten(c.User, stage, level);
			JsonData answer = J.Obj();
			for (int n = 1; n <= ELLALIO_SQUARES; n++) answer["mass_no_" + n.ToString("00")] = Beaten(beaten, level * 100 + n);
			return answer;
		}

		static bool EllaLioGot(JsonData u, int achievement)
		{
			if (!J.Has(u, "ellalio_got")) u["ellalio_got"] = J.Arr();
			return Beaten(u["ellalio_got"], achievement);
		}

		static JsonData EllaLioAchievements(JsonData u, int stage)
		{
			JsonData list = J.Arr();
			if (stage != ELLALIO_STAGE) return list;
			string[] titles = { "", "2人撃破", "全員撃破", "ボス撃破" };
			for (int level = 1; level <= ELLALIO_LEVELS; level++)
				for (int k = 1; k <= 3; k++)
				{
					int id = stage * 100 + level * 10 + k;
					int status = EllaLioGot(u, id) ? 2 : EllaLioReached(u, level, k) ? 1 : 0;	// eNJSRewardCond: PLAY, COMPLETE, GET
					JsonData bonus = J.Arr();
					bonus.Add(J.Obj("item_type", "NumberItem", "item_id", 2, "value", k * ELLALIO_REWARD));
					list.Add(J.Obj("id", id, "ellalio_stage_id", stage, "stage_level", level, "title", titles[k],
						"category", "win", "value", k == 1 ? 2 : k == 2 ? ELLALIO_SQUARES : 1, "value2", 0, "bonus_status", status, "bonus", bonus));
				}
			return list;
		}

		// A reward is given once, for a reached achievement.
		JsonData EllaLioAchievementGet(Call c)
		{
			int id = J.Int(c.Body, "ellalio_stage_achievement_id");
			int level = id / 10 % 10, k = id % 10;
			if (id / 100 != ELLALIO_STAGE || level < 1 || level > ELLALIO_LEVELS || k < 1 || k > 3 || !EllaLioReached(c.User, level, k))
				throw new Fail("the achievement is not reached");
			if (EllaLioGot(c.User, id)) throw new Fail("the reward was received");
			c.User["ellalio_got"].Add(id);
			JsonData b = c.User["body"];
			b["game_money"] = J.Int(b, "game_money") + k * ELLALIO_REWARD;
			JsonData answer = J.Arr();
			answer.Add(J.Obj("UserNumberItem", J.Obj("id", 2, "value", J.Int(b, "game_money"))));
			return answer;
		}

		// A won event-stage battle marks its wrestler beaten.
		void EllaLioResult(Call c)
		{
			int stage = J.Int(c.Body, "ellalio_stage_id"), level = J.Int(c.Body, "ellalio_stage_level"), id = J.Int(c.Body, "ellalio_stage_wrestler_id");
			string result = J.Str(c.Body, "result");
			if (stage != ELLALIO_STAGE || id / 100 != level || result.Length == 0 || result == "lose" || result == "0") return;
			JsonData beaten = EllaLioBeaten(c.User, stage, level);
			if (!Beaten(beaten, id)) beaten.Add(id);
		}

		// The header's massage and rehabilitation items (MainMenuInterface offers items 6 to 9, then
		// 10 to 12), added to the master's items where it has none of that id.
		static void AddCareItems(JsonData list)
		{
			HashSet<int> have = new HashSet<int>();
			foreach (JsonData i in list) have.Add(J.Int(i, "id"));
			string[] names = { "マッサージ券", "上級マッサージ券", "特上マッサージ券", "湿布", "包帯", "ギプス" };
			for (int id = 7; id <= 12; id++)
			{
				if (have.Contains(id)) continue;
				JsonData effect = J.Arr();
				effect.Add(J.Obj("category", id <= 9 ? 4 : 9, "value", 1));
				list.Add(J.Obj("id", id, "name", names[id - 7], "description", names[id - 7] + "の説明", "is_sale", true, "is_only_one", false,
					"use_partner", 0, "once_num", 1, "sale_price", 50, "sort_by", id, "effect", effect));
			}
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

		// Each stage's bosses after the opponents: id stage*100+n, boss_flag = stage.
		static void AddBosses(JsonData list)
		{
			int opponents = list.Count;
			for (int stage = 1; stage < s_StageBosses.Length; stage++)
			{
				int have = 0;
				foreach (JsonData w in list) if (J.Int(w, "boss_flag") == stage) have++;
				for (int n = 1; have < s_StageBosses[stage]; n++, have++)
				{
					JsonData boss = J.Copy(list[(stage * 7 + n) % opponents]);
					boss["id"] = stage * 100 + n;
					boss["wrestler_name"] = "ボス" + stage + "-" + n;
					boss["boss_flag"] = stage;
					boss["level"] = stage * 10 + n;
					list.Add(boss);
				}
			}
		}

		// Stage s's teams pair its bosses n and n+1.
		static JsonData TagTeams()
		{
			List<JsonData> list = new List<JsonData>();
			for (int stage = 2; stage < s_StageBosses.Length; stage++)
				for (int n = 1; n <= TAG_TEAMS; n++)
					list.Add(J.Obj("id", stage * 100 + n, "team_name", "ステージ" + stage, "tag_name", "タッグ" + stage + "-" + n,
						"wrestler_id_1", stage * 100 + 1 + (n - 1) % s_StageBosses[stage], "wrestler_id_2", stage * 100 + 1 + n % s_StageBosses[stage],
						"appearance_ratio", 10, "boss_flag", stage, "two_platoons_id", Master.TECHNIC_COUNT - 2 + n % 3, "bonus_two_platoons", 0,
						"friendship_points", 0, "balance_points", 0));
			return J.Arr(list);
		}
	}
}
