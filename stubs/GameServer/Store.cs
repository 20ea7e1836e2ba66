// Stands in for the game's server: what it keeps (users and what they own), in memory and in a JSON
// file under the data folder, so that a second start finds the same users.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using LitJson;

namespace GameServer
{
	public class Store
	{
		public const string FILE_NAME = "game_server_state.json";

		readonly string m_Path;
		JsonData m_State;

		public Store(string dataDir)
		{
			if (!string.IsNullOrEmpty(dataDir))
			{
				Directory.CreateDirectory(dataDir);
				m_Path = Path.Combine(dataDir, FILE_NAME);
			}
			m_State = null;
			if (m_Path != null && File.Exists(m_Path))
			{
				try { m_State = JsonMapper.ToObject(File.ReadAllText(m_Path)); }
				catch (Exception) { m_State = null; }
			}
			if (m_State == null || !m_State.IsObject) m_State = J.Obj();
			if (!J.Has(m_State, "users")) m_State["users"] = J.Obj();
			if (!J.Has(m_State, "next_user")) m_State["next_user"] = 1;
			// Its seed state: the test account the developer scene (AnimCheck) logs in with, as a development server holds it.
			if (Find("testuser_1") == null) CreateUser("", "", "testuser_1", "hoge");
		}

		public JsonData Users { get { return m_State["users"]; } }

		public void Save()
		{
			if (m_Path == null) return;
			string tmp = m_Path + ".tmp";
			File.WriteAllText(tmp, J.Text(m_State));
			File.Copy(tmp, m_Path, true);
			File.Delete(tmp);
		}

		public JsonData Find(string username)
		{
			if (string.IsNullOrEmpty(username) || !Users.ContainsKey(username)) return null;
			return Users[username];
		}

		public JsonData FindBySession(string sid)
		{
			if (string.IsNullOrEmpty(sid)) return null;
			foreach (string name in Users.Keys)
			{
				JsonData u = Users[name];
				if (J.Str(u, "sid") == sid) return u;
			}
			return null;
		}

		public JsonData FindByPublicCode(string code)
		{
			if (string.IsNullOrEmpty(code)) return null;
			foreach (string name in Users.Keys)
			{
				JsonData u = Users[name];
				if (J.Str(u, "public_code") == code) return u;
			}
			return null;
		}

		public static string Token(int bytes)
		{
			byte[] b = new byte[bytes];
			RandomNumberGenerator.Fill(b);
			return J.Hex(b);
		}

		// users/regist: a new user with its own id, password and public code (a seed account: its given id
		// and password), and what a new player owns. The id is 12 characters, as many as WrestlerMaking
		// lets a player type for a transfer (MAX_USER_ID_NUM).
		public JsonData CreateUser(string osName, string osVersion, string name = null, string password = null)
		{
			int n = (int)m_State["next_user"];
			m_State["next_user"] = n + 1;
			string username = name ?? "u" + n.ToString("0000000") + Token(2);
			JsonData u = J.Obj();
			u["username"] = username;
			u["password"] = password ?? Token(12);
			u["public_code"] = (100000000 + n).ToString();
			u["sid"] = "";
			u["os_name"] = osName ?? "";
			u["os_version"] = osVersion ?? "";
			u["paid"] = false;
			u["body"] = DefaultBody(username, J.Str(u, "public_code"));
			u["tag"] = DefaultTag();
			u["edit"] = J.Obj("PartsId", DefaultParts(), "ColorNum", new int[Master.EDIT_PARTS_TYPES]);
			u["tag_edit"] = J.Obj("PartsId", DefaultParts(), "ColorNum", new int[Master.EDIT_PARTS_TYPES]);
			u["options"] = J.Obj();
			// Owned from the start: the first two skills of every fight style (WrestlerMaking.InitSkill sets them
			// in the deck and adds only the third).
			u["technics"] = J.Arr();
			for (int id = 1; id <= 12; id++) u["technics"].Add(NewTechnic(id));
			u["performances"] = J.Arr();
			u["performances"].Add(J.Obj("performance_id", 1, "is_new", false));
			u["voices"] = J.Arr();
			for (int id = 1; id <= 3; id++) u["voices"].Add(J.Obj("voice_id", id, "is_new", false));
			// Owned from the start: each type's first part, and the parts the client names by id (the first bodies
			// WrestlerMaking gives, one for each body), so that a first-body part is worn again with no purchase.
			u["edit_items"] = J.Arr();
			for (int type = 0; type < Master.EDIT_PARTS_TYPES; type++)
			{
				u["edit_items"].Add(J.Obj("edit_item_id", type * 100 + 1, "is_new", false, "value", 1));
				if (type < Api.s_ClientParts.Length)
					foreach (int id in Api.s_ClientParts[type]) u["edit_items"].Add(J.Obj("edit_item_id", id, "is_new", false, "value", 1));
			}
			u["consume_items"] = J.Arr();
			u["consume_items"].Add(J.Obj("consume_item_id", 1, "value", 3));
			u["achievements"] = J.Arr();
			u["mails"] = J.Arr();
			Users[username] = u;
			return u;
		}

		static int[] DefaultParts()
		{
			int[] p = new int[Master.EDIT_PARTS_TYPES];
			for (int type = 0; type < p.Length; type++) p[type] = type * 100 + 1;
			return p;
		}

