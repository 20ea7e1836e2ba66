using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Boots the engine as the start does, in a data folder of its own; one test at a time.</summary>
	public static class Harness
	{
		public static readonly object Lock = new object();

		public static string Boot(bool server = false)
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Start.Host.Boot(dir, server);
			return dir;
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Start.Host.Step(); }

		/// <summary>Feeds input lines and runs until they are used up, then a few more frames.</summary>
		public static void Run(params string[] lines)
		{
			foreach (string l in lines) Start.Host.Feed(l);
			for (int i = 0; i < 10000 && !Start.Host.InputDone; i++) Start.Host.Step();
			Frames(3);
		}

		// The README's lines: the first run (the wrestler made: name, style, body, OK, Yes; on to Title); MainMenu
		// (today's stamp card's OK, the mail box closed, the tutorial's message); Gacha (the tutorial's messages, its
		// present's notice, the tutorial gacha (group 8) drawn with the ticket, its result, the last message);
		// MapMenu (the tutorial's message, a tap for the stage, BossSelect's Fight, then the VS start and skill
		// slots in turn through the battle tutorial, back on the map the second message).
		static readonly string[] FirstRun = { "wait 260", "tap 100 620", "wait 30", "text Rikishi", "tap 550 152", "wait 15",
			"tap 550 262", "wait 15", "tap 480 270", "wait 15", "tap 550 372", "wait 15", "tap 480 240", "wait 15", "tap 480 560",
			"wait 60", "tap 580 380", "wait 300" };
		static readonly string[] MainMenuTutorial = { "wait 100", "tap 480 580", "wait 60", "tap 880 600", "wait 100", "tap 480 320", "wait 30" };
		static readonly string[] GachaTutorial = { "wait 200", "tap 480 320", "wait 40", "tap 480 320", "wait 40", "tap 480 320", "wait 40",
			"tap 480 320", "wait 40", "tap 480 320", "wait 40", "tap 480 320", "wait 40", "tap 480 320", "wait 40", "tap 480 320", "wait 40",
			"tap 480 320", "wait 100", "tap 700 344", "wait 40", "tap 600 430", "wait 240", "tap 480 300", "wait 100", "tap 480 320", "wait 60" };
		static string[] MapTutorial()
		{
			var lines = new System.Collections.Generic.List<string> { "wait 60", "tap 480 320", "wait 30", "tap 480 320", "wait 300", "tap 800 560", "wait 100" };
			for (int i = 0; i < 150; i++) lines.AddRange(new[] { "tap 480 560", "wait 9", "tap 280 560", "wait 9", "tap 440 560", "wait 9" });
			return lines.ToArray();
		}

		/// <summary>
		/// A start of the program on the data folder dir, as `-- scene` with input lines: a server stand-in of its own
		/// on dir's stored state, the boot path to the scene, then frames until done holds (at most max; lines left are
		/// dropped, as a run's frames end).
		/// </summary>
		public static void Play(string dir, string scene, Func<bool> done, int max, params string[] lines)
		{
			if (global::Start.Host.Server != null) { global::Start.Host.Server.Stop(); global::Start.Host.Server = null; }
			global::Start.Host.Boot(dir, true);
			foreach (string l in lines) global::Start.Host.Feed(l);
			Assert.True(global::Start.Host.StartScene(scene, 3000), scene);
			for (int i = 0; i < max && !done(); i++) global::Start.Host.Step();
			Assert.True(done(), scene);
			Frames(3);
		}

		/// <summary>
		/// The main tutorial played from the start, in the data folder dir, as the README's lines play it: the first run,
		/// then `-- MainMenu` (its step), `-- Gacha` (the tutorial draw), `-- MapMenu` (its step, the opponent select and the
		/// battle tutorial, then the map's second step, which ends the tutorial). check, when given, runs after each
		/// start with its scene name.
		/// </summary>
		public static void PlayTutorial(string dir, Action<string> check = null)
		{
			Func<UserData> user = () => MonoSingleton<UserData>.instance;
			Play(dir, "PreTitle", () => Engine.CurrentScene == "Title", 3000, FirstRun);
			if (check != null) check("PreTitle");
			Play(dir, "MainMenu", () => user().TutorialStep == (int)TutorialMan.eType.GACHA, 1500, MainMenuTutorial);
			if (check != null) check("MainMenu");
			Play(dir, "Gacha", () => Engine.CurrentScene == "MainMenu", 1500, GachaTutorial);
			if (check != null) check("Gacha");
			Play(dir, "MapMenu", () => user().Tutorial, 6000, MapTutorial());
			if (check != null) check("MapMenu");
		}

		static string s_Played;

		/// <summary>
		/// A player as the start makes one: a copy of the data folder that the main tutorial played from the start left
		/// (made once), on a server stand-in of its own started from the copy; beforeSecondStart runs with the user
		/// logged in (the boot path to Title), then the start boots again on the same data folder (returned). The caller
		/// names the scene to reach.
		/// </summary>
		public static string NewPlayer(Action beforeSecondStart = null)
		{
			if (s_Played == null)
			{
				string played = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
				PlayTutorial(played);
				global::Start.Host.Server.Stop();
				global::Start.Host.Server = null;
				s_Played = played;
			}
			string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			foreach (string f in Directory.GetFiles(s_Played, "*", SearchOption.AllDirectories))
			{
				string to = Path.Combine(dir, Path.GetRelativePath(s_Played, f));
				Directory.CreateDirectory(Path.GetDirectoryName(to));
				File.Copy(f, to);
			}
			if (global::Start.Host.Server != null) { global::Start.Host.Server.Stop(); global::Start.Host.Server = null; }
			if (beforeSecondStart != null)
			{
				Play(dir, "PreTitle", () => Engine.CurrentScene == "Title", 3000);
				beforeSecondStart();
			}
			global::Start.Host.Boot(dir, true);
			return dir;
		}

		/// <summary>
		/// A new player as the start makes one on the server stand-in already running (or one of its own): the
		/// first run (registration, the wrestler made, the boot path's log-in and master data), at Title.
		/// </summary>
		public static UserData LogIn()
		{
			Boot(server: true);
			Engine.LoadScene("PreTitle");
			Until(() => Engine.CurrentScene == "Title", 3000, FirstRun);
			return MonoSingleton<UserData>.instance;
		}

		/// <summary>A first run from the start on a data folder of its own: the boot goes PreTitle -> PreTitleLogIn -> WrestlerMaking.</summary>
		public static void ReachWrestlerMaking()
		{
			Boot(server: true);
			Engine.LoadScene("PreTitle");
			Until(() => Engine.CurrentScene == "WrestlerMaking", 3000);
		}

		/// <summary>
		/// The model change a new data folder offers (on the server stand-in already running): WrestlerMaking reached, the
		/// tutorial's tap, model change, enter the code, the user ID and the code typed into their fields, OK, Yes.
		/// </summary>
		public static void ModelChange(string id, string code)
		{
			ReachWrestlerMaking();
			Run("wait 60", "tap 100 620", "wait 30", "tap 820 560", "wait 30", "tap 480 330", "wait 30",
				"text " + id, "tap 560 218", "wait 30", "text " + code, "tap 560 322", "wait 30", "tap 580 450", "wait 40", "tap 580 380");
		}

		/// <summary>The test's own paid purchase (billing, the user paid for this call only) of special money for the logged-in user.</summary>
		public static void BuySpecialMoney(int amount)
		{
			string user = MonoSingleton<UserData>.instance.UserId;
			Start.Host.Server.SetPaid(user, true);
			Call(NetworkUtility.eStub.ID0504, "1", amount.ToString(), "test");
			Start.Host.Server.SetPaid(user, false);
		}

		public static string Call(NetworkUtility.eStub stub, params string[] args)
		{
			NetworkUtility net = MonoSingleton<NetworkUtility>.instance;
			net.WwwRequest(stub, args);
			for (int i = 0; i < 600 && !net.IsEnd(); i++) { System.Threading.Thread.Sleep(2); Harness.Frames(1); }
			Assert.True(net.IsSuccess(), stub + ": " + net.GetError());
			return net.GetData();
		}

		/// <summary>The logged-in user's skill as the server stand-in stores it (null when not owned).</summary>
		public static LitJson.JsonData ServerTechnic(int id)
		{
			LitJson.JsonData u = LitJson.JsonMapper.ToObject(Start.Host.Server.GetUserJson(MonoSingleton<UserData>.instance.UserId));
			foreach (LitJson.JsonData t in u["technics"]) if ((int)t["technic_id"] == id) return t;
			return null;
		}

		/// <summary>Runs frames (input lines fed first) until done holds, at most max frames.</summary>
		public static void Until(Func<bool> done, int max, params string[] lines)
		{
			foreach (string l in lines) Start.Host.Feed(l);
			for (int i = 0; i < max && !(done() && Start.Host.InputDone); i++) Start.Host.Step();
			Assert.True(done());
		}
	}
}
