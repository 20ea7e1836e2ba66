// Stands in for the game's server: its resource folder (BASE + "resources/"): the setting texts the boot
// reads, the version list and the resource pack, plain images, sounds and pages.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using LitJson;

namespace GameServer
{
	public class Resources
	{
		// The pack the client downloads and unpacks (Data/<os>/pack_file.txt lists it).
		public const string PACK_NAME = "Pack.bin";

		// A 1x1 transparent PNG, for every image the client asks for and no file holds.
		static readonly byte[] s_Png = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

		readonly string m_PackDir;
		readonly Func<string> m_BaseUrl;

		// packDir: the folder whose files make the resource pack (optional; without it the pack holds
		// only a version file).
		public Resources(string packDir, Func<string> baseUrl)
		{
			m_PackDir = packDir;
			m_BaseUrl = baseUrl;
		}

		// path: what follows "resources/", without the query. Null when there is no such file.
		public byte[] Get(string path, out string contentType)
		{
			contentType = "text/plain; charset=utf-8";
			path = path.TrimStart('/');
			if (path.Contains("..")) return null;

			string text = SettingText(path) ?? ComWrestler(path);
			if (text != null) return Encoding.UTF8.GetBytes(text);

			// Data/<os>/...: the pack, its list and the file versions.
			if (path.StartsWith("Data/"))
			{
				string name = path.Substring(path.IndexOf('/', 5) + 1);
				if (name == "pack_file.txt") return Encoding.UTF8.GetBytes("[\"" + PACK_NAME + "\"]");
				if (name == PACK_NAME) { contentType = "application/octet-stream"; return Pack(); }
				if (name == "file_version.txt") return Encoding.UTF8.GetBytes(FileVersions().ToJson());
				Dictionary<string, byte[]> files = PackFiles();
				if (files.ContainsKey(name)) { contentType = "application/octet-stream"; return files[name]; }
				return null;
			}

			string ext = Path.GetExtension(path).ToLowerInvariant();
			if (ext == ".png") { contentType = "image/png"; return s_Png; }
			if (ext == ".wav") { contentType = "audio/wav"; return Wav(); }
			if (ext == ".html" || ext == ".htm")
			{
				contentType = "text/html; charset=utf-8";
				return Encoding.UTF8.GetBytes("<html><body><p>" + path + "</p></body></html>");
			}
			return null;
		}

		// The Text/ files the client reads, in the plainest form that carries what it reads.
		string SettingText(string path)
		{
			string baseUrl = m_BaseUrl();
			switch (path)
			{
				case "Text/android_service_end.txt":
					return J.Obj("end_date", "2099-12-31T23:59:59", "end_message", "サービスは終了しました").ToJson();
				case "Text/android_server_maintenance.txt":
					return J.Obj("maintenance_start", "2000-01-01T00:00:00", "maintenance_end", "2000-01-01T01:00:00").ToJson();
				case "Text/url_list.txt":
					return J.Obj("URL_LIST", J.Obj(
						"OFFICIAL_SITE", baseUrl,
						"INQUIRY", baseUrl + "resources/html/inquiry.html",
						"INFORMATION", baseUrl + "resources/html/information/info.html",
						"POLICY", baseUrl + "resources/html/kiyaku.html",
						"SERIAL", baseUrl + "resources/html/SerialCode/sc_code.html",
						"REGULATION", baseUrl + "resources/html/regulation/regulation_detail.html")).ToJson();
				case "Text/android_client_ver.txt":
					// client_ver 0: no client is ever asked to update.
					return J.Obj("client_ver", 0, "server_ver", 1, "release_date", "2000-01-01T00:00:00").ToJson();
				case "Text/twitter_message.txt":
					return J.Obj("sns_string1", "", "sns_string2", "").ToJson();
				case "Text/battle_param.txt":
					return J.Obj(
						"DestroyInjury", J.Obj(
							"HighLevelSkill_Ratio", new int[] { 0, 0, 0 },
							"Level_Low", new int[] { 0, 0, 0 },
							"Level_Middle", new int[] { 0, 0, 0 },
							"Level_High", new int[] { 0, 0, 0 }),
						"Disp_BackButton", 0,
						"ExtraBattle", J.Obj("EnemyLevel", 2, "EnemyPowerUp", 3, "EnemyStamina", 5, "MissionNumber", -1),
						// The online match, a value for each of the 6 series categories: a player left alone for
						// 5 s meets a computer opponent (AppearProb 100), one of 5 (Text/ComWrestler/).
						"OnlineBattle", J.Obj("WaitMinSec", Six(5.0), "UseComStage", Six(true), "AppearProb", Six(100),
							"WrestlerNum", Six(5), "MaxSkillLevel", J.Ints(1, 1, 2, 3, 4, 5), "MaxStamina", Six(9999),
							"MaxLevel", Six(99), "MaxGuts", Six(300))).ToJson();
				case "Text/game_setting.txt":
					{
						JsonData ranking = J.Arr();
						for (int i = 0; i < 7; i++) ranking.Add(J.Obj("is_enable", true));
						return J.Obj(
							"Alert", J.Obj("Bg", J.Arr()),
							"Title", J.Obj("Bg", J.Arr(), "Voice", J.Arr()),
							"Ranking", ranking,
							"Gacha", J.Obj("Banners", GachaBanners())).ToJson();
					}
				case "Text/regulation_battle_param.txt":
					return J.Obj(
						"RegulationBattle", J.Arr(),
						"Parts", J.Arr(),
						"SubRegulation", J.Obj("Button", J.Arr()),
						"Gps", J.Obj("Button", J.Arr(new[] { GpsWindow() }))).ToJson();
				case "Text/tos_ver.txt":
					return J.Obj("Version", 1).ToJson();
				case "Text/tos.txt":
					return "利用規約";
				case "Text/alert_count.txt":
					return J.Obj("Alert", J.Obj("Bg", J.Arr())).ToJson();
			}
			return null;
		}

