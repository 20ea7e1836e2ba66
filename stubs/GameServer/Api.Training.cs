// Training and skill edit: the trainers, their trainings and the skill training answer as the
// Training scene reads them (MenuServerDataMan.AnalyzeTrainer / AnalyzeTrainerTraining / TRANSMIT_SKILL_TRAINING).
using System;
using System.Globalization;
using LitJson;

namespace GameServer
{
	public partial class Api
	{
		// The trainers the training hall offers: id, picture and lines.
		static readonly string[] s_TrainerNames = { "コーチ", "師範" };

		// Discipline points that one counted battle of the special training is worth (a level is 100).
		const int SPECIAL_TRAINING_POINTS_PER_BATTLE = 10;

		// Coins (special money) the special training costs; the client shows 3 when main_menu sends no training_money.
		const int SPECIAL_TRAINING_COST = 3;

		partial void RegisterTraining()
		{
			m_User["technic_trainers/load"] = c => J.Obj("TechnicTrainer", Trainers());
			m_User["technic_trainer_trainings/load"] = c => J.Obj("TechnicTrainerTraining", TrainerTrainings());
			m_User["user_technics/training"] = SkillTraining;
			Handler sell = m_User["shop_items/sell"];
			m_User["shop_items/sell"] = c => SellTechnic(c) ?? sell(c);
			foreach (string path in new[] { "user_tags/regist", "user_tags/load", "user_tags/main_menu" })
			{
				Handler h = m_User[path];
				m_User[path] = c => { TagTwoPlatoons(c.User); return h(c); };
			}
			Handler items = m_User["consume_items/load"], owned = m_User["user_consume_items/load"], apply = m_User["user_items/apply"];
			m_User["consume_items/load"] = c => { JsonData a = items(c); AddSkillItems(a["ConsumeItem"]); return a; };
			m_User["user_consume_items/load"] = c => { GiveSkillItems(c.User); return owned(c); };
			m_User["user_items/apply"] = c => ApplySkillItem(c) ?? apply(c);
		}

		// The skill items the Item scene opens the skill windows for: id, ConsumeItemData.eItemEffect
		// category (COUNT_UP_USE_SKILL_ALL, DISCIPLINE_USE_SKILL_ALL), value, name; the user starts with some.
		static readonly int[][] s_SkillItems = { new[] { 21, 18, 1 }, new[] { 22, 50, 1 } };
		static readonly string[] s_SkillItemNames = { "技回数の書", "修行の書" };
		const int SKILL_ITEMS_GIVEN = 5, SKILL_COUNT_MAX = 99, DISCIPLINE_MAX = 10;

		static void AddSkillItems(JsonData list)
		{
			for (int i = 0; i < s_SkillItems.Length; i++)
			{
				if (Store.FindIn(list, "id", s_SkillItems[i][0]) != null) continue;
				JsonData effect = J.Arr();
				effect.Add(J.Obj("category", s_SkillItems[i][1], "value", s_SkillItems[i][2]));
				list.Add(J.Obj("id", s_SkillItems[i][0], "name", s_SkillItemNames[i], "description", s_SkillItemNames[i] + "の説明",
					"is_sale", false, "is_only_one", false, "use_partner", 0, "once_num", 1, "sale_price", 50, "sort_by", s_SkillItems[i][0],
					"effect", effect));
			}
		}

		static void GiveSkillItems(JsonData u)
		{
			if (J.Bool(u, "skill_items_given")) return;
			u["skill_items_given"] = true;
			foreach (int[] item in s_SkillItems) u["consume_items"].Add(J.Obj("consume_item_id", item[0], "value", SKILL_ITEMS_GIVEN));
		}

		// user_items/apply of a skill item on technic_id: the count-up item adds its value a book to the
		// technic's item count ("value"), the discipline item to its discipline (enhance_level). Others: null.
		JsonData ApplySkillItem(Call c)
		{
			int itemId = J.Int(c.Body, "item_id");
			int[] item = null;
			foreach (int[] i in s_SkillItems) if (i[0] == itemId) item = i;
			if (item == null) return null;
			JsonData u = c.User;
			JsonData owned = Store.FindIn(u["consume_items"], "consume_item_id", itemId);
			int number = Math.Max(1, J.Int(c.Body, "number", 1));
			if (owned == null || J.Int(owned, "value") < number) throw new Fail("no such item to use");
			JsonData t = Store.FindIn(u["technics"], "technic_id", J.Int(c.Body, "technic_id"));
			if (t == null) throw new Fail("no such technic");
			bool countUp = item == s_SkillItems[0];
			string key = countUp ? "value" : "enhance_level";
			int after = J.Int(t, key) + item[2] * number;
			if (after > (countUp ? SKILL_COUNT_MAX : DISCIPLINE_MAX)) throw new Fail("over the skill's limit");
			owned["value"] = J.Int(owned, "value") - number;
			t[key] = after;
			if (!countUp) t["enhance_exp"] = J.Int(t, "enhance_exp");
			JsonData technics = J.Arr();
			technics.Add(J.Copy(t));
			return J.Obj("User", PublicBody(u), "UserConsumeItem", J.Copy(owned), "UserTechnic", technics);
		}

		// The tag body's sort_by is its two-platoon skill (UserData.TagTwoPlatoonsSkill), which the tag skill
		// edit shows in its support slot: a team with none yet starts with the first two-platoon technic, owned.
		static void TagTwoPlatoons(JsonData u)
		{
			if (J.Int(u["tag"], "sort_by") != 0) return;
			int id = Master.TECHNIC_COUNT - 2;				// Master.Technics: is_two_platoons from here up
			if (Store.FindIn(u["technics"], "technic_id", id) == null) u["technics"].Add(Store.NewTechnic(id));
			u["tag"]["sort_by"] = id;
		}

