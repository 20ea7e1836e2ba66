// The program's start: the host's part of the engine. It knows which script(s) each scene's level
// object carries and which prefabs the code loads, starts the game-server stand-in on loopback with
// the client's setting pointed at it, and drives the player loop, fed with input from a script.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Start
{
	public static class Host
	{
		/// <summary>Scene name: the scripts its level object carries (by class name).</summary>
		public static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
		{
			{ "PreTitle", new[] { "DataDownload", "Waiting" } },
			{ "PreTitleLogIn", new[] { "PreTitleLogIn", "Waiting" } },
			{ "PreTitleCommunicationData", new[] { "PreTitleCommunicationData", "Waiting" } },
			{ "Title", new[] { "Title" } },
			{ "WrestlerMaking", new[] { "WrestlerMaking" } },
			{ "WrestlerMakingTag", new string[0] },
			{ "MainMenu", new[] { "MainMenuWindows" } },
			{ "MainMenuTag", new string[0] },
			{ "MapMenu", new[] { "MapMenu" } },
			{ "MapMenuTag", new[] { "MapMenuTag" } },
			{ "MapOnline", new[] { "MapOnline" } },
			{ "MapOnlineTag", new[] { "MapOnlineTag" } },
			{ "MapRegulation", new[] { "MapRegulation" } },
			{ "MapRegulationTag", new[] { "MapRegulationTag" } },
			{ "MapRaid", new[] { "MapRaid" } },
			{ "MapRaidTag", new[] { "MapRaidTag" } },
			{ "MapG1", new[] { "MapG1" } },
			{ "MapStar", new[] { "MapStar" } },
			{ "MapStarTag", new[] { "MapStarTag" } },
			{ "EllaLioStage", new[] { "EllaLioStage" } },
			{ "Purchase", new[] { "Purchase" } },
			{ "Skill", new[] { "Skill" } },
			{ "SkillTag", new[] { "Skill" } },
			{ "Option", new[] { "Option" } },
			{ "Battle", new[] { "Battle", "BattleCamera", "VsMenu", "SkillPower", "SkillIcon", "BattleBg", "BattleHpBar", "BattleTelop", "BattleRule",
				"BattleSelectContinue", "BattleResult", "Battle_Powerup", "Battle_FingerGesture", "Battle_SkillRevival", "Battle_DrawnLettering",
				"Battle_ResultEvaluate", "Battle_Special", "Battle_UiShake", "Waiting" } },
			{ "Gacha", new[] { "Gacha", "Waiting" } },
			{ "GachaMenu", new[] { "GachaMenu", "Waiting" } },
			{ "Ranking", new[] { "Ranking" } },
			{ "Trivia", new[] { "Trivia" } },
			{ "BodyMake", new[] { "BodyMake" } },
			{ "BodyMakeTag", new[] { "BodyMakeTag" } },
			{ "Item", new[] { "Item" } },
			{ "ItemTag", new[] { "ItemTag" } },
			{ "Status", new[] { "Status" } },
			{ "StatusTag", new[] { "StatusTag" } },
			{ "Training", new[] { "Training", "Waiting" } },
			{ "BossSelect", new[] { "BossSelect" } },
			{ "BossSelectTag", new[] { "BossSelectTag" } },
			{ "VsMenu", new[] { "VsMenu" } },
			{ "SampleMenu", new[] { "SampleMenu" } },
			{ "AnimCheck", new[] { "AnimCheck" } },
		};

		/// <summary>Prefab path: the scripts its object carries (GlobalScriptManLoader loads these).</summary>
		public static readonly Dictionary<string, string[]> Prefabs = new Dictionary<string, string[]>
		{
			// The managers sit on the first prefab the loader makes, so that none is made bare (and lost on
			// the next scene load) by another's Awake before its own prefab exists.
			{ "Prefabs/System/GlobalScriptMan", new[] { "GlobalScriptMan", "GameScreenMan", "GameDeviceScreenMan", "GameCameraMan", "GameSpriteMan",
				"GameFontMan", "GameButtonMan", "IconMan", "FadeScreen", "ApplicationDialog", "GameDialog", "TutorialDialog", "ProgramTextMan",
				"GameSeMan", "GameVoiceMan", "GameBgmMan", "SystemDebug", "DebugLogMan", "UnityEngine.AudioSource",
				"NetworkUtility", "GameDataMan", "UserData", "SkillInfo", "ConsumeItemInfo", "PerformanceInfo", "VoiceInfo", "WrestlerInfo",
				"AchievementInfo", "MissionInfo", "RegulationBattleInfo", "EditPartsInfo", "ExtraFightInfo" } },
			{ "Prefabs/System/GlobalGameMan", new[] { "GlobalGameMan" } },
			{ "Prefabs/System/GlobalNetworkMan", new[] { "GlobalNetworkMan" } },
			// The hands a worn bust adds (WrestlerController.AddHandMesh), each a mesh with its MeshRenderer.
			{ "Model/Parts/hand/normal/mesh_hand_r4", new[] { "UnityEngine.MeshRenderer" } },
			{ "Model/Parts/hand/normal/mesh_hand_r5", new[] { "UnityEngine.MeshRenderer" } },
			{ "Model/Parts/hand/normal/mesh_hand_r6", new[] { "UnityEngine.MeshRenderer" } },
			{ "Model/Parts/hand/normal/mesh_hand_r7", new[] { "UnityEngine.MeshRenderer" } },
			{ "Model/Parts/hand/normal/mesh_hand_l4", new[] { "UnityEngine.MeshRenderer" } },
			{ "Model/Parts/hand/normal/mesh_hand_l5", new[] { "UnityEngine.MeshRenderer" } },
			{ "Model/Parts/hand/normal/mesh_hand_l6", new[] { "UnityEngine.MeshRenderer" } },
			{ "Model/Parts/hand/normal/mesh_hand_l7", new[] { "UnityEngine.MeshRenderer" } },
		};

		/// <summary>Children a prefab carries: "prefab path": child name and its scripts (VsMenu finds "/GlobalGameMan/PlayerWrestler").</summary>
		public static readonly Dictionary<string, KeyValuePair<string, string[]>[]> PrefabChildren = new Dictionary<string, KeyValuePair<string, string[]>[]>
		{
			{ "Prefabs/System/GlobalGameMan", new[] {
				new KeyValuePair<string, string[]>("PlayerWrestler", new[] { "WrestlerController", "PlayerWrestler" }),
				new KeyValuePair<string, string[]>("TagWrestler", new[] { "WrestlerController" }) } },
		};

		/// <summary>Prefabs a scene sets whose script the field's name does not tell: "Class.field": the scripts the prefab carries (an array's: one each).</summary>
		public static readonly Dictionary<string, string[]> PrefabArrays = new Dictionary<string, string[]>
		{
			{ "IconMan.m_IconPrefab", new[] { "IconCommunication" } },
			{ "Training.m_InterfaceFingerGesturePrefab", new[] { "Battle_FingerGesture" } },
			{ "GameFontMan.m_AsciiFont", new[] { "GameFont" } },
			{ "GameFontMan.m_JapaneseFont", new[] { "GameFont" } },
			{ "GameFontMan.m_EnglishFont", new[] { "GameFont" } },
			{ "Skill.m_TabSkillEditPrefab", new[] { "TabSkillEdit", "SortWindow" } },
			{ "Skill.m_TabSkillEditTagPrefab", new[] { "TabSkillEditTag", "SortWindow" } },
		};

		/// <summary>
		/// The camera rig prefab GameCameraMan instantiates: a Camera on each object it finds (orthographic
		/// but for the 3D ones), the camera animation's Animation on Camera3D/Animation.
		/// </summary>
		static GameObject CameraRig()
		{
			GameObject rig = new GameObject("GameCameraPrefab");
			foreach (string path in new[] { "CameraSkybox", "Frame", "Sprite2D_Back", "Camera3D/Animation/Camera", "Camera3D/Animation/CameraEffect",
				"Sprite2D_Front", "Sprite3D", "CameraFont", "CameraWindow_1", "CameraWindow_2", "CameraFade" })
			{
				Transform t = rig.transform;
				foreach (string name in path.Split('/'))
				{
					Transform child = t.Find(name);
					if (child == null) { child = new GameObject(name).transform; child.SetParent(t, false); }
					t = child;
				}
				t.gameObject.AddComponent<Camera>().orthographic = !path.StartsWith("Camera3D");
			}
			rig.transform.Find("Camera3D/Animation").gameObject.AddComponent<Animation>();
			return rig;
		}

		static readonly Assembly s_Game = typeof(GlobalScriptManLoader).Assembly;
		static readonly Queue<string> s_Script = new Queue<string>();
		static int s_Wait;
		static KeyCode s_Release = KeyCode.None;
		static bool s_TouchUp;
		public static GameServer.Server Server;

		/// <summary>Sets the engine up for a run: data folder, resources, prefabs, the server stand-in and the scene table.</summary>
		public static void Boot(string dataDir, bool startServer)
		{
			Engine.Reset();
			Engine.PersistentDataPath = dataDir;
			Directory.CreateDirectory(dataDir);
			Engine.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
			PlayerPrefs.Save();
			Engine.SceneChanged = name => Console.WriteLine("[scene] " + name);
			Engine.SceneLoader = BuildScene;
			// Script execution order: the fade runs after the scene scripts that poll FadeIn/FadeOut.
			Engine.ExecutionOrder["FadeScreen"] = 100;
			foreach (KeyValuePair<string, string[]> p in Prefabs)
			{
				string[] scripts = p.Value;
				string name = Path.GetFileName(p.Key);
				KeyValuePair<string, string[]>[] children;
				PrefabChildren.TryGetValue(p.Key, out children);
				Resources.RegisterPrefab(p.Key, () =>
				{
					GameObject go = Build(name, scripts);
					if (children != null)
						foreach (KeyValuePair<string, string[]> child in children) Build(child.Key, child.Value).transform.SetParent(go.transform, false);
					return go;
				});
			}
			if (startServer && Server == null)
			{
				Server = new GameServer.Server(Path.Combine(dataDir, "server"), Path.Combine(Engine.ResourcesPath, "Pack"));
				Server.Start();
				Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.BaseUrl);
			}
			s_Script.Clear(); s_Wait = 0;
		}

		/// <summary>Builds a scene: GlobalScriptManLoader (as every scene carries it) and the level object, "LevelScript" (the name GlobalScriptMan pauses), with its scripts.</summary>
		public static void BuildScene(string scene)
		{
			Build("GlobalScriptManLoader", new[] { "GlobalScriptManLoader" });
			string[] scripts;
			if (!Scenes.TryGetValue(scene, out scripts))
			{
				Console.WriteLine("[scene] " + scene + ": no such scene in the start's table");
				return;
			}
			Build("LevelScript", scripts);
			Action extra;
			if (SceneObjects.TryGetValue(scene, out extra)) extra();
		}

		/// <summary>Other objects a scene holds that its scripts find by name.</summary>
		public static readonly Dictionary<string, Action> SceneObjects = new Dictionary<string, Action>
		{
			{ "BodyMake", BodyEditObjects },
			{ "BodyMakeTag", BodyEditObjects },
			{ "GachaMenu", () => new GameObject("MDL") },
			{ "Skill", () => new GameObject("uGUICamera").AddComponent<Camera>() },
			{ "SkillTag", () => new GameObject("uGUICamera").AddComponent<Camera>() },
		};

		/// <summary>
		/// The body edit's sort object, its uGUI canvas of units and arrows, and the uGUI camera (TabBodyEdit finds them),
		/// with the scene's event system. Each unit's Button calls UnitSort.PartsSortUnit with its unit (the units in
		/// TabBodyEdit's grid, m_ButtonPosition, over the right-hand window); an arrow held down calls ArrowLeftDown or
		/// ArrowRightDown, let go ArrowLeftUp or ArrowRightUp.
		/// </summary>
		static void BodyEditObjects()
		{
			UnitSort sort = Build("UnitSortObject", new[] { "UnitSort" }).GetComponent<UnitSort>();
			GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(UnityEngine.UI.CanvasScaler));
			new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
			Transform unit = UiRect("Unit", canvas.transform, new Vector2(240, 0), Vector2.zero);
			for (int i = 0; i < (int)TabBodyEdit.eUnit.MAX; i++)
			{
				int u = i;
				UiRect("Unit" + i, unit, new Vector2(i / 4 * 240, 85 - i % 4 * 60), new Vector2(220, 50)).gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(() => sort.PartsSortUnit(u));
			}
			UnityEngine.Events.UnityAction[] arrowCalls = { sort.ArrowLeftDown, sort.ArrowLeftUp, sort.ArrowRightDown, sort.ArrowRightUp };
			for (int i = 0; i < 2; i++)
			{
				UnityEngine.EventSystems.EventTrigger trigger = UiRect(i == 0 ? "LeftArrow" : "RightArrow", canvas.transform, new Vector2(100 + i * 350, -150), new Vector2(60, 60)).gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
				for (int k = 0; k < 2; k++)
				{
					UnityEngine.EventSystems.EventTrigger.Entry entry = new UnityEngine.EventSystems.EventTrigger.Entry { eventID = k == 0 ? UnityEngine.EventSystems.EventTriggerType.PointerDown : UnityEngine.EventSystems.EventTriggerType.PointerUp };
					entry.callback.AddListener(arrowCalls[i * 2 + k]);
					trigger.triggers.Add(entry);
				}
			}
			new GameObject("uGUICamera").AddComponent<Camera>();
		}

		static RectTransform UiRect(string name, Transform parent, Vector2 position, Vector2 size)
		{
			RectTransform t = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
			t.SetParent(parent, false);
			t.anchoredPosition = position;
			t.sizeDelta = size;
			t.pivot = new Vector2(0.5f, 0.5f);
			return t;
		}

		/// <summary>An object carrying the named scripts, their serialized fields filled as a scene would, then woken.</summary>
		public static GameObject Build(string name, string[] scripts)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			foreach (string s in scripts)
			{
				Type t = s_Game.GetType(s) ?? typeof(GameObject).Assembly.GetType(s);
				if (t == null) { Console.WriteLine("[scene] " + name + ": script " + s + " is not in the build"); continue; }
				Component c = go.AddComponent(t);
				Fill(c);
			}
			go.SetActive(true);
			return go;
		}

		/// <summary>
		/// Fills the serialized references a scene would set: a layout TextAsset from
		/// Resources/Layout/&lt;Class&gt;.&lt;field&gt;[.&lt;index&gt;] where one ships; for a field m_&lt;X&gt;Prefab, a prefab
		/// carrying the script X; an object of its own for another GameObject field; blank placeholders
		/// for art and sound.
		/// </summary>
		public static void Fill(Component c)
		{
			for (Type t = c.GetType(); t != null && t.Assembly == s_Game; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || f.IsStatic) continue;
					object cur = f.GetValue(c);
					string key = t.Name + "." + f.Name;
					if (cur is TextAsset[])
					{
						// The scene's array holds every layout shipped for it, whatever size the script's initializer gave.
						TextAsset[] sized = (TextAsset[])cur;
						List<TextAsset> all = new List<TextAsset>(sized);
						for (int i = 0; i < all.Count || Resources.Load<TextAsset>("Layout/" + key + "." + i) != null; i++)
						{
							if (i == all.Count) all.Add(null);
							if (all[i] == null) all[i] = Resources.Load<TextAsset>("Layout/" + key + "." + i);
						}
						if (all.Count > sized.Length) f.SetValue(c, all.ToArray());
						else all.CopyTo(sized);
						continue;
					}
					if (cur != null && !(cur is Array && AllNull((Array)cur))) continue;
					object v = null;
					if (f.FieldType == typeof(TextAsset[]))
					{
						List<TextAsset> list = new List<TextAsset>();
						for (TextAsset a; (a = Resources.Load<TextAsset>("Layout/" + key + "." + list.Count)) != null;) list.Add(a);
						if (list.Count > 0) v = list.ToArray();
					}
					else if (key == "GameCameraMan.m_GameCameraPrefab") v = Engine.BuildPrefab(CameraRig);
					else if (f.FieldType == typeof(GameObject) && PrefabArrays.ContainsKey(key))
						v = Engine.BuildPrefab(() => Build(PrefabArrays[key][0], PrefabArrays[key]));
					else if (f.FieldType == typeof(GameObject)) v = ObjectFor(c, f.Name);
					else if (f.FieldType == typeof(GameObject[]) && PrefabArrays.ContainsKey(key))
						v = Array.ConvertAll(PrefabArrays[key], script => Engine.BuildPrefab(() => Build(script, new[] { script })));
					else if (f.FieldType.IsArray && Blank(f.FieldType.GetElementType(), key) != null)
					{
						Array a = Array.CreateInstance(f.FieldType.GetElementType(), BlankArrayLength);
						for (int i = 0; i < a.Length; i++) a.SetValue(Blank(f.FieldType.GetElementType(), key + "." + i), i);
						v = a;
					}
					else if (f.FieldType == typeof(TextAsset)) v = Resources.Load<TextAsset>("Layout/" + key);
					else if (f.FieldType.IsClass && f.FieldType.IsSerializable && !f.FieldType.IsArray && f.FieldType != typeof(string) && f.FieldType.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(f.FieldType)) v = Activator.CreateInstance(f.FieldType);
					else v = Blank(f.FieldType, key);
					if (v != null) f.SetValue(c, v);
				}
		}

		static bool AllNull(Array a)
		{
			if (a.GetType().GetElementType().IsValueType) return a.Length == 0;
			foreach (object e in a) if (e != null) return false;
			return true;
		}

		/// <summary>How many blank placeholders an array of art or sound gets (its size is the scene's, not known here).</summary>
		public const int BlankArrayLength = 256;

		/// <summary>The names a scene gives the objects behind some fields (Battle_UiShake finds them by name).</summary>
		public static readonly Dictionary<string, string> FieldObjectNames = new Dictionary<string, string> { { "m_Gui", "GUI" }, { "m_Btn", "BTN" }, { "m_Font", "FNT" } };

		static GameObject ObjectFor(Component owner, string field)
		{
			string name = field.StartsWith("m_") ? field.Substring(2) : field;
			if (FieldObjectNames.ContainsKey(field)) name = FieldObjectNames[field];
			if (name.EndsWith("Prefab"))
			{
				Type script = s_Game.GetType(name.Substring(0, name.Length - "Prefab".Length).TrimEnd('_'));
				if (script != null && typeof(Component).IsAssignableFrom(script)) return Engine.BuildPrefab(() => Build(name, new[] { script.Name }));
				// A camera prefab (m_WindowCamera3Prefab, ...) carries a Camera.
				return Engine.BuildPrefab(() => name.Contains("Camera") ? Build(name, new[] { "UnityEngine.Camera" }) : new GameObject(name));
			}
			// An object of the scene (a model such as the ring's ropes carries an Animation; a light, its Light).
			GameObject go = new GameObject(name, typeof(Animation));
			if (name.EndsWith("Light")) go.AddComponent<Light>();
			go.transform.SetParent(owner.transform, false);
			return go;
		}

		static object Blank(Type type, string key)
		{
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(2, 2) { name = key };
			if (type == typeof(Material)) return new Material { name = key };
			if (type == typeof(AudioClip)) return new AudioClip { name = key };
			if (type == typeof(AnimationClip)) return new AnimationClip { name = key };
			if (type == typeof(Font)) return new Font(key);
			if (type == typeof(Shader)) return Shader.Find(key);
			if (type == typeof(Mesh)) return new Mesh { name = key };
			return null;
		}

		/// <summary>The scenes of the boot path, which a run starts from PreTitle.</summary>
		public static readonly string[] BootScenes = { "PreTitle", "PreTitleLogIn", "PreTitleCommunicationData", "Title" };

		/// <summary>
		/// Starts a scene as a player reaches it: the boot path first (download, log-in, master data) up to
		/// the Title scene, the player's stored body loaded (LoadBody), then the named scene. False when the
		/// boot did not reach Title (a first run goes to WrestlerMaking instead).
		/// </summary>
		public static bool StartScene(string scene, int bootFrames)
		{
			if (Array.IndexOf(BootScenes, scene) >= 0 || scene == "WrestlerMaking" || scene == "AnimCheck" || !Scenes.ContainsKey(scene) && !SceneEntries.ContainsKey(scene))
			{
				Engine.LoadScene(scene);
				return true;
			}
			Engine.LoadScene("PreTitle");
			for (int i = 0; i < bootFrames && Engine.CurrentScene != "Title" && !Engine.QuitRequested; i++) Engine.Step();
			if (Engine.CurrentScene != "Title") return false;
			if (scene != "MainMenu") LoadBody();
			Action enter;
			if (SceneEntries.TryGetValue(scene, out enter)) enter();
			if (Engine.CurrentScene == "Title") Engine.LoadScene(scene.StartsWith("VsMenu") ? "Battle" : scene);
			return true;
		}

		/// <summary>
		/// What the scene a player comes from sets before loading a scene (the map scenes, whose scripts
		/// are not among the scripts, set the stage, a boss fight, and single or tag for the opponent select; the
		/// tag menu loads the player's tag team for the tag scenes).
		/// </summary>
		public static readonly Dictionary<string, Action> SceneEntries = new Dictionary<string, Action>
		{
			{ "BossSelect", MapMenu.SetStageBossFight },
			{ "BossSelectTag", () => { UserData u = LoadTag(); u.NowStageNumber = u.TagStageNumber; u.FightMode = BattleConst.eFightMode.BOSS; u.NetworkMatch_Mode = 1; } },
			{ "SkillTag", () => { LoadTag(); Skill.s_SourceScene = Skill.eNextScene.MAIN_MENU_TAG; } },
			{ "BodyMakeTag", () => LoadTag() },
			{ "ItemTag", () => LoadTag() },
			{ "StatusTag", () => LoadTag() },
			// A CPU match as the opponent select sets it: the first boss of the player's stage, and the battle start.
			{ "Battle", () =>
			{
				MapMenu.SetStageBossFight();
				UserData u = MonoSingleton<UserData>.instance;
				u.EnemyWrestlerId = MenuCommon.GetBossCharaWrestlerID(MenuCommon.GetBossCharaTotalIndex(u.StageNumber, 0));
				u.NowStageBossIndex = 0;
				BattleStart();
			} },
			// An online match as the online map (MapOnline, whose script is not among the scripts) starts it: the
			// Battle scene, whose VsMenu looks for the opponent (named "VsMenu" on the command line), and the battle start.
			{ "VsMenu", () => { UserData u = MonoSingleton<UserData>.instance; u.NowStageNumber = 0; u.FightMode = BattleConst.eFightMode.ONLINE; u.NetworkBattle_Mode = 0; u.NetworkMatch_Mode = 0; BattleStart(); } },
			// An online tag match as the online tag map starts it, with the player's tag team loaded (user_tags/load).
			{ "VsMenuTag", () => { SceneEntries["VsMenu"](); LoadTag().NetworkMatch_Mode = 1; } },
		};

		/// <summary>
		/// The player's stored body, loaded as the MainMenu scene's host loads it as the menu is entered (so not for MainMenu
		/// itself), once Title's own requests are done (it waits for taps, MAIN, as a player leaves it): the edit and its
		/// param (user_wrestlers/edit_load), set into UserData and worn by the PlayerWrestler through MainMenuWindows.SetEditBody.
		/// </summary>
		static void LoadBody()
		{
			Title title = UnityEngine.Object.FindObjectOfType<Title>();
			FieldInfo phase = typeof(Title).GetField("m_Phase", BindingFlags.Instance | BindingFlags.NonPublic);
			StepUntil(() => phase.GetValue(title).ToString() == "MAIN", 3000);
			MenuServerDataMan data = MenuServerDataMan.GetComponent();
			string[] answer = new string[2];
			for (int i = 0; i < 2; i++)
			{
				data.Request(i == 0 ? MenuServerDataMan.eKind.RECEIVE_WRESTLER_EDIT : MenuServerDataMan.eKind.RECEIVE_WRESTLER_EDIT_PARAM);
				StepUntil(data.IsComplete, 600);
				answer[i] = MonoSingleton<NetworkUtility>.instance.GetData();
			}
			MainMenuWindows.SetEditBody(answer[0], answer[1]);
		}

		/// <summary>
		/// The battle start sent and waited for, as the opponent select sends it (users/battle_start spends an action
		/// point), once the body is loaded (Title's own requests done); when it fails (none left), the map instead.
		/// </summary>
		static void BattleStart()
		{
			NetworkUtility net = MonoSingleton<NetworkUtility>.instance;
			MenuCommon.RequestBattleStart();
			StepUntil(net.IsEnd, 600);
			bool started = false;
			if (net.IsSuccess()) MenuCommon.IsEndBattleStart(out started);
			if (!started) { Console.WriteLine("[start] users/battle_start: " + net.GetError() + "; the map instead"); Engine.LoadScene("MapMenu"); }
		}

		/// <summary>Frames run (a request's reply given time to come) until done, at most so many.</summary>
		static void StepUntil(Func<bool> done, int frames)
		{
			for (int i = 0; i < frames && !done(); i++) { System.Threading.Thread.Sleep(2); Engine.Step(); }
		}

		/// <summary>The player's tag team as the tag menu (whose script is not among the scripts) loads it first: user_tags/load.</summary>
		static UserData LoadTag()
		{
			NetworkUtility net = MonoSingleton<NetworkUtility>.instance;
			net.WwwRequest(NetworkUtility.eStub.ID1502);
			StepUntil(net.IsEnd, 600);
			if (net.IsSuccess()) MonoSingleton<UserData>.instance.SetNetTagBody(net.GetData());
			return MonoSingleton<UserData>.instance;
		}

		/// <summary>
		/// One line of the input script: "key NAME", "tap X Y" (screen pixels, from the top left),
		/// "down X Y", "move X Y", "up", "text STRING" (the next software-keyboard entry), "wait N" (frames).
		/// </summary>
		public static void Feed(string line) { if (!string.IsNullOrWhiteSpace(line)) s_Script.Enqueue(line.Trim()); }

		/// <summary>At most so many frames a second of wall time (GAME_FPS: an online match's two clients count their
		/// waits in frames alike); 0, frames run as fast as they can.</summary>
		public static int FramesPerSecond;
		static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();

		/// <summary>Runs one frame: the next input line (unless waiting), then the player loop.</summary>
		public static void Step()
		{
			if (s_Release != KeyCode.None) { Input.ReleaseKey(s_Release); s_Release = KeyCode.None; }
			if (s_TouchUp) { Input.TouchUp(); s_TouchUp = false; }
			else if (s_Wait > 0) s_Wait--;
			else if (s_Script.Count > 0) Apply(s_Script.Dequeue());
			Engine.Step();
			while (FramesPerSecond > 0 && s_Clock.ElapsedMilliseconds * FramesPerSecond < 1000) System.Threading.Thread.Sleep(1);
			s_Clock.Restart();
		}

		public static bool InputDone { get { return s_Script.Count == 0 && s_Wait == 0 && !s_TouchUp; } }

		static float X(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
		static float Y(string s) { return Screen.height - X(s); }

		static void Apply(string line)
		{
			string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			switch (w[0])
			{
				case "key": KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true); Input.PressKey(k); s_Release = k; break;
				case "tap": Input.TouchDown(X(w[1]), Y(w[2])); s_TouchUp = true; break;
				case "down": Input.TouchDown(X(w[1]), Y(w[2])); break;
				case "move": Input.TouchMove(X(w[1]), Y(w[2])); break;
				case "up": Input.TouchUp(); break;
				case "text": TouchScreenKeyboard.NextText = line.Length > 5 ? line.Substring(5) : ""; break;
				case "wait": s_Wait = int.Parse(w[1]) - 1; break;
				default: Console.WriteLine("[input] unknown line: " + line); break;
			}
		}
	}
}