		// The GPS window the Title's GPS button is offered in: open from a day before now to thirty days after.
		static JsonData GpsWindow()
		{
			DateTime now = DateTime.Now;
			return J.Obj("START_DATE", now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss"), "END_DATE", now.AddDays(30).ToString("yyyy-MM-dd HH:mm:ss"));
		}

		static JsonData Six(object v)
		{
			JsonData a = J.Arr();
			for (int i = 0; i < 6; i++) a.Add(J.Val(v));
			return a;
		}

		// Text/ComWrestler/: the computer opponent an online match falls back to (VsMenu), for any stage:
		// wrestler_data<stage>_<n>.txt holds under "User" the opponent's body made from the n-th CPU wrestler
		// of the master, wrestler_cos_data<stage>_<n>.txt its costume (edit data with no parts).
		static string ComWrestler(string path)
		{
			string name = Path.GetFileNameWithoutExtension(path);
			int n;
			if (!path.StartsWith("Text/ComWrestler/wrestler_") || !int.TryParse(name.Substring(name.LastIndexOf('_') + 1), out n) || n < 1) return null;
			if (name.StartsWith("wrestler_cos_data")) return J.Obj("PartsId", new int[Master.EDIT_PARTS_TYPES], "ColorNum", new int[Master.EDIT_PARTS_TYPES]).ToJson();
			JsonData all = Master.Wrestlers(), w = all[(n - 1) % all.Count];
			JsonData body = J.Obj("nickname", w["wrestler_name"], "level", w["level"], "style", (n - 1) % 4,
				"stamina_point", w["stamina_point"], "mental_point", w["mental_point"], "voice_number", w["voice_number"], "Ranking", J.Arr());
			for (int i = 1; i <= 3; i++)
			{
				body["skill" + i] = w["technic" + i + "_id"];
				body["skill_count" + i] = w["technic" + i + "_count"];
			}
			return J.Obj("User", body).ToJson();
		}

		// The GachaMenu pages' pickup banners (one a page: campaign, skill, special, pickup), each showing
		// items the page's gachas hand out (Api.Gacha's item list).
		static JsonData GachaBanners()
		{
			JsonData banners = J.Arr();
			int[][] items = { new[] { 17, 18 }, new[] { 11, 12 }, new[] { 9, 10 }, new[] { 19, 20 } };
			for (int i = 0; i < items.Length; i++)
				banners.Add(J.Obj("ENABLE", true, "PICTURE_ID", new int[] { i * 2 + 1, i * 2 + 2 }, "ITEM_ID", items[i],
					"ITEM_KIND", Texts("Technic"), "PRE_EXPLAIN", Texts("ピックアップ"), "POST_EXPLAIN", Texts("が当たる"),
					"POS_X", 0, "POS_Y", 0));
			return banners;
		}

		static JsonData Texts(string s)
		{
			return J.Arr(new[] { new JsonData(s), new JsonData(s) });
		}

		// The files the pack holds: the pack folder's files, or only a version file.
		Dictionary<string, byte[]> PackFiles()
		{
			Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
			if (m_PackDir != null && Directory.Exists(m_PackDir))
			{
				List<string> all = new List<string>(Directory.GetFiles(m_PackDir, "*", SearchOption.AllDirectories));
				all.Sort(StringComparer.Ordinal);
				foreach (string f in all)
				{
					string rel = Path.GetRelativePath(m_PackDir, f).Replace('\\', '/');
					files[rel] = File.ReadAllBytes(f);
				}
			}
			if (files.Count == 0) files["pack_version.txt"] = Encoding.UTF8.GetBytes("1");
			return files;
		}

		// Data/<os>/file_version.txt: each pack file's name and a version taken from its content.
		public JsonData FileVersions()
		{
			JsonData d = J.Obj();
			using (SHA1 sha = SHA1.Create())
			{
				foreach (KeyValuePair<string, byte[]> f in PackFiles())
					d[f.Key] = J.Hex(sha.ComputeHash(f.Value)).Substring(0, 8);
			}
			return d;
		}

		// The pack: a zip made at request time from the pack files.
		public byte[] Pack()
		{
			using (MemoryStream m = new MemoryStream())
			{
				using (ZipArchive zip = new ZipArchive(m, ZipArchiveMode.Create, true))
				{
					foreach (KeyValuePair<string, byte[]> f in PackFiles())
					{
						ZipArchiveEntry e = zip.CreateEntry(f.Key, CompressionLevel.Optimal);
						using (Stream s = e.Open()) s.Write(f.Value, 0, f.Value.Length);
					}
				}
				return m.ToArray();
			}
		}

		// A short silent 8 kHz mono 16-bit WAV.
		static byte[] Wav()
		{
			int samples = 800;
			using (MemoryStream m = new MemoryStream())
			using (BinaryWriter w = new BinaryWriter(m))
			{
				w.Write(Encoding.ASCII.GetBytes("RIFF"));
				w.Write(36 + samples * 2);
				w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
				w.Write(16);
				w.Write((short)1);
				w.Write((short)1);
				w.Write(8000);
				w.Write(16000);
				w.Write((short)2);
				w.Write((short)16);
				w.Write(Encoding.ASCII.GetBytes("data"));
				w.Write(samples * 2);
				w.Write(new byte[samples * 2]);
				w.Flush();
				return m.ToArray();
			}
		}
	}
}
