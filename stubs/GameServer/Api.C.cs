// Stands in for the game server's answers for part C (the battle): the techniques' master rows as the
// battle reads them. The battle looks up each technique's reverse, cut and misfire technique, so each
// names one that exists; and the three-way icon battle knows three attributes (strike, choke, flip),
// the fourth (jump) being the two-platoons techniques' own (SkillInfo sets it for them).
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
				}
				return a;
			};
		}
	}
}
