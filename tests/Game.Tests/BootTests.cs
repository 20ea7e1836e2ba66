using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LitJson;
using UnityEngine;
using Xunit;

using static Game.Tests.Read;

namespace Game.Tests
{
	/// <summary>
	/// The boot path (download, log-in, master data) and the Title screen's choices, run from
	/// PreTitle through the scripts against the server stand-in; then the rules they rest on.
	/// </summary>
	public class BootTests : IDisposable
	{
		// Screen points of Resources/Layout/Title.m_BtnSpriteLayout.txt and GameDialog's OK button.
		const string START_SINGLE = "tap 300 500";
		const string START_TAG = "tap 660 500";
		const string DIALOG_OK = "tap 480 350";

		static readonly List<string> s_Scenes = new List<string>();
		static int s_ExceptionsAtLastScene;

		// Starts (or restarts, as a second start of the program would) on the data folder dir: the
		// engine, then a server stand-in of its own on dir whose pack is made from packDir (the
		// shipped Resources/Pack when null).
		static string Start(string dir = null, string packDir = null)
		{
			if (dir == null) dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			if (global::Start.Host.Server != null) { global::Start.Host.Server.Stop(); global::Start.Host.Server = null; }
			global::Start.Host.Boot(dir, false);
			global::Start.Host.Server = new GameServer.Server(Path.Combine(dir, "server"), packDir ?? Path.Combine(Engine.ResourcesPath, "Pack"));
			global::Start.Host.Server.Start();
			Environment.SetEnvironmentVariable(NetworkUtility.SERVER_URL_SETTING, global::Start.Host.Server.BaseUrl);
			s_Scenes.Clear();
			Engine.SceneChanged = name => { s_Scenes.Add(name); s_ExceptionsAtLastScene = Engine.Exceptions.Count; };
			return dir;
		}

		// Each test's server stand-in (its own pack and files) is not left to the next test.
		public void Dispose()
		{
			if (global::Start.Host.Server != null) { global::Start.Host.Server.Stop(); global::Start.Host.Server = null; }
		}

		// Runs from PreTitle until the scene is reached (or the frames run out).
		static void BootTo(string scene, int frames = 1500)
		{
			Engine.LoadScene("PreTitle");
			StepTo(scene, frames);
		}

		static void StepTo(string scene, int frames = 600)
		{
			for (int i = 0; i < frames && Engine.CurrentScene != scene && !Engine.QuitRequested; i++) global::Start.Host.Step();
		}

		// A player who played the main tutorial from the start (a copy of the data folder that path left).
		static void PlayerAtTitle()
		{
			Start(Harness.NewPlayer());
			BootTo("Title");
			Harness.Run("wait 60");
		}

		//----------------------------------------------------------------------------------------
		// The jobs.

		[Fact]
		public void Boot_FirstRun_DownloadsPackRegistersAndGoesToWrestlerMaking()
		{
			lock (Harness.Lock)
			{
				string dir = Start();
				BootTo("WrestlerMaking");

				Assert.Equal(new[] { "PreTitle", "PreTitleLogIn", "WrestlerMaking" }, s_Scenes);
				Assert.Equal(0, s_ExceptionsAtLastScene);
				string data = MonoSingleton<GameDataMan>.instance.GetDataPath();
				Assert.True(File.Exists(data + "file_version.txt"));
				Assert.True(File.Exists(data + "Shaders/fp/fp_Hair.bin"));
				Assert.False(File.Exists(data + "Pack.bin"));
				string user = MonoSingleton<UserData>.instance.UserId;
				Assert.NotNull(global::Start.Host.Server.GetUserJson(user));
				Assert.Equal(1, MonoSingleton<UserData>.instance.InitStep);
				Assert.True(File.Exists(Path.Combine(dir, "userdata.dat")));
			}
		}

