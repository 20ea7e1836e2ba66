// Stands in for the game's server: the paths of rankings, trivia, mail, login bonus stamp card,
// and mission cards, answered from what the store keeps.
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	public partial class Api
	{
		partial void RegisterRankingTriviaMail()
		{
			m_User["user_rankings/load"] = RankingLoadAll;
			m_User["user_trivias/load"] = TriviaLoad;
			m_User["user_trivias/unset_new"] = TriviaUnsetNew;
			m_User["user_informations/load"] = MailLoad;
			m_User["user_informations/get"] = MailGet;
			m_User["user_informations/unset_new"] = c => { JsonData m = MailOf(c); m["is_new"] = false; return J.Obj(); };
			m_User["user_informations/delete"] = MailDelete;
			m_User["login_bonuses/load"] = c => J.Arr(new[] { LoginBonusCard() });
			Handler mainMenu = m_User["users/main_menu"], tagMainMenu = m_User["user_tags/main_menu"];
			m_User["users/main_menu"] = c => LoginBonusStamp(c, mainMenu);
			m_User["user_tags/main_menu"] = c => LoginBonusStamp(c, tagMainMenu);
			m_User["user_cards/load"] = c => J.Arr(new[] { CardSummary(c.User) });
			m_User["user_cards/load_detail"] = CardDetail;
			m_User["user_cards/get_complete_item"] = CardReward;
		}

		// ---- rankings: every user of the store, by wrestler points (then wins, then name) ----

		public const int RANKING_TOP = 10;

		JsonData RankingLoadAll(Call c)
		{
			List<JsonData> users = new List<JsonData>();
			foreach (string name in m_Store.Users.Keys) users.Add(m_Store.Users[name]);
			users.Sort((a, b) =>
			{
				int d = J.Int(b["body"], "wrestler_point").CompareTo(J.Int(a["body"], "wrestler_point"));
				if (d == 0) d = J.Int(b["body"], "win").CompareTo(J.Int(a["body"], "win"));
				return d != 0 ? d : string.CompareOrdinal(J.Str(a, "username"), J.Str(b, "username"));
			});
			string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			JsonData list = J.Arr();
			foreach (int category in s_RankingCategories)
			{
				JsonData top = J.Arr();
				JsonData mine = J.Obj();
				for (int i = 0; i < users.Count; i++)
				{
					JsonData row = RankingRow(users[i], i + 1);
					if (i < RANKING_TOP) top.Add(row);
					if (ReferenceEquals(users[i], c.User)) mine = J.Copy(row);
				}
				list.Add(J.Obj("category", category, "comming_soon", false, "is_open", true, "is_aggregate", false,
					"date", now, "ranking", top, "user_rank", mine));
			}
			return J.Obj("Ranking", list);
		}

		static JsonData RankingRow(JsonData u, int rank)
		{
			JsonData b = u["body"];
			return J.Obj("nickname", J.Str(b, "nickname"), "rank", rank, "value", J.Int(b, "wrestler_point"),
				"win", J.Int(b, "win"), "lose", J.Int(b, "lose"), "wrestler_point", J.Int(b, "wrestler_point"));
		}

		// ---- trivia: a fixed collection; one more opens for every TRIVIA_BATTLES battles fought ----

		public const int TRIVIA_BATTLES = 2;
		static readonly string[] s_Trivia =
		{
			"リングの広さ|リングは一辺が約6メートルの正方形だ。",
			"ロープの数|ロープは上中下の3本。反動を使った技も多い。",
			"フォール|両肩をマットにつけて3カウントで勝ちになる。",
			"ギブアップ|関節技で相手がギブアップすれば勝ちだ。",
			"場外カウント|リングの外に20カウント出ていると負けになる。",
			"タッグマッチ|タッチをしてからでないとリングに入れない。",
		};

		static int Battles(JsonData u)
		{
			JsonData b = u["body"];
			return J.Int(b, "win") + J.Int(b, "lose") + J.Int(b, "vs_win") + J.Int(b, "vs_lose");
		}

		static JsonData ReadList(JsonData u, string key)
		{
			if (!J.Has(u, key)) u[key] = J.Arr();
			return u[key];
		}

		JsonData TriviaLoad(Call c)
		{
			int open = 1 + Battles(c.User) / TRIVIA_BATTLES;
			JsonData read = ReadList(c.User, "trivias_read");
			JsonData list = J.Arr();
			for (int i = 0; i < s_Trivia.Length; i++)
			{
				int id = i + 1;
				string[] t = s_Trivia[i].Split('|');
				bool locked = id > open;
				list.Add(J.Obj("id", id, "title", t[0], "description", t[1], "file_name", "trivia_" + id.ToString("000") + ".png",
					"user_trivia_id", id, "is_lock", locked, "is_new", !locked && Store.FindIn(read, "id", id) == null));
			}
			return J.Obj("UserTrivia", list);
		}

		JsonData TriviaUnsetNew(Call c)
		{
			int id = J.Int(c.Body, "user_trivia_id");
			if (id < 1 || id > s_Trivia.Length || id > 1 + Battles(c.User) / TRIVIA_BATTLES) throw new Fail("no such trivia");
			JsonData read = ReadList(c.User, "trivias_read");
			if (Store.FindIn(read, "id", id) == null) read.Add(J.Obj("id", id));
			return J.Obj();
		}

		// ---- mail: two presents, a welcome and a login bonus (category 16), are put in each user's box on the first load ----

		public const int MAIL_PAGE = 10;
		public const int WELCOME_MONEY = 500, LOGIN_MONEY = 300;

		static void MailSeed(JsonData u)
		{
			if (J.Bool(u, "mails_seeded")) return;
			u["mails_seeded"] = true;
			string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			JsonData bonus = J.Arr();
			bonus.Add(J.Obj("item_type", "NumberItem", "item_id", 2, "value", WELCOME_MONEY));
			u["mails"].Add(J.Obj("id", 1, "category", 2, "target_id", 0, "is_new", true, "is_received", false, "created", now,
				"information", J.Obj("title", "ようこそ！", "description", "プレゼントを受け取ってください。", "bonus", bonus)));
			JsonData login = J.Arr();
			login.Add(J.Obj("item_type", "NumberItem", "item_id", 2, "value", LOGIN_MONEY));
			u["mails"].Add(J.Obj("id", 2, "category", 16, "target_id", 0, "is_new", true, "is_received", false, "created", now,
				"information", J.Obj("title", "ログインボーナス", "description", "毎日ログインするとボーナスがもらえます。", "bonus", login)));
		}

		// page_no counts from 1; sort_category 0 is every category, another value that category only.
		JsonData MailLoad(Call c)
		{
			MailSeed(c.User);
			int page = Math.Max(1, J.Int(c.Body, "page_no", 1));
			int category = J.Int(c.Body, "sort_category");
			List<JsonData> all = new List<JsonData>();
			foreach (JsonData m in c.User["mails"]) if (category == 0 || J.Int(m, "category") == category) all.Add(m);
			JsonData data = J.Arr();
			for (int i = (page - 1) * MAIL_PAGE; i < all.Count && i < page * MAIL_PAGE; i++) data.Add(J.Copy(all[i]));
			return J.Obj("UserInformation", J.Obj("total_count", all.Count, "data", data));
		}

		JsonData MailOf(Call c)
		{
			MailSeed(c.User);
			JsonData m = Store.FindIn(c.User["mails"], "id", J.Int(c.Body, "user_information_id", J.Int(c.Body, "user_informations_id")));
			if (m == null) throw new Fail("no such mail");
			return m;
		}

		// The present of a mail, once: the answer is the client's array of single-key entries.
		JsonData MailGet(Call c)
		{
			JsonData m = MailOf(c);
			if (J.Bool(m, "is_received")) throw new Fail("already received");
			JsonData answer = J.Arr();
			foreach (JsonData bonus in m["information"]["bonus"])
				answer.Add(Grant(c.User, J.Str(bonus, "item_type"), J.Int(bonus, "item_id"), J.Int(bonus, "value")));
			m["is_received"] = true;
			m["is_new"] = false;
			return answer;
		}

		JsonData MailDelete(Call c)
		{
			JsonData m = MailOf(c);
			c.User["mails"] = J.Arr(RemoveFrom(c.User["mails"], m));
			return J.Obj();
		}

		// ---- login bonus: one stamp card of LOGIN_BONUS_DAYS stamps; one stamp a day ----

		public const int LOGIN_BONUS_DAYS = 7;

		// The day the login bonus counts by (a test may set another clock).
		public static Func<DateTime> LoginBonusClock = () => DateTime.Now;

		static JsonData LoginBonusItem(int day)
		{
			int x = 120 + (day - 1) % 4 * 180, y = 200 + (day - 1) / 4 * 180;
			return J.Obj("login_bonus_id", 1, "sheet_id", 1, "stamp_id", day, "item_type", "NumberItem", "item_id", 2,
				"value", 100 * day, "x", x, "y", y, "w", 160, "h", 160);
		}

		static JsonData LoginBonusCard()
		{
			JsonData items = J.Arr();
			for (int day = 1; day <= LOGIN_BONUS_DAYS; day++) items.Add(LoginBonusItem(day));
			return J.Obj("LoginBonus", J.Obj("id", 1, "title", "ログインボーナス", "pic_no", 1, "x", 4, "y", 2), "LoginBonusItem", items);
		}

		// The first main-menu call of a calendar day stamps the next day of the card (after the last
		// day the card starts again) and gives its present; the answer lists it under "LoginBonus".
		JsonData LoginBonusStamp(Call c, Handler mainMenu)
		{
			JsonData u = c.User;
			string today = LoginBonusClock().ToString("yyyy-MM-dd");
			JsonData got = null;
			if (J.Str(u, "login_bonus_date") != today)
			{
				u["login_bonus_date"] = today;
				int total = J.Int(u, "login_bonus_total") + 1;
				u["login_bonus_total"] = total;
				got = LoginBonusItem((total - 1) % LOGIN_BONUS_DAYS + 1);
				got["total_login_count"] = total;
				Grant(u, J.Str(got, "item_type"), J.Int(got, "item_id"), J.Int(got, "value"));
			}
			JsonData answer = mainMenu(c);
			JsonData kinds = J.Arr();
			if (got != null) kinds.Add(J.Arr(new[] { got }));
			answer["LoginBonus"] = kinds;
			return answer;
		}

		// ---- mission card: missions reached by the user's wins; its reward once all are reached ----

		static readonly int[] s_CardWins = { 1, 3, 5 };
		static readonly string[] s_CardItem = { "NumberItem", "2", "1000" };

		static int Wins(JsonData u) { return J.Int(u["body"], "win") + J.Int(u["body"], "vs_win"); }

		static int CardDone(JsonData u)
		{
			int n = 0;
			foreach (int w in s_CardWins) if (Wins(u) >= w) n++;
			return n;
		}

		static JsonData CardItems()
		{
			return J.Arr(new[] { J.Obj("item_type", s_CardItem[0], "item_id", int.Parse(s_CardItem[1]), "value", int.Parse(s_CardItem[2])) });
		}

		static JsonData CardSummary(JsonData u)
		{
			int done = CardDone(u);
			bool all = done == s_CardWins.Length;
			return J.Obj("id", 1, "title", "勝利への道", "file", "card_001.png", "start_at", "2000-01-01 00:00:00",
				"end_at", "2099-12-31 23:59:59", "term", "", "total_num", s_CardWins.Length, "complete_num", done,
				"is_complete", all, "is_all_complete", all, "is_finish", J.Bool(u, "card_1_received"));
		}

		JsonData CardDetail(Call c)
		{
			if (J.Int(c.Body, "card_id") != 1) throw new Fail("no such card");
			JsonData u = c.User;
			JsonData missions = J.Arr();
			for (int i = 0; i < s_CardWins.Length; i++)
				missions.Add(J.Obj("id", i + 1, "title", s_CardWins[i] + "勝する", "description", "試合に" + s_CardWins[i] + "回勝とう。",
					"stage", 0, "play_mode", 0, "is_win", true, "is_exhaust", false, "is_endure", false, "wrestler_file_id", 0,
					"wrestler_sub_id", 0, "technic_criteria", 0, "technic_level", 0, "technic_level_sign", 0, "technic_power", 0,
					"technic_power_sign", 0, "technic_card_mission_condition_set_id", J.Arr(), "edit_card_mission_condition_set_id", J.Arr(),
					"card_mission_id", i + 1, "card_part_id", i + 1, "target_times", s_CardWins[i], "achieve_times", Math.Min(Wins(u), s_CardWins[i]),
					"is_complete", Wins(u) >= s_CardWins[i], "is_new_complete", false));
			bool all = CardDone(u) == s_CardWins.Length;
			return J.Obj("id", 1, "title", "勝利への道", "file", "card_001.png", "start_at", "2000-01-01 00:00:00",
				"end_at", "2099-12-31 23:59:59", "is_complete_item", J.Bool(u, "card_1_received"), "is_complete", all,
				"is_finish", J.Bool(u, "card_1_received"), "item_list", CardItems(), "mission_list", missions);
		}

		JsonData CardReward(Call c)
		{
			if (J.Int(c.Body, "card_id") != 1) throw new Fail("no such card");
			if (CardDone(c.User) < s_CardWins.Length) throw new Fail("card not complete");
			if (J.Bool(c.User, "card_1_received")) throw new Fail("already received");
			c.User["card_1_received"] = true;
			foreach (JsonData item in CardItems()) Grant(c.User, J.Str(item, "item_type"), J.Int(item, "item_id"), J.Int(item, "value"));
			return J.Obj("item_list", CardItems(), "User", PublicBody(c.User));
		}
	}
}
