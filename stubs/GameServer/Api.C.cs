// Stands in for the game server's answers for part C (the battle): the techniques' master rows as the
// battle reads them. The battle looks up each technique's reverse, cut and misfire technique, so each
// names one that exists; and the three-way icon battle knows three attributes (strike, choke, flip),
// the fourth (jump) being the two-platoons techniques' own (SkillInfo sets it for them). Techniques
// do 20 to 98 damage, so that a trained wrestler's match lasts several exchanges. The tag
// match's common cut technique is among them.
using LitJson;

namespace GameServer
{
	public partial class Api
	{
		partial void RegisterC()
		{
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
	}
}