		[Fact]
		public void Boot_SecondRun_LogsInLoadsMasterDataAndShowsTitle()
		{
			lock (Harness.Lock)
			{
				PlayerAtTitle();

				Assert.Equal(new[] { "PreTitle", "PreTitleLogIn", "PreTitleCommunicationData", "Title" }, s_Scenes);
				Assert.Empty(Engine.Exceptions);
				Assert.Equal(MonoSingleton<UserData>.instance.UserId, MonoSingleton<UserData>.instance.UserName);
				Assert.True(MonoSingleton<SkillInfo>.instance.GetDataMax() > 0);
				Assert.True(MonoSingleton<EditPartsInfo>.instance.GetData(1).HaveFlag);
			}
		}

		[Fact]
		public void Title_StartSingle_GoesToMainMenu()
		{
			lock (Harness.Lock)
			{
				PlayerAtTitle();
				Harness.Run(START_SINGLE, "wait 60");
				Assert.Equal("MainMenu", Engine.CurrentScene);
			}
		}

		// The tutorial and its battle done, the tag button is on; no tag team is registered yet, so it leads to its making.
		[Fact]
		public void Title_StartTag_GoesToWrestlerMakingTag()
		{
			lock (Harness.Lock)
			{
				PlayerAtTitle();
				Harness.Run(START_TAG, "wait 60");
				Assert.Equal("WrestlerMakingTag", Engine.CurrentScene);
			}
		}

