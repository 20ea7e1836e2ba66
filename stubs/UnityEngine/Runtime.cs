// Engine stand-in: Time, Input and Screen fed by the host; Application; Debug writing to standard
// output; PlayerPrefs kept in a file; Resources reading the Resources/ folder; SystemInfo.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		static float s_Time, s_Unscaled;
		static int s_Frame;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get { return s_Time; } }
		public static float unscaledTime { get { return s_Unscaled; } }
		/// <summary>
		/// Here deltaTime is a fixed step, 1 / targetFrameRate (30 when that is 0 or less) times
		/// timeScale, so at 30 it is about 0.0333; Unity measures the real time of each frame.
		/// </summary>
		public static float deltaTime { get { return FrameSeconds * timeScale; } }
		public static float unscaledDeltaTime { get { return FrameSeconds; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		/// <summary>
		/// Unlike Unity, this never restarts when a level loads; it is the same total as time.
		/// </summary>
		public static float timeSinceLevelLoad { get { return s_Time; } }
		/// <summary>
		/// This advances only when the host steps a frame, by the fixed step, and not with the wall
		/// clock as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return s_Unscaled; } }
		public static int frameCount { get { return s_Frame; } }
		static float FrameSeconds { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }
		internal static void Advance() { s_Frame++; s_Time += deltaTime; s_Unscaled += FrameSeconds; }
		internal static void Reset() { s_Time = 0; s_Unscaled = 0; s_Frame = 0; timeScale = 1f; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Input as the host feeds it: a key press, or a touch that goes down, moves and goes up (also seen as mouse button 0).</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Held = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
		static bool s_Touching, s_Began, s_Ended;
		static Vector2 s_Pos, s_Delta;
		public static bool multiTouchEnabled { get; set; }
		public static bool simulateMouseWithTouches { get; set; }
		/// <summary>
		/// This is always zero here; Unity reads the device's accelerometer.
		/// </summary>
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static string inputString { get { return ""; } }

		public static void PressKey(KeyCode key) { s_Down.Add(key); s_Held.Add(key); }
		public static void ReleaseKey(KeyCode key) { s_Held.Remove(key); s_Up.Add(key); }
		/// <summary>A finger goes down at (x, y), in screen pixels from the bottom left as Unity counts.</summary>
		public static void TouchDown(float x, float y) { s_Touching = true; s_Began = true; s_Pos = new Vector2(x, y); s_Delta = Vector2.zero; }
		public static void TouchMove(float x, float y) { s_Delta = new Vector2(x, y) - s_Pos; s_Pos = new Vector2(x, y); }
		public static void TouchUp() { s_Ended = true; }
		internal static void EndFrame()
		{
			s_Down.Clear();
			foreach (KeyCode k in s_Up) s_Held.Remove(k);
			s_Up.Clear();
			s_Began = false; s_Delta = Vector2.zero;
			if (s_Ended) { s_Touching = false; s_Ended = false; }
		}
		internal static void Reset() { s_Down.Clear(); s_Held.Clear(); s_Up.Clear(); s_Touching = s_Began = s_Ended = false; }

		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
		public static bool anyKeyDown { get { return s_Down.Count > 0 || s_Began; } }
		public static bool anyKey { get { return s_Held.Count > 0 || s_Touching; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Began; }
		public static bool GetMouseButton(int button) { return button == 0 && s_Touching; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Ended; }
		public static Vector3 mousePosition { get { return s_Pos; } }
		/// <summary>
		/// At most one touch exists here; Unity reports every finger on the screen.
		/// </summary>
		public static int touchCount { get { return s_Touching ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (!s_Touching || index != 0) throw new ArgumentException("Index out of bounds.");
			TouchPhase phase = s_Began ? TouchPhase.Began : s_Ended ? TouchPhase.Ended : s_Delta != Vector2.zero ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { fingerId = 0, position = s_Pos, rawPosition = s_Pos, deltaPosition = s_Delta, deltaTime = Time.deltaTime, tapCount = 1, phase = phase };
		}
		public static Touch[] touches { get { return s_Touching ? new Touch[] { GetTouch(0) } : new Touch[0]; } }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
	public struct Resolution { public int width, height, refreshRate; }
	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
		/// <summary>
		/// This is fixed at 160 here; Unity reports the display's real density.
		/// </summary>
		public static float dpi { get { return 160f; } }
		public static int sleepTimeout { get; set; }
		public static bool fullScreen { get; set; }
		public static ScreenOrientation orientation { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { Japanese = 22, English = 10, Unknown = 42 }

	public static class Application
	{
		public static int targetFrameRate = 30;
		public static bool runInBackground { get; set; }
		public static string persistentDataPath { get { Directory.CreateDirectory(Engine.PersistentDataPath); return Engine.PersistentDataPath; } }
		public static string temporaryCachePath { get { string p = Path.Combine(Engine.PersistentDataPath, "cache"); Directory.CreateDirectory(p); return p; } }
		/// <summary>
		/// Unity's dataPath is the game's data folder; here it is the same folder as
		/// persistentDataPath.
		/// </summary>
		public static string dataPath { get { return Engine.PersistentDataPath; } }
		public static string streamingAssetsPath { get { return Path.Combine(Engine.ResourcesPath, "StreamingAssets"); } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return true; } }
		public static bool isPlaying { get { return true; } }
		public static string version { get { return "1.0.0"; } }
		public static string unityVersion { get { return "5.6.0"; } }
		public static string bundleIdentifier { get { return "game.client"; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Japanese; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static string loadedLevelName { get { return Engine.CurrentScene; } }
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		/// <summary>
		/// Unity loads the scene at this build index; here the index's digits are passed on as a
		/// scene name.
		/// </summary>
		public static void LoadLevel(int index) { Engine.RequestLoad(index.ToString()); }
		public static void Quit() { Engine.QuitRequested = true; Console.WriteLine("[Application] Quit"); }
		public static void OpenURL(string url) { Console.WriteLine("[Application] OpenURL " + url); }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }
	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void Break() { }
	}

	/// <summary>PlayerPrefs kept in a file (PlayerPrefs.txt) in the persistent data folder.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				s_Values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) s_Values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				return s_Values;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length) { char n = s[++i]; b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n); }
				else b.Append(s[i]);
			}
			return b.ToString();
		}
		internal static void Reload() { s_Values = null; }
		public static void Save()
		{
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, string> p in Values) b.Append(Escape(p.Key)).Append('\t').Append(Escape(p.Value)).Append('\n');
			File.WriteAllText(FilePath, b.ToString());
		}
		/// <summary>
		/// Every set rewrites the whole file at once; Unity keeps changes in memory until Save is
		/// called or the game quits.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v; int r; return Values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out r) ? r : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v; float r; return Values.TryGetValue(key, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out r) ? r : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	/// <summary>
	/// Resources.Load: a TextAsset from a file under the Resources/ folder (any extension), a prefab
	/// from what the host registered, and a blank placeholder for art and sound (a model or effect is
	/// a blank object carrying an Animation).
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Func<GameObject>> s_Prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> s_PrefabCache = new Dictionary<string, GameObject>();

		/// <summary>The host's part: what a prefab under this path holds.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> build) { s_Prefabs[path] = build; s_PrefabCache.Remove(path); }
		internal static void Reset() { s_PrefabCache.Clear(); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			Func<GameObject> build;
			if ((type == typeof(Object) || type == typeof(GameObject)) && s_Prefabs.TryGetValue(path, out build))
			{
				GameObject go;
				if (!s_PrefabCache.TryGetValue(path, out go) || go == null)
				{
					go = Engine.BuildPrefab(build);
					s_PrefabCache[path] = go;
				}
				return go;
			}
			string file = FindFile(path);
			// Art data that no file holds (a motion's key table: its art is not here) loads as the blank
			// table of its folder or a folder above it, where one ships as "_blank".
			for (string dir = Path.GetDirectoryName(path); file == null && type == typeof(TextAsset) && !string.IsNullOrEmpty(dir); dir = Path.GetDirectoryName(dir))
				file = FindFile(Path.Combine(dir, "_blank"));
			if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
				return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			if (type == typeof(TextAsset) || (type == typeof(Object) && file != null)) return null;
			// Unity gives null for a path with no asset; here a GameObject request, or an Object
			// request with no file, gets a blank object that is cached per path.
			if (type == typeof(Object) || type == typeof(GameObject))
			{
				// A model or effect: its art is not here, so a blank one (an object with an Animation, as the models carry).
				GameObject blank;
				if (!s_PrefabCache.TryGetValue(path, out blank) || blank == null)
				{
					blank = Engine.BuildPrefab(() => { GameObject go = new GameObject(Path.GetFileName(path)); go.AddComponent<Animation>(); return go; });
					s_PrefabCache[path] = blank;
				}
				return blank;
			}
			// Other asset types also come back as a fresh blank instance rather than the null
			// Unity gives for a missing asset.
			if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null && !typeof(Component).IsAssignableFrom(type))
			{
				Object o = (Object)Activator.CreateInstance(type);
				o.name = Path.GetFileName(path);
				// Blank art has a size, as every texture does; a motion named *_L (the models' looping
				// motions, "menu_stand_L") loops.
				if (o is Texture) { ((Texture)o).width = 64; ((Texture)o).height = 64; }
				if (o is AnimationClip && System.Text.RegularExpressions.Regex.IsMatch(o.name, "_L(_|$)")) ((AnimationClip)o).wrapMode = WrapMode.Loop;
				return o;
			}
			return null;
		}
		/// <summary>
		/// Unity's LoadAll gives every asset in the folder; here it gives at most the one asset
		/// that Load finds for the path.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object { T t = Load<T>(path); return t != null ? new T[] { t } : new T[0]; }
		public static Object[] LoadAll(string path) { Object o = Load(path); return o != null ? new Object[] { o } : new Object[0]; }
		public static void UnloadAsset(Object o) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

		static string FindFile(string path)
		{
			string dir = Path.Combine(Engine.ResourcesPath, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(path);
			foreach (string f in Directory.GetFiles(dir))
				if (Path.GetFileNameWithoutExtension(f) == name || Path.GetFileName(f) == name) return f;
			return null;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		public TextAsset() : this(new byte[0]) { }
		public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }
		public TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public byte[] bytes { get { return m_Bytes; } }
		public string text
		{
			get
			{
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public static class SystemInfo
	{
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int systemMemorySize { get { return 4096; } }
		/// <summary>
		/// This is the machine name here; Unity gives an identifier for the device.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
		public static string deviceModel { get { return "stand-in"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
		public static int graphicsMemorySize { get { return 1024; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
	}
}