		public static JsonData NewTechnic(int id)
		{
			return J.Obj("technic_id", id, "is_new", true, "plus_attack_number", 0, "value", 0, "item_attack_number", 0,
				"enhance_level", 0, "enhance_exp", 0);
		}

		// The fields of the client's UserData net body, as a new player starts.
		static JsonData DefaultBody(string username, string publicCode)
		{
			string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			JsonData b = J.Obj(
				"username", username, "public_code", publicCode, "nickname", "NULL",
				"special_money", 0, "game_money", 1000, "level", 1, "stage_number", 1, "stage_boss_count", 0,
				"stamina_point", 100, "mental_point", 10,
				"neck_hp", 0, "arm_hp", 0, "leg_hp", 0, "waist_hp", 0,
				"neck_lasting_point", 0, "arm_lasting_point", 0, "leg_lasting_point", 0, "waist_lasting_point", 0,
				"hurt_category", 0, "action_point", 5, "max_action_point", 5,
				"event_action_point", 5, "max_event_action_point", 5,
				"cure_start_at", now, "event_cure_start_at", now,
				"event_burst_point", 0, "max_event_burst_point", 0, "event_burst_start_at", now, "event_burst_type", 0,
				"popular_point", 0, "monthly_wrestler_point", 0, "term_wrestler_point", 0, "wrestler_point", 0,
				"lose", 0, "win", 0, "technic_win", 0, "perfect_win", 0, "comback_win", 0, "vs_lose", 0, "vs_win", 0,
				"skill1", 0, "skill_count1", 3, "skill_enhance_level1", 0,
				"skill2", 0, "skill_count2", 3, "skill_enhance_level2", 0,
				"skill3", 0, "skill_count3", 3, "skill_enhance_level3", 0,
				"performance", 1, "voice_number", 1, "style", 0, "shape_name", "NULL", "muscle_category", 0,
				"access_count", 1, "continue_access_count", 1, "is_daily_gacha", false, "daily_battle_max", 3,
				"daily_battle_count_list", new int[10], "wallpaper_number", 0, "is_dressup", false,
				"is_regist_tag", false, "is_self", true, "is_vs_warning", false, "is_vs_penalty", false,
				"wrestler_file_id", 0, "Champion", new int[0],
				"option_001", "", "option_002", "", "option_003", "");
			b["Ranking"] = J.Arr();
			return b;
		}

		// The fields of the client's UserData tag net body, as a tag team starts.
		public static JsonData DefaultTag()
		{
			return J.Obj(
				"id", 0, "nickname", "NULL", "level", 1, "stage_number", 1, "stage_boss_count", 0,
				"stamina_point", 100, "mental_point", 10, "neck_hp", 0, "arm_hp", 0, "leg_hp", 0, "waist_hp", 0,
				"hurt_category", 0, "popular_point", 0, "wrestler_point", 0, "lose", 0, "win", 0,
				"technic_win", 0, "comback_win", 0, "vs_lose", 0, "vs_win", 0,
				"skill1", 1, "skill_count1", 3, "skill_enhance_level1", 0,
				"skill2", 2, "skill_count2", 3, "skill_enhance_level2", 0,
				"skill3", 3, "skill_count3", 3, "skill_enhance_level3", 0,
				"performance", 1, "voice_number", 1, "style", 0, "shape_name", "NULL", "muscle_category", 0,
				"bonus_stamina_point", 0, "bonus_guts_point", 0, "bonus_technic_point", 0, "bonus_two_platoons", 0,
				"bonus_neck_lasting_point", 0, "bonus_arm_lasting_point", 0, "bonus_leg_lasting_point", 0,
				"bonus_waist_lasting_point", 0, "skill_set_id", 0, "sort_by", 0, "sort_by_count", 0,
				"sort_by_enhance_level", 0, "package", 0, "wrestler_file_id", 0, "is_dressup", false,
				"daily_battle_count_list", new int[10],
				"option", "", "option_02", "", "option_001", "", "option_002", "", "option_003", "");
		}

		// Copies the fields of src into dst, keeping each field's JSON type where dst has one
		// (the client's mapper needs ints as ints and strings as strings). Keys in skip stay.
		public static void Merge(JsonData dst, JsonData src, params string[] skip)
		{
			if (dst == null || src == null || !src.IsObject) return;
			HashSet<string> s = new HashSet<string>(skip);
			foreach (string k in src.Keys)
			{
				if (s.Contains(k)) continue;
				JsonData v = src[k];
				if (v == null) continue;
				JsonData old = J.Get(dst, k);
				if (old != null)
				{
					if (old.IsInt && !v.IsInt) { dst[k] = J.ToInt(v, (int)old); continue; }
					if (old.IsString && !v.IsString) { dst[k] = (v.IsObject || v.IsArray) ? J.Text(v) : v.ToString(); continue; }
					if (old.IsBoolean && !v.IsBoolean) { dst[k] = J.Bool(src, k); continue; }
					if (old.IsArray && !v.IsArray) continue;
				}
				dst[k] = J.Copy(v);
			}
		}

		// The list entry whose key field equals id, or null.
		public static JsonData FindIn(JsonData list, string key, int id)
		{
			if (list == null || !list.IsArray) return null;
			foreach (JsonData e in list) if (J.Int(e, key, -1) == id) return e;
			return null;
		}
	}
}
