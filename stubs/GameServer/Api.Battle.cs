// Stands in for the game server's answers for the battle: the techniques' master rows as the
// battle reads them. The battle looks up each technique's reverse, cut and misfire technique, so each
// names one that exists; and the three-way icon battle knows three attributes (strike, choke, flip),
// the fourth (jump) being the two-platoons techniques' own (SkillInfo sets it for them). Techniques
// do 20 to 98 damage, so that a trained wrestler's match lasts several exchanges. The tag
// match's common cut technique is among them. A match's start (users/battle_start) spends one of the
// user's stored action points (event action points when the post says so), recovered first as the
// main menu recovers them (at full points, recovery then counts from now).
using LitJson;

namespace GameServer
{
	public partial class Api
	{
		partial void RegisterBattle()
		{
			m_User["users/battle_start"] = BattleStart;
			Handler technics = m_User["technics/load"];
			m_User["technics/load"] = c =>
			{
				JsonData a = technics(c);
				string[] attr = { "打撃", "関節", "投げ" };
				int single = Master.TECHNIC_COUNT - 3;
				foreach (JsonData t in a["Technic"])
				{
					int k = (int)t["id"] - 1;
					if (k < single) t["attack_attribute"] = attr[k % 3];
					t["reverse_skill"] = 1 + (k + 1) % single;		// the next single technique
					t["cut_skill"] = 1 + (k + 2) % single;
					t["friendly_fire_skill"] = 1 + (k + 3) % single;
					t["damage"] = 20 + 2 * k;
				}
				// The tag match's common cut (BattleConst.COMMON_CUT_SKILL_ID), a technique of no shop.
				JsonData cut = J.Copy(a["Technic"][0]);
				cut["id"] = 417;
				cut["skill_name"] = cut["short_name"] = "カット";
				cut["is_sale"] = false;
				a["Technic"].Add(cut);
				return a;
			};
		}

		JsonData BattleStart(Call c)
		{
			JsonData b = c.User["body"];
			bool eventPoint = J.Int(c.Body, "use_event_action_point") > 0;
			string key = eventPoint ? "event_action_point" : "action_point";
			string max = eventPoint ? "max_event_action_point" : "max_action_point";
			string cure = eventPoint ? "event_cure_start_at" : "cure_start_at";
			Recover(b, key, max, cure);
			if (J.Int(b, key) <= 0) throw new Fail("no action points left");
			b[key] = J.Int(b, key) - 1;
			return J.Obj("User", PublicBody(c.User));
		}
	}
}
