// Stands in for the game's server: the paths of the account transfer code the option screen shows and of the tag achievements.
using System;
using System.Security.Cryptography;
using System.Text;
using LitJson;

namespace GameServer
{
	public partial class Api
	{
		// The option screen shows, as the transfer code, the first 12 characters of the keyed SHA-256
		// of the public code (WindowOption: MAX_CHANGE_ID_NUM, SHA256_KEY); the same key as the client's.
		const string CHANGE_CODE_KEY = "SHA256_KEY_PLACEHOLDER";
		const int CHANGE_CODE_LENGTH = 12;

		partial void RegisterItemStatusShop()
		{
			// The tag achievements the tag status screen lists (win 5 to 25 tag matches, as many as the single ones; category 4 is WIN).
			Handler achievements = m_User["achievements/load"];
			m_User["achievements/load"] = c =>
			{
				JsonData answer = achievements(c);
				for (int n = 1; n <= 5; n++)
				{
					JsonData bonus = J.Arr();
					bonus.Add(J.Obj("value", 100 * n, "NumberItem", 2));
					answer["Achievement"].Add(J.Obj("id", 100 + n, "is_tag", 1, "title", "タッグ" + n * 5 + "勝", "sort_by", 100 + n,
						"category", 4, "value", n * 5, "value2", 0, "bonus", bonus));
				}
				return answer;
			};
		}

		static string ChangeCode(string publicCode)
		{
			using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(CHANGE_CODE_KEY)))
			{
				StringBuilder sb = new StringBuilder();
				foreach (byte b in hmac.ComputeHash(Encoding.UTF8.GetBytes(publicCode))) sb.Append(b.ToString("x2"));
				return sb.ToString().Substring(0, CHANGE_CODE_LENGTH);
			}
		}
	}
}