		// Selling a technic sells its extra copies (plus_attack_number): the technic itself stays owned,
		// as the skill tab offers the sale only for a technic with copies above its own. Other items: null.
		JsonData SellTechnic(Call c)
		{
			JsonData list = J.Get(c.Body, "item_list");
			if (list == null || !list.IsArray || list.Count == 0) return null;
			foreach (JsonData e in list) if (J.Str(e, "item_type") != "Technic") return null;
			JsonData u = c.User;
			foreach (JsonData e in list)
			{
				JsonData owned = Store.FindIn(u["technics"], "technic_id", J.Int(e, "item_id"));
				int number = Math.Max(1, J.Int(e, "number", 1));
				if (owned == null || J.Int(owned, "plus_attack_number") < number) throw new Fail("no copy of the technic to sell");
				owned["plus_attack_number"] = J.Int(owned, "plus_attack_number") - number;
				int price = J.Int(Store.FindIn(Master.Technics(), "id", J.Int(e, "item_id")), "sale_price");
				u["body"]["game_money"] = Money(u, "game_money") + price * number;
			}
			return J.Obj("game_money", Money(u, "game_money"));
		}

		static JsonData Trainers()
		{
			JsonData list = J.Arr();
			for (int i = 0; i < s_TrainerNames.Length; i++)
			{
				string n = s_TrainerNames[i];
				list.Add(J.Obj("id", i + 1, "name", n, "pic_no", i + 1,
					"trainer_select_text", n + "が教えよう。", "trainer_menu_text", "どの技を鍛える？",
					"normal_training_select_text", "<skill>を鍛えるぞ。", "special_training_select_text", "<skill>を特訓だ。",
					"normal_training_failture_text", "もう一度だ。", "special_training_success_text", "よくやった。",
					"technic_level_up_text", "<skill>が上達した！",
					"normal_training_continue_select_text", "続けるか？", "special_training_continue_select_text", "もう一度特訓するか？",
					"strike_enhance_ratio", 100 + 20 * i, "submission_enhance_ratio", 100, "throw_enhance_ratio", 100 - 20 * i,
					"start_at", "2000-01-01 00:00:00", "end_at", "2099-12-31 23:59:59"));
			}
			return list;
		}

		// Each trainer's trainings (squat 1, push-up 2, break fall 3, rope walk 4, body slam 5) in the order
		// of the discipline ranges they cover, two levels each: the coach starts with squats, the master
		// with the timing trainings (rope walk, body slam).
		static readonly int[][] s_TrainerTrainings = { new[] { 1, 2, 3, 4, 5 }, new[] { 4, 5, 1, 2, 3 } };

		static JsonData TrainerTrainings()
		{
			JsonData list = J.Arr();
			for (int t = 0; t < s_TrainerTrainings.Length; t++)
				foreach (int kind in s_TrainerTrainings[t])
					list.Add(J.Obj("technic_trainer_id", t + 1, "technic_training_id", kind, "technic_training_range", 2));
			return list;
		}

		// type 0 (own training): "times" discipline points (percent of a level, with a fraction) are added;
		// type 1 (special training): "times" battles' worth of points, paid with coins. A level is 100 points,
		// up to the technic's max_enhance_level.
		JsonData SkillTraining(Call c)
		{
			int id = J.Int(c.Body, "technic_id");
			JsonData t = Store.FindIn(c.User["technics"], "technic_id", id);
			if (t == null) throw new Fail("no such technic");
			int type = J.Int(c.Body, "type");
			if (type != 0 && type != 1) throw new Fail("bad training type");
			double times;
			JsonData tv = J.Get(c.Body, "times");
			if (tv == null || !double.TryParse(tv.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out times) || times < 0) throw new Fail("bad times");
			if (type == 1) { Spend(c.User, "special_money", SPECIAL_TRAINING_COST); times *= SPECIAL_TRAINING_POINTS_PER_BATTLE; }

			int max = J.Int(Store.FindIn(Master.Technics(), "id", id), "max_enhance_level", 10);
			int level = J.Int(t, "enhance_level");
			double exp = Exp(t);
			JsonData before = J.Obj("enhance_level", level, "enhance_exp", exp);
			exp = Math.Round(exp + times, 1);
			while (exp >= 100 && level < max) { level++; exp = Math.Round(exp - 100, 1); }
			if (level >= max) exp = 0;
			t["enhance_level"] = level;
			t["enhance_exp"] = (int)exp;		// user_technics/load is read as a whole number
			t["enhance_exp_precise"] = exp;
			JsonData after = J.Obj("enhance_level", level, "enhance_exp", exp);
			JsonData enhance = J.Arr();
			enhance.Add(J.Obj("technic_id", id, "before", before, "after", after));
			return J.Obj("enhance", enhance, "User", J.Obj("special_money", Money(c.User, "special_money")));
		}

		static double Exp(JsonData t)
		{
			JsonData v = J.Get(t, "enhance_exp_precise");
			if (v == null || J.ToInt(v) != J.Int(t, "enhance_exp")) v = J.Get(t, "enhance_exp");
			if (v == null) return 0;
			if (v.IsDouble) return (double)v;
			return J.ToInt(v);
		}
	}
}