		[Fact]
		public void ServerError_ShowsGameDialog_OkRetriesOrQuits()
		{
			lock (Harness.Lock)
			{
				// A status other than "success" on the version check: the communication error
				// dialog, no exception; OK sends the check again and the boot goes on.
				Start();
				global::Start.Host.Server.FailNext("config/check_server", 1, "error");
				Engine.LoadScene("PreTitle");
				Harness.Frames(200);
				Assert.Equal("PreTitle", Engine.CurrentScene);
				Assert.True(Shows(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NU_MESSAGE_COMMUNICATION_ERROR)));
				Assert.Empty(Engine.Exceptions);
				Harness.Run(DIALOG_OK);
				StepTo("WrestlerMaking", 1500);
				Assert.Equal(new[] { "PreTitle", "PreTitleLogIn", "WrestlerMaking" }, s_Scenes);

				// err0503 on log-in: the maintenance dialog; OK closes the application.
				Start();
				global::Start.Host.Server.FailNext("users/regist", 1, "err0503");
				BootTo("PreTitleLogIn");
				Harness.Frames(100);
				Assert.True(Shows(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NU_MESSAGE_SERVER_MAINTENANCE)));
				Assert.False(Engine.QuitRequested);
				Harness.Run(DIALOG_OK);
				Assert.True(Engine.QuitRequested);
				Assert.Empty(Engine.Exceptions);
			}
		}

		//----------------------------------------------------------------------------------------
		// The rules.

		[Fact]
		public void SessionCookie_KeptFromLogInAndSentBack()
		{
			lock (Harness.Lock)
			{
				Start();
				BootTo("WrestlerMaking");
				NetworkUtility net = MonoSingleton<NetworkUtility>.instance;
				string user = MonoSingleton<UserData>.instance.UserId;
				string sid = (string)JsonMapper.ToObject(global::Start.Host.Server.GetUserJson(user))["sid"];

				// The Set-Cookie header "SID=<id>; expires=Thu, 01-Jan-2037 00:00:00 GMT; path=/; HttpOnly"
				// is kept whole (its five parts) and its id as the session code.
				Assert.Equal(sid, (string)Field(net, "m_SessionCode"));
				Dictionary<string, string> cookie = (Dictionary<string, string>)Field(net, "m_Cookie");
				Assert.Equal(GameServer.Server.CookieFor(sid), cookie["Cookie"]);
				Assert.Equal("spproClient", cookie["User-Agent"]);

				// A new log-in replaces it, and the next call is the same user's.
				Harness.Call(NetworkUtility.eStub.ID0102);
				string sid2 = (string)JsonMapper.ToObject(global::Start.Host.Server.GetUserJson(user))["sid"];
				Assert.NotEqual(sid, sid2);
				Assert.Equal(GameServer.Server.CookieFor(sid2), cookie["Cookie"]);
				Assert.Equal(user, (string)JsonMapper.ToObject(Harness.Call(NetworkUtility.eStub.ID0201))["username"]);
			}
		}

		[Fact]
		public void SaveData_ThroughEncryptionAndBack()
		{
			lock (Harness.Lock)
			{
				string dir = Start();
				Engine.LoadScene("NoLevel");
				Harness.Frames(3);
				UserData ud = MonoSingleton<UserData>.instance;
				ud.UserId = "u0001";
				ud.Password = "pw-レスラー";
				ud.InitStep = 2;
				ud.Save();
				string file = File.ReadAllText(Path.Combine(dir, "userdata.dat"));
				Assert.DoesNotContain("u0001", file);
				Assert.DoesNotContain("m_InitStep", file);

				Start(dir);
				Engine.LoadScene("NoLevel");
				Harness.Frames(3);
				ud = MonoSingleton<UserData>.instance;
				Assert.Equal("u0001", ud.UserId);
				Assert.Equal("pw-レスラー", ud.Password);
				Assert.Equal(2, ud.InitStep);

				// An empty id and password come back as none (no account).
				ud.UserId = "";
				ud.Password = "";
				ud.Save();
				ud.Load();
				Assert.Null(ud.UserId);
				Assert.Null(ud.Password);
			}
		}

		[Fact]
		public void DataDownload_ComparesFileVersions()
		{
			lock (Harness.Lock)
			{
				// A pack of ten files: the shipped shaders and three more (a re-download takes 10 / 5 = 2 changes).
				string pack = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
				foreach (string f in Directory.GetFiles(Path.Combine(Engine.ResourcesPath, "Pack", "Shaders", "fp")))
				{
					Directory.CreateDirectory(Path.Combine(pack, "Shaders", "fp"));
					File.Copy(f, Path.Combine(pack, "Shaders", "fp", Path.GetFileName(f)));
				}
				for (int i = 0; i < 3; i++) File.WriteAllText(Path.Combine(pack, "extra" + i + ".txt"), "v1-" + i);

				string dir = Start(null, pack);
				BootTo("PreTitleLogIn");
				string data = MonoSingleton<GameDataMan>.instance.GetDataPath();
				Assert.Equal("v1-0", File.ReadAllText(data + "extra0.txt"));
				Func<JsonData> local = () => JsonMapper.ToObject(File.ReadAllText(data + "file_version.txt"));
				string v0 = (string)local()["extra0.txt"];

				// Same versions: nothing is fetched, not even a file missing on the device.
				File.Delete(data + "extra1.txt");
				Start(dir, pack);
				BootTo("PreTitleLogIn");
				Assert.False(File.Exists(data + "extra1.txt"));

				// One file changed on the server (under the threshold): only that file is fetched
				// and its new version recorded.
				File.WriteAllText(Path.Combine(pack, "extra0.txt"), "v2-0");
				Start(dir, pack);
				BootTo("PreTitleLogIn");
				Assert.Equal("v2-0", File.ReadAllText(data + "extra0.txt"));
				Assert.False(File.Exists(data + "extra1.txt"));
				Assert.NotEqual(v0, (string)local()["extra0.txt"]);
				Assert.Equal(10, local().Count);

				// Two changed (the threshold): the whole pack is fetched and unpacked again.
				File.WriteAllText(Path.Combine(pack, "extra0.txt"), "v3-0");
				File.WriteAllText(Path.Combine(pack, "extra2.txt"), "v3-2");
				Start(dir, pack);
				BootTo("PreTitleLogIn");
				Assert.Equal("v3-0", File.ReadAllText(data + "extra0.txt"));
				Assert.Equal("v3-2", File.ReadAllText(data + "extra2.txt"));
				Assert.Equal("v1-1", File.ReadAllText(data + "extra1.txt"));
				Assert.Equal(new[] { "PreTitle", "PreTitleLogIn" }, s_Scenes);
			}
		}
	}
}
