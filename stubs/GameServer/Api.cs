// Stands in for the game's server: the answers to the CGI paths the client posts to (NetworkUtility's
// eStub paths). Each answer carries "status":"success" and the fields the client reads, computed from
// what the client sent and what was stored before; an unknown user or bad input answers
// {"status":"error","msg":"..."}. A path whose reader takes a bare JSON array answers one.
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	public partial class Api
	{
		// The request as a handler sees it.
		public class Call
		{
			public string Path;
			public JsonData Body;
			public JsonData User;
			public string SetCookie;
		}

		// Thrown by a handler to answer with an error status.
		public class Fail : Exception
		{
			public readonly string Status;
			public Fail(string msg, string status = "error") : base(msg) { Status = status; }
		}

		delegate JsonData Handler(Call c);

		readonly Server m_Server;
		readonly Store m_Store;
		readonly Dictionary<string, Handler> m_Open = new Dictionary<string, Handler>();
		readonly Dictionary<string, Handler> m_User = new Dictionary<string, Handler>();
		readonly Random m_Random = new Random();

		public Api(Server server, Store store)
		{
			m_Server = server;
			m_Store = store;

			// Paths that need no session.
			m_Open["config/check_server"] = c => J.Obj("ret_id", 0, "text", "");
			m_Open["users/regist"] = Regist;
			m_Open["users/login"] = Login;
			m_Open["users/change_device"] = ChangeDevice;

			// Paths for a logged-in user (the SID cookie).
			m_User["users/logout"] = c => { c.User["sid"] = ""; return J.Obj(); };
			m_User["users/connect"] = c => J.Obj();
			m_User["users/load"] = UserLoad;
			m_User["users/update"] = UserUpdate;
			m_User["users/main_menu"] = MainMenu;
			m_User["users/rest"] = Rest;
			m_User["users/battle_finish"] = BattleFinish;
			m_User["users/buy_ap"] = BuyActionPoint;
			m_User["users/battle_continue"] = BattleContinue;
			m_User["users/set_burst_type"] = c =>
			{
				c.User["body"]["event_burst_type"] = J.Int(c.Body, "event_burst_type");
				return J.Obj("User", PublicBody(c.User));
			};

			m_User["user_tags/battle_finish"] = TagBattleFinish;
			m_User["user_tags/rest"] = TagRest;
			m_User["user_tags/regist"] = TagRegist;
			m_User["user_tags/load"] = TagLoad;
			m_User["user_tags/update"] = TagUpdate;
			m_User["user_tags/main_menu"] = MainMenu;
			m_User["user_tag_wrestlers/level_up_bonus"] = TagLevelUpBonus;

			m_User["user_wrestlers/edit_load"] = EditLoad;
			m_User["user_wrestlers/edit_update"] = EditUpdate;
			m_User["user_wrestlers/load"] = c => J.Obj("UserWrestler", PublicBody(c.User));
			m_User["user_wrestlers/update"] = c => { Store.Merge(c.User["body"], J.Get(c.Body, "UserWrestler"), Protected); return J.Obj("UserWrestler", PublicBody(c.User)); };

			m_User["user_items/load"] = c => OwnedAll(c.User);
			m_User["user_items/update"] = c => OwnedAll(c.User);
			m_User["user_items/apply"] = ItemApply;
			m_User["user_items/unset_new"] = UnsetNew;
			m_User["user_trivias/unset_new"] = c => J.Obj();

			m_User["shop_items/load"] = c => J.Obj("ShopItem", Master.ShopItems());
			m_User["shop_items/buy"] = ShopBuy;
			m_User["shop_items/sell"] = ShopSell;
			m_User["shop_items/billing"] = Billing;
			m_User["set_item_campaigns/load"] = c => J.Obj("id", J.Int(c.Body, "set_item_campaign_id"), "name", "セット販売", "category", 2,
				"purchase_sale_group_count", J.Arr(), "purchase_sale_group_limit_count", J.Arr(), "set_item_list", J.Arr());
			m_User["set_item_campaigns/buy"] = c => { throw new Fail("no such set item"); };

			m_User["user_achievements/load"] = c => J.Obj("UserAchievement", UserAchievements(c.User));
			m_User["user_achievements/get"] = AchievementGet;

			m_User["user_informations/load"] = c => J.Obj("UserInformation", J.Obj("total_count", c.User["mails"].Count, "data", J.Copy(c.User["mails"])));
			m_User["user_informations/get"] = c => J.Arr();
			m_User["user_informations/unset_new"] = c => J.Obj();
			m_User["user_informations/delete"] = c => J.Obj();

			m_User["user_rankings/load"] = RankingLoad;
			m_User["user_rankings/make"] = c => J.Obj();
			m_User["user_rankings/load_myself"] = c => J.Obj("ranking", J.Arr(), "date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			m_User["user_rankings/load_ranking_result"] = c => J.Obj("ranking", J.Arr(), "date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

			m_User["gachas/load"] = c => J.Obj("Gacha", Master.Gachas());
			m_User["gachas/lot"] = GachaLot;
			m_User["extra_gachas/load"] = c => J.Obj();
			m_User["extra_gachas/lot"] = c => J.Obj("lot_result", J.Arr());
			m_User["gacha_bonuses/load"] = c => J.Obj("GachaBonus", J.Arr());

			m_User["user_champions/load"] = c => J.Obj("UserChampion", J.Arr());
			m_User["user_series_events/load"] = c => J.Obj("UserSeriesEvent", J.Arr());
			m_User["user_consume_items/load"] = c => J.Obj("UserConsumeItem", J.Copy(c.User["consume_items"]));
			m_User["user_edit_items/load"] = c => J.Obj("UserEditItem", J.Copy(c.User["edit_items"]));
			m_User["user_performances/load"] = c => J.Obj("UserPerformance", J.Copy(c.User["performances"]));
			m_User["user_technics/load"] = c => J.Obj("UserTechnic", J.Copy(c.User["technics"]));
			m_User["user_voices/load"] = c => J.Obj("UserVoice", J.Copy(c.User["voices"]));
			m_User["user_wrestler_results/load"] = c => J.Obj("UserWrestlerResult", J.Arr());
			m_User["user_trivias/load"] = c => J.Obj("UserTrivia", J.Arr());
			m_User["user_missions/load"] = c => J.Obj("Mission", J.Arr());
			m_User["user_series_event_points/load"] = c => J.Obj("rewards", J.Arr(), "my_point", 0);

			m_User["information/load"] = c => J.Obj("Information", J.Arr());
			m_User["achievements/load"] = c => { JsonData a = Master.Achievements(); foreach (JsonData l in Master.Levels()) a.Add(l); return J.Obj("Achievement", a); };
			m_User["ngwords/load"] = c => J.Obj("NgWord", J.Arr());
			m_User["gacha_items/load"] = c => J.Obj("GachaItem", J.Arr());
			m_User["edit_items/load"] = c => J.Obj("EditItem", Master.EditItems());
			m_User["consume_items/load"] = c => J.Obj("ConsumeItem", Master.ConsumeItems());
			m_User["technics/load"] = c => J.Obj("Technic", Master.Technics());
			m_User["voices/load"] = c => J.Obj("Voice", Master.Voices());
			m_User["performances/load"] = c => J.Obj("Performance", Master.Performances());
			m_User["wrestlers/load"] = c => J.Obj("Wrestler", Master.Wrestlers());
			m_User["technic_add_enhance_points/load"] = c => J.Obj("technic_add_enhance_points", Master.AddEnhancePoints());
			m_User["login_bonuses/load"] = c => J.Arr();
			m_User["technic_trainers/load"] = c => J.Obj("TechnicTrainer", J.Arr());
			m_User["technic_trainer_trainings/load"] = c => J.Obj("TechnicTrainerTraining", J.Arr());
			m_User["wrestler_tags/load"] = c => J.Obj("WrestlerTag", J.Arr());

			// No serial code is known: err3004 is the client's "code cannot be used".
			m_User["user_serial_codes/regist"] = c => { throw new Fail("unknown serial code", "err3004"); };
			m_User["user_public_serial_codes/regist"] = c => { throw new Fail("unknown serial code", "err3004"); };
			m_User["location_events/check"] = c => J.Obj("LocationEvent", J.Arr());
			m_User["serial_codes/make"] = c => J.Obj("serial_code", J.Str(c.User, "public_code"));

			m_User["user_technics/add"] = TechnicAdd;
			m_User["user_technics/training"] = TechnicTraining;
			m_User["user_consume_items/add"] = ConsumeItemAdd;

			m_User["user_series_event_super_stars/buy_super_star"] = c => { Spend(c.User, "special_money", 1); return J.Obj("special_money", Money(c.User, "special_money"), "super_star_point", 1); };
			m_User["user_series_event_super_stars/buy_slot_rankup"] = c => { Spend(c.User, "special_money", 1); return J.Obj("special_money", Money(c.User, "special_money")); };
			m_User["series_events/load"] = c => J.Obj("SeriesEvent", J.Arr());
			m_User["series_event_solo_rade_bosses/load"] = c => J.Obj("SeriesEventSoloRadeBoss", J.Arr());
			m_User["user_series_event_solo_rades/load"] = c => J.Obj("series_event_id", 0, "current_boss_level", 0, "current_boss_battle_count", 0,
				"current_boss_stamina_point", 0, "ranking", 0);
			m_User["user_series_event_super_stars/load"] = c => J.Obj("series_event_id", J.Int(c.Body, "series_event_id"), "super_star_point", 0,
				"continue_win", 0, "continue_lose", 0, "cure_super_star_point", 0, "battle_super_star_point", 0, "ranking", 0);
			m_User["user_series_event_super_stars/battle_info"] = c => J.Obj("total_battle_super_star_point", 0);

			m_User["card_mission_details/load"] = c => J.Arr();
			m_User["user_cards/load"] = c => J.Arr();
			m_User["user_cards/load_detail"] = c => J.Obj("id", J.Int(c.Body, "card_id"), "title", "ミッションカード", "file", "",
				"start_at", "2000-01-01 00:00:00", "end_at", "2099-12-31 23:59:59", "is_complete_item", false, "is_complete", false,
				"is_finish", false, "item_list", J.Arr(), "mission_list", J.Arr());
			m_User["user_cards/get_complete_item"] = c => J.Obj("item_list", J.Arr());

			m_User["ellalio_stages/load"] = c => J.Obj("EllaLioStage", J.Arr());
			m_User["ellalio_stage_wrestlers/load"] = c => J.Obj("EllaLioStageWrestler", J.Arr());
			m_User["ellalio_stage_achievements/load"] = c => J.Obj("EllaLioStageAchievement", J.Arr());
			m_User["user_ellalio_stage_vs_bosses/load"] = c => J.Obj("UserEllaLioStageVsBoss", J.Arr());
			m_User["user_ellalio_stage_achievements/get"] = c => J.Arr();
			RegisterBattle(); RegisterTraining(); RegisterGacha(); RegisterWrestlerMaking(); RegisterBossSelect(); RegisterItemStatusShop(); RegisterRankingTriviaMail();
		}

		// Each part of the game may add or replace the answers to its own paths in a file of its own (Api.<Part>.cs).
		partial void RegisterBattle();
		partial void RegisterTraining();
		partial void RegisterGacha();
		partial void RegisterWrestlerMaking();
		partial void RegisterBossSelect();
		partial void RegisterItemStatusShop();
		partial void RegisterRankingTriviaMail();

		// Fields of the user body that the client may not overwrite: its names and its paid money.
		static readonly string[] Protected = { "username", "public_code", "special_money" };

		// The paths answered, for the report and tests.
		public IEnumerable<string> Paths
		{
			get
			{
				List<string> all = new List<string>(m_Open.Keys);
				all.AddRange(m_User.Keys);
				all.Sort(StringComparer.Ordinal);
				return all;
			}
		}

		// Paths set to fail (for tests of the client's error path): path -> how many more calls fail.
		readonly Dictionary<string, int> m_FailNext = new Dictionary<string, int>();
		readonly Dictionary<string, string> m_FailStatus = new Dictionary<string, string>();

		internal void FailNext(string path, int times, string status)
		{
			m_FailNext[path] = times;
			m_FailStatus[path] = status;
		}

		// Answers one request: the JSON text to send and, at login, the Set-Cookie value.
		public string Handle(string path, string body, string sid, out string setCookie)
		{
			setCookie = null;
			Call c = new Call { Path = path, Body = J.ParseBody(body) };
			lock (m_Server.Lock)
			{
				JsonData result;
				try
				{
					int left;
					if (m_FailNext.TryGetValue(path, out left) && left > 0)
					{
						m_FailNext[path] = left - 1;
						throw new Fail("failure set by the test", m_FailStatus[path]);
					}
					Handler h;
					if (m_Open.TryGetValue(path, out h))
					{
						result = h(c);
					}
					else if (m_User.TryGetValue(path, out h))
					{
						c.User = m_Store.FindBySession(sid);
						if (c.User == null) throw new Fail("not logged in");
						result = h(c);
					}
					else
					{
						throw new Fail("unknown path: " + path);
					}
				}
				catch (Fail f)
				{
					return J.Obj("status", f.Status, "msg", f.Message).ToJson();
				}
				catch (Exception e)
				{
					return J.Obj("status", "error", "msg", e.GetType().Name + ": " + e.Message).ToJson();
				}
				m_Store.Save();
				setCookie = c.SetCookie;
				if (result != null && result.IsObject) result["status"] = "success";
				return result == null ? J.Obj("status", "success").ToJson() : J.Text(result);
			}
		}

		// ---- users ----

		JsonData Regist(Call c)
		{
			JsonData u = m_Store.CreateUser(J.Str(c.Body, "os_name"), J.Str(c.Body, "os_version"));
			return J.Obj("User", J.Obj("username", J.Str(u, "username"), "password", J.Str(u, "password"), "public_code", J.Str(u, "public_code")));
		}

		JsonData Login(Call c)
		{
			JsonData cred = J.Has(c.Body, "User") ? c.Body["User"] : c.Body;
			string name = J.Str(cred, "username");
			JsonData u = m_Store.Find(name);
			if (u == null) throw new Fail("unknown user");
			if (J.Str(u, "password") != J.Str(cred, "password")) throw new Fail("wrong password");
			u["sid"] = Store.Token(16);
			c.SetCookie = Server.CookieFor(J.Str(u, "sid"));
			JsonData body = u["body"];
			body["access_count"] = J.Int(body, "access_count") + 1;
			return J.Obj("User", J.Obj("username", name, "public_code", J.Str(u, "public_code")));
		}

		// A device change: the stored user whose name and change code (the transfer code the option
		// screen shows for that user, ChangeCode) match gets a new password, handed to the new device, which
		// it is logged in on (the client loads the user's data next).
		JsonData ChangeDevice(Call c)
		{
			JsonData u = m_Store.Find(J.Str(c.Body, "username"));
			string code = J.Str(c.Body, "change_code");
			if (u == null || code.Length == 0 || code != ChangeCode(J.Str(u, "public_code")))
				throw new Fail("the change code does not match", "err3004");
			u["password"] = Store.Token(12);
			u["sid"] = Store.Token(16);
			c.SetCookie = Server.CookieFor(J.Str(u, "sid"));
			return J.Obj("User", J.Obj("username", J.Str(u, "username"), "password", J.Str(u, "password")));
		}

		// The user body as the client maps it, with its options under "Option" as well.
		static JsonData PublicBody(JsonData u)
		{
			JsonData b = J.Copy(u["body"]);
			b["Option"] = J.Obj("option_001", J.Str(b, "option_001"), "option_002", J.Str(b, "option_002"), "option_003", J.Str(b, "option_003"));
			return b;
		}

		JsonData Opponent(Call c)
		{
			string code = J.Str(c.Body, "public_code");
			if (code.Length == 0) return c.User;
			JsonData o = m_Store.FindByPublicCode(code);
			if (o == null) throw new Fail("unknown public code");
			return o;
		}

		JsonData UserLoad(Call c)
		{
			return PublicBody(Opponent(c));
		}

		JsonData UserUpdate(Call c)
		{
			JsonData src = J.Has(c.Body, "User") ? c.Body["User"] : c.Body;
			if (src == null || !src.IsObject || src.Count == 0) throw new Fail("no user data");
			JsonData body = c.User["body"];
			Store.Merge(body, src, Protected);
			if (J.Has(src, "Option")) Store.Merge(body, src["Option"]);
			return J.Obj("User", PublicBody(c.User));
		}

		// Action points come back one every RECOVER_SECONDS from cure_start_at (and event points from
		// event_cure_start_at).
		public const int RECOVER_SECONDS = 300;

		static int Recover(JsonData b, string point, string max, string start)
		{
			DateTime now = DateTime.Now;
			DateTime from;
			if (!DateTime.TryParse(J.Str(b, start), out from) || from > now) from = now;
			int ap = J.Int(b, point), cap = J.Int(b, max);
			if (ap >= cap) { b[start] = now.ToString("yyyy-MM-dd HH:mm:ss"); return 0; }
			int elapsed = (int)(now - from).TotalSeconds;
			int gained = elapsed / RECOVER_SECONDS;
			ap = Math.Min(cap, ap + gained);
			b[point] = ap;
			if (ap >= cap) { b[start] = now.ToString("yyyy-MM-dd HH:mm:ss"); return 0; }
			b[start] = from.AddSeconds(gained * RECOVER_SECONDS).ToString("yyyy-MM-dd HH:mm:ss");
			return RECOVER_SECONDS - elapsed % RECOVER_SECONDS;
		}

		// users/main_menu and user_tags/main_menu: the bodies with points recovered, and the seconds
		// to the next point.
		JsonData MainMenu(Call c)
		{
			JsonData b = c.User["body"];
			int rest = Recover(b, "action_point", "max_action_point", "cure_start_at");
			int eventRest = Recover(b, "event_action_point", "max_event_action_point", "event_cure_start_at");
			JsonData answer = J.Obj("User", PublicBody(c.User), "recovery_time", rest, "event_recovery_time", eventRest,
				"series_event_id", SERIES_EVENT_ID, "series_event_category", SERIES_EVENT_CATEGORY);
			if (J.Bool(b, "is_regist_tag") || c.Path.StartsWith("user_tags/")) answer["UserTag"] = J.Copy(c.User["tag"]);
			return answer;
		}

		JsonData Rest(Call c)
		{
			JsonData b = c.User["body"];
			foreach (string k in new[] { "neck_hp", "arm_hp", "waist_hp", "leg_hp", "hurt_category" }) b[k] = 0;
			return J.Obj(
				"User", J.Obj("action_point", J.Int(b, "action_point")),
				"UserWrestler", J.Obj("hurt_category", 0, "neck_hp", 0, "arm_hp", 0, "waist_hp", 0, "leg_hp", 0));
		}

		// Applies one battle result to a body (the user's or the tag team's).
		static void ApplyResult(JsonData b, JsonData r, bool tag)
		{
			// result: "lose", "win", "technic_win", "perfect_win" or "comeback_win"; versus: "human" or "cpu".
			string result = J.Str(r, "result");
			bool win = result.Length > 0 && result != "lose" && result != "0";
			bool vs = J.Str(r, "versus") == "human";
			string wl = win ? "win" : "lose";
			if (vs) wl = "vs_" + wl;
			// A tag result's "User" part (the main wrestler's points) carries no result: no win or loss of its own.
			if (result.Length > 0) b[wl] = J.Int(b, wl) + 1;
			if (win && (result == "technic_win" || J.Int(r, "technic_win") > 0)) b["technic_win"] = J.Int(b, "technic_win") + 1;
			if (win && (result == "comeback_win" || J.Int(r, "comeback_win") > 0)) b["comback_win"] = J.Int(b, "comback_win") + 1;
			if (!tag && result == "perfect_win") b["perfect_win"] = J.Int(b, "perfect_win") + 1;
			foreach (string k in new[] { "wrestler_point", "popular_point" })
				if (J.Has(r, k)) b[k] = Math.Max(0, J.Int(b, k) + J.Int(r, k));
			foreach (string k in new[] { "neck_hp", "arm_hp", "waist_hp", "leg_hp", "hurt_category", "stage_boss_count",
				"skill_count1", "skill_count2", "skill_count3" })
				if (J.Has(r, k)) b[k] = J.Int(r, k);
			if (J.Has(r, "stage_number") && J.Int(r, "stage_number") > J.Int(b, "stage_number")) b["stage_number"] = J.Int(r, "stage_number");
			if (!tag && J.Has(r, "game_money")) b["game_money"] = Math.Max(0, J.Int(b, "game_money") + J.Int(r, "game_money"));
			// A level for every 100 wrestler points.
			int level = 1 + J.Int(b, "wrestler_point") / 100;
			if (level > J.Int(b, "level")) b["level"] = level;
		}

		JsonData BattleFinish(Call c)
		{
			JsonData b = c.User["body"];
			int before = J.Int(b, "level");
			ApplyResult(b, c.Body, false);
			return FinishAnswer(c.User, before, -1);
		}

		// What battle_finish answers (also sent over the match socket at the end of an online battle).
		internal JsonData FinishAnswer(JsonData u, int levelBefore, int tagLevelBefore)
		{
			JsonData levelup = J.Arr();
			if (J.Int(u["body"], "level") > levelBefore)
				levelup.Add(J.Obj("level", J.Int(u["body"], "level"), "bonus", J.Arr()));
			JsonData answer = J.Obj("Achievement", J.Arr(), "levelup", levelup, "lot_result", J.Arr(), "User", PublicBody(u));
			if (tagLevelBefore >= 0)
			{
				JsonData tagUp = J.Arr();
				if (J.Int(u["tag"], "level") > tagLevelBefore) tagUp.Add(J.Obj("level", J.Int(u["tag"], "level"), "bonus", J.Arr()));
				answer["tag_levelup"] = tagUp;
				answer["UserTag"] = J.Copy(u["tag"]);
			}
			return answer;
		}

		internal JsonData OnlineFinish(JsonData u, JsonData data)
		{
			if (J.Has(data, "UserTag"))
			{
				int lb = J.Int(u["body"], "level"), tb = J.Int(u["tag"], "level");
				ApplyResult(u["tag"], data["UserTag"], true);
				ApplyResult(u["body"], J.Get(data, "User") ?? J.Obj(), false);
				return FinishAnswer(u, lb, tb);
			}
			int before = J.Int(u["body"], "level");
			ApplyResult(u["body"], data, false);
			return FinishAnswer(u, before, -1);
		}

		JsonData TagBattleFinish(Call c)
		{
			JsonData u = c.User;
			int lb = J.Int(u["body"], "level"), tb = J.Int(u["tag"], "level");
			ApplyResult(u["tag"], J.Get(c.Body, "UserTag") ?? J.Obj(), true);
			ApplyResult(u["body"], J.Get(c.Body, "User") ?? J.Obj(), false);		// the money, once (both parts carry it)
			return FinishAnswer(u, lb, tb);
		}

		static int Money(JsonData u, string kind)
		{
			return J.Int(u["body"], kind);
		}

		// Takes money; an error when there is not enough. Money is never added here.
		static void Spend(JsonData u, string kind, int amount)
		{
			if (amount < 0) throw new Fail("bad amount");
			int have = Money(u, kind);
			if (have < amount) throw new Fail("not enough " + kind);
			u["body"][kind] = have - amount;
		}

		JsonData BuyActionPoint(Call c)
		{
			JsonData b = c.User["body"];
			Spend(c.User, "special_money", 1);
			if (J.Int(c.Body, "category") == 2) b["event_action_point"] = J.Int(b, "max_event_action_point");
			else b["action_point"] = J.Int(b, "max_action_point");
			return J.Obj("User", J.Obj("action_point", J.Int(b, "action_point"), "max_action_point", J.Int(b, "max_action_point"),
				"event_action_point", J.Int(b, "event_action_point"), "max_event_action_point", J.Int(b, "max_event_action_point"),
				"special_money", J.Int(b, "special_money")));
		}

		JsonData BattleContinue(Call c)
		{
			Spend(c.User, "special_money", Math.Max(1, J.Int(c.Body, "special_money")));
			return J.Obj("special_money", Money(c.User, "special_money"));
		}

		// ---- tag team ----

		JsonData TagRegist(Call c)
		{
			c.User["body"]["is_regist_tag"] = true;
			if (J.Int(c.User["tag"], "id") == 0) c.User["tag"]["id"] = J.Int(c.User, "public_code") % 1000000 + 1;
			return J.Obj("UserTag", J.Copy(c.User["tag"]));
		}

		JsonData TagLoad(Call c)
		{
			JsonData u = Opponent(c);
			JsonData t = J.Copy(u["tag"]);
			t["Option"] = J.Obj("option_001", J.Str(t, "option_001"), "option_002", J.Str(t, "option_002"), "option_003", J.Str(t, "option_003"));
			if (J.Has(c.Body, "option_id")) t["option"] = OptionOf(u, "tag_" + J.Int(c.Body, "option_id"), J.Str(t, "option"));
			return t;
		}

		JsonData TagUpdate(Call c)
		{
			JsonData t = c.User["tag"];
			if (J.Has(c.Body, "option_id"))
			{
				c.User["options"]["tag_" + J.Int(c.Body, "option_id")] = J.Str(c.Body, "option");
				if (J.Has(c.Body, "package")) t["package"] = J.Int(c.Body, "package");
				return J.Obj("UserTag", J.Copy(t));
			}
			JsonData src = J.Has(c.Body, "UserTag") ? c.Body["UserTag"] : c.Body;
			if (src == null || !src.IsObject || src.Count == 0) throw new Fail("no tag data");
			Store.Merge(t, src, "id");
			if (J.Has(src, "Option")) Store.Merge(t, src["Option"]);
			return J.Obj("UserTag", J.Copy(t));
		}

		JsonData TagRest(Call c)
		{
			JsonData t = c.User["tag"];
			foreach (string k in new[] { "neck_hp", "arm_hp", "waist_hp", "leg_hp", "hurt_category" }) t[k] = 0;
			return J.Obj(
				"User", J.Obj("action_point", J.Int(c.User["body"], "action_point")),
				"UserTagWrestler", J.Obj("hurt_category", 0, "neck_hp", 0, "arm_hp", 0, "waist_hp", 0, "leg_hp", 0));
		}

		static readonly string[] s_Bonus = { "bonus_stamina_point", "bonus_guts_point", "bonus_technic_point", "bonus_two_platoons",
			"bonus_neck_lasting_point", "bonus_arm_lasting_point", "bonus_waist_lasting_point", "bonus_leg_lasting_point" };

		JsonData TagLevelUpBonus(Call c)
		{
			JsonData t = c.User["tag"];
			JsonData answer = J.Obj();
			foreach (string k in s_Bonus)
			{
				if (J.Has(c.Body, k)) t[k] = J.Int(c.Body, k);
				answer[k] = J.Int(t, k);
			}
			return answer;
		}

		// ---- wrestler edit ----

		static string OptionOf(JsonData u, string key, string def)
		{
			JsonData o = u["options"];
			return J.Has(o, key) ? J.Str(o, key) : def;
		}

		JsonData EditLoad(Call c)
		{
			JsonData u = Opponent(c);
			JsonData e = J.Copy(u["edit"]);
			if (J.Has(c.Body, "option_id")) e["option"] = OptionOf(u, J.Int(c.Body, "option_id").ToString(), "");
			return e;
		}

		JsonData EditUpdate(Call c)
		{
			if (J.Has(c.Body, "option_id"))
			{
				c.User["options"][J.Int(c.Body, "option_id").ToString()] = J.Str(c.Body, "option");
				return J.Obj();
			}
			JsonData parts = J.Get(c.Body, "PartsId");
			JsonData colors = J.Get(c.Body, "ColorNum");
			if (parts == null || !parts.IsArray || colors == null || !colors.IsArray
				|| parts.Count != Master.EDIT_PARTS_TYPES || colors.Count != Master.EDIT_PARTS_TYPES) throw new Fail("bad edit data");
			c.User["edit"] = J.Obj("PartsId", J.Copy(parts), "ColorNum", J.Copy(colors));
			return J.Copy(c.User["edit"]);
		}

		// ---- items ----

		static JsonData OwnedAll(JsonData u)
		{
			return J.Obj("UserTechnic", J.Copy(u["technics"]), "UserPerformance", J.Copy(u["performances"]),
				"UserVoice", J.Copy(u["voices"]), "UserEditItem", J.Copy(u["edit_items"]), "UserConsumeItem", J.Copy(u["consume_items"]));
		}

		// Adds what an item type and id name to the user; the entry the client reads back.
		JsonData Grant(JsonData u, string type, int id, int value)
		{
			JsonData b = u["body"];
			switch (type)
			{
				case "Technic":
					{
						JsonData t = Store.FindIn(u["technics"], "technic_id", id);
						if (t == null) { t = Store.NewTechnic(id); u["technics"].Add(t); }
						else t["plus_attack_number"] = J.Int(t, "plus_attack_number") + Math.Max(0, value - 1);
						return J.Obj("UserTechnic", J.Copy(t));
					}
				case "Performance":
					{
						JsonData p = Store.FindIn(u["performances"], "performance_id", id);
						if (p == null) { p = J.Obj("performance_id", id, "is_new", true); u["performances"].Add(p); }
						return J.Obj("UserPerformance", J.Copy(p));
					}
				case "Voice":
					{
						// Voices come in sets of three lines; a set is owned whole.
						int first = (id - 1) / 3 * 3 + 1;
						for (int vid = first; vid < first + 3; vid++)
							if (Store.FindIn(u["voices"], "voice_id", vid) == null) u["voices"].Add(J.Obj("voice_id", vid, "is_new", true));
						return J.Obj("UserVoice", J.Copy(Store.FindIn(u["voices"], "voice_id", id)));
					}
				case "EditItem":
					{
						JsonData e = Store.FindIn(u["edit_items"], "edit_item_id", id);
						if (e == null) { e = J.Obj("edit_item_id", id, "is_new", true, "value", 1); u["edit_items"].Add(e); }
						return J.Obj("UserEditItem", J.Copy(e));
					}
				case "ConsumeItem":
					{
						JsonData ci = Store.FindIn(u["consume_items"], "consume_item_id", id);
						if (ci == null) { ci = J.Obj("consume_item_id", id, "value", 0); u["consume_items"].Add(ci); }
						ci["value"] = J.Int(ci, "value") + Math.Max(1, value);
						return J.Obj("UserConsumeItem", J.Copy(ci));
					}
				case "NumberItem":
					{
						// 1 is special money, 2 game money. Special money comes only from billing.
						if (id == 1) throw new Fail("special money is only sold through billing");
						b["game_money"] = J.Int(b, "game_money") + Math.Max(0, value);
						return J.Obj("UserNumberItem", J.Obj("id", 2, "value", J.Int(b, "game_money")));
					}
			}
			throw new Fail("unknown item type " + type);
		}

		JsonData ItemApply(Call c)
		{
			JsonData u = c.User;
			int itemId = J.Int(c.Body, "item_id");
			JsonData master = Master.FindConsumeItem(itemId);
			JsonData owned = Store.FindIn(u["consume_items"], "consume_item_id", itemId);
			int number = Math.Max(1, J.Int(c.Body, "number", 1));
			if (master == null || owned == null || J.Int(owned, "value") < number) throw new Fail("no such item to use");
			owned["value"] = J.Int(owned, "value") - number;
			bool tag = J.Bool(c.Body, "is_tag");
			JsonData target = tag ? u["tag"] : u["body"];
			JsonData technics = J.Arr();
			foreach (JsonData e in master["effect"])
			{
				int v = J.Int(e, "value") * number;
				switch (J.Int(e, "category"))
				{
					case 1: u["body"]["action_point"] = Math.Min(J.Int(u["body"], "max_action_point"), J.Int(u["body"], "action_point") + v); break;
					case 2: target["stamina_point"] = J.Int(target, "stamina_point") + v; break;
					case 3: target["mental_point"] = J.Int(target, "mental_point") + v; break;
					case 4: foreach (string k in new[] { "neck_hp", "arm_hp", "waist_hp", "leg_hp", "hurt_category" }) target[k] = 0; break;
					case 5:
					case 6:
						{
							JsonData t = Store.FindIn(u["technics"], "technic_id", J.Int(c.Body, "technic_id"));
							if (t == null) break;
							if (J.Int(e, "category") == 5) t["value"] = J.Int(t, "value") + v;
							else t["enhance_level"] = Math.Min(10, J.Int(t, "enhance_level") + v);
							technics.Add(J.Copy(t));
							break;
						}
				}
			}
			if (tag) foreach (string k in s_Bonus) if (J.Has(c.Body, k)) u["tag"][k] = J.Int(c.Body, k);
			return J.Obj("User", PublicBody(u), "UserTag", J.Copy(u["tag"]), "UserConsumeItem", J.Copy(owned), "UserTechnic", technics);
		}

		JsonData UnsetNew(Call c)
		{
			string type = J.Str(c.Body, "item_type");
			int id = J.Int(c.Body, "item_id");
			string list = null, key = null;
			switch (type)
			{
				case "Technic": list = "technics"; key = "technic_id"; break;
				case "Performance": list = "performances"; key = "performance_id"; break;
				case "Voice": list = "voices"; key = "voice_id"; break;
				case "EditItem": list = "edit_items"; key = "edit_item_id"; break;
				default: throw new Fail("unknown item type " + type);
			}
			JsonData e = Store.FindIn(c.User[list], key, id);
			if (e != null) e["is_new"] = false;
			return J.Obj();
		}

		JsonData ShopBuy(Call c)
		{
			JsonData item = Master.FindShopItem(J.Int(c.Body, "shop_item_id"));
			if (item == null) throw new Fail("no such shop item");
			int number = Math.Max(1, J.Int(c.Body, "number", 1));
			int priceCategory = J.Int(item, "price_category");
			if (priceCategory == 0) throw new Fail("sold only through billing");
			string kind = priceCategory == 1 ? "special_money" : "game_money";
			Spend(c.User, kind, J.Int(item, "price") * number);
			JsonData answer = Grant(c.User, J.Str(item, "item_type"), J.Int(item, "item_id"), J.Int(item, "value") * number);
			answer["User"] = J.Obj(kind, Money(c.User, kind));
			return answer;
		}

		JsonData ShopSell(Call c)
		{
			JsonData list = J.Get(c.Body, "item_list");
			if (list == null || !list.IsArray || list.Count == 0) throw new Fail("nothing to sell");
			JsonData u = c.User;
			foreach (JsonData e in list)
			{
				string type = J.Str(e, "item_type");
				int id = J.Int(e, "item_id");
				int number = Math.Max(1, J.Int(e, "number", 1));
				int price;
				if (type == "ConsumeItem")
				{
					JsonData owned = Store.FindIn(u["consume_items"], "consume_item_id", id);
					JsonData m = Master.FindConsumeItem(id);
					if (owned == null || m == null || J.Int(owned, "value") < number) throw new Fail("no such item to sell");
					owned["value"] = J.Int(owned, "value") - number;
					price = J.Int(m, "sale_price");
				}
				else throw new Fail("cannot sell " + type);
				u["body"]["game_money"] = J.Int(u["body"], "game_money") + price * number;
			}
			return J.Obj("game_money", Money(u, "game_money"));
		}

		static IEnumerable<JsonData> RemoveFrom(JsonData list, JsonData item)
		{
			foreach (JsonData e in list) if (!ReferenceEquals(e, item)) yield return e;
		}

		// Billing answers unpaid: the special money stays as it was, unless a test has set the user
		// paid (Server.SetPaid), when the amount asked for is granted.
		JsonData Billing(Call c)
		{
			JsonData u = c.User;
			if (J.Bool(u, "paid"))
			{
				int add = Math.Max(0, J.Int(c.Body, "special_money"));
				u["body"]["special_money"] = Money(u, "special_money") + add;
			}
			return J.Obj("special_money", Money(u, "special_money"), "is_paid", J.Bool(u, "paid"));
		}

		// An achievement (category 4, WIN) is reached when the user's wins come to its value.
		static bool Achieved(JsonData u, JsonData master)
		{
			return J.Int(u["body"], "win") + J.Int(u["body"], "vs_win") >= J.Int(master, "value");
		}

		// The achievements the user has reached, each with whether its bonus was received.
		static JsonData UserAchievements(JsonData u)
		{
			JsonData list = J.Arr();
			foreach (JsonData a in Master.Achievements())
			{
				if (!Achieved(u, a)) continue;
				int id = (int)a["id"];
				JsonData mine = Store.FindIn(u["achievements"], "achievement_id", id);
				list.Add(J.Obj("achievement_id", id, "is_received", mine != null && J.Bool(mine, "is_received")));
			}
			return list;
		}

		JsonData AchievementGet(Call c)
		{
			int id = J.Int(c.Body, "id");
			JsonData master = null;
			foreach (JsonData a in Master.Achievements()) if ((int)a["id"] == id) master = a;
			if (master == null) throw new Fail("no such achievement");
			if (!Achieved(c.User, master)) throw new Fail("achievement not reached");
			JsonData mine = Store.FindIn(c.User["achievements"], "achievement_id", id);
			if (mine != null && J.Bool(mine, "is_received")) throw new Fail("already received");
			if (mine == null) { mine = J.Obj("achievement_id", id, "is_received", false); c.User["achievements"].Add(mine); }
			mine["is_received"] = true;
			JsonData answer = J.Obj("UserNumberItem", J.Arr(), "UserConsumeItem", J.Arr(), "UserTechnic", J.Arr(), "UserEditItem", J.Arr());
			foreach (JsonData bonus in master["bonus"])
			{
				foreach (string type in new[] { "NumberItem", "ConsumeItem", "Technic", "EditItem" })
				{
					if (!J.Has(bonus, type)) continue;
					JsonData g = Grant(c.User, type, J.Int(bonus, type), J.Int(bonus, "value"));
					answer["User" + type].Add(g["User" + type]);
				}
			}
			return answer;
		}

		// The ranking categories the client knows (challenge 30001-30005, solo 20007-20008, tag
		// 40001-40002). Each holds only this user, as no other ranking is kept.
		static readonly int[] s_RankingCategories = { 30001, 30002, 30003, 30004, 30005, 20007, 20008, 40001, 40002 };

		JsonData RankingLoad(Call c)
		{
			JsonData b = c.User["body"];
			JsonData list = J.Arr();
			string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			foreach (int category in s_RankingCategories)
			{
				JsonData me = J.Obj("nickname", J.Str(b, "nickname"), "rank", 1, "value", J.Int(b, "wrestler_point"),
					"win", J.Int(b, "win"), "lose", J.Int(b, "lose"), "wrestler_point", J.Int(b, "wrestler_point"));
				JsonData ranking = J.Arr();
				ranking.Add(J.Copy(me));
				list.Add(J.Obj("category", category, "comming_soon", false, "is_open", true, "is_aggregate", false,
					"date", now, "ranking", ranking, "user_rank", me));
			}
			return J.Obj("Ranking", list);
		}

		JsonData GachaLot(Call c)
		{
			JsonData gacha = null;
			foreach (JsonData g in Master.Gachas()) if ((int)g["id"] == J.Int(c.Body, "gacha_id")) gacha = g;
			if (gacha == null) throw new Fail("no such gacha");
			Spend(c.User, J.Int(gacha, "price_category") == 1 ? "special_money" : "game_money", J.Int(gacha, "price"));
			int id = 1 + m_Random.Next(Master.TECHNIC_COUNT - 3);
			JsonData t = Grant(c.User, "Technic", id, 1)["UserTechnic"];
			JsonData result = J.Arr();
			result.Add(J.Obj("item_type", "Technic", "item_id", id, "value", 1, "plus_attack_number", J.Int(t, "plus_attack_number"),
				"item_attack_number", J.Int(t, "item_attack_number"), "enhance_level", J.Int(t, "enhance_level")));
			return J.Obj("lot_result", result, "is_gacha_bonus", false, "server_time", (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() % int.MaxValue),
				"User", PublicBody(c.User));
		}

		JsonData TechnicAdd(Call c)
		{
			int id = J.Int(c.Body, "technic_id");
			if (id < 1 || id > Master.TECHNIC_COUNT) throw new Fail("no such technic");
			return Grant(c.User, "Technic", id, 1);
		}

		JsonData TechnicTraining(Call c)
		{
			int id = J.Int(c.Body, "technic_id");
			JsonData t = Store.FindIn(c.User["technics"], "technic_id", id);
			if (t == null) throw new Fail("no such technic");
			JsonData before = J.Obj("enhance_level", J.Int(t, "enhance_level"), "enhance_exp", J.Int(t, "enhance_exp"));
			int times = Math.Max(1, J.Int(c.Body, "times", 1));
			int type = J.Int(c.Body, "type");
			if (type == 1) { t["enhance_level"] = 0; t["enhance_exp"] = 0; }
			else if (type == 0)
			{
				Spend(c.User, "game_money", 100 * times);
				int exp = J.Int(t, "enhance_exp") + 10 * times;
				t["enhance_level"] = Math.Min(10, J.Int(t, "enhance_level") + exp / 100);
				t["enhance_exp"] = exp % 100;
			}
			JsonData after = J.Obj("enhance_level", J.Int(t, "enhance_level"), "enhance_exp", J.Int(t, "enhance_exp"));
			JsonData enhance = J.Arr();
			enhance.Add(J.Obj("technic_id", id, "before", before, "after", after));
			return J.Obj("enhance", enhance, "User", J.Obj("game_money", Money(c.User, "game_money")));
		}

		JsonData ConsumeItemAdd(Call c)
		{
			int id = J.Int(c.Body, "item_id");
			if (Master.FindConsumeItem(id) == null) throw new Fail("no such item");
			return Grant(c.User, "ConsumeItem", id, Math.Max(1, J.Int(c.Body, "number", 1)));
		}
	}
}
