// Engine stand-in: the player loop. It keeps the scene's objects, sends Awake, OnEnable, Start,
// Update, LateUpdate, OnGUI, OnDisable and OnDestroy by reflection as Unity does, steps coroutines and
// Invoke timers, destroys what Destroy queued, and on Application.LoadLevel destroys every object
// not kept by DontDestroyOnLoad and asks the host (SceneLoader) to build the named scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly HashSet<Component> s_Awoken = new HashSet<Component>();
		static readonly HashSet<Component> s_Started = new HashSet<Component>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		static string s_PendingLevel;

		/// <summary>The host's part: builds the named scene's objects (called on LoadLevel).</summary>
		public static Action<string> SceneLoader;
		/// <summary>Called with each scene name as it is loaded.</summary>
		public static Action<string> SceneChanged;
		public static bool QuitRequested;
		public static string CurrentScene = "";
		public static string PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data");
		public static string ResourcesPath = "Resources";

		class InvokeEntry { public MonoBehaviour target; public string method; public float time; public float repeat; }

		/// <summary>Exceptions a script threw: logged and kept, and the loop goes on, as Unity does.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		static void Report(Exception e) { Exceptions.Add(e); Debug.LogException(e); }

		/// <summary>Forgets every object and timer: a new, empty world (used between tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray()) { go.m_Destroyed = true; foreach (Component c in go.m_Components) c.m_Destroyed = true; }
			s_Objects.Clear(); s_Coroutines.Clear(); s_DestroyQueue.Clear(); s_Awoken.Clear(); s_Started.Clear(); s_Invokes.Clear();
			s_PendingLevel = null; QuitRequested = false; CurrentScene = ""; Exceptions.Clear();
			Time.Reset(); Input.Reset(); PlayerPrefs.Reload(); Resources.Reset();
		}

		public static IEnumerable<GameObject> AllObjects() { return s_Objects.ToArray(); }
		/// <summary>Set while a prefab is built: its objects join no scene and get no messages.</summary>
		internal static bool s_PrefabMode;
		/// <summary>Builds a prefab: an object that joins no scene and gets no messages until it is instantiated.</summary>
		public static GameObject BuildPrefab(Func<GameObject> build)
		{
			bool was = s_PrefabMode;
			s_PrefabMode = true;
			try { return build(); }
			finally { s_PrefabMode = was; }
		}
		internal static void Register(GameObject go) { if (!s_PrefabMode && !s_Objects.Contains(go)) s_Objects.Add(go); }

		static MethodInfo Find(Type t, string name)
		{
			string key = t.FullName + "::" + name;
			MethodInfo m;
			if (!s_Methods.TryGetValue(key, out m))
			{
				for (Type b = t; b != null && b != typeof(MonoBehaviour) && m == null; b = b.BaseType)
					m = b.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				s_Methods[key] = m;
			}
			return m;
		}

		/// <summary>Calls a message method (Awake, Update, ...) if the behaviour has one; a coroutine-returning Start is started.</summary>
		public static void Send(Component c, string name)
		{
			if (!(c is MonoBehaviour) || c.m_Destroyed) return;
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return;
			object r;
			try { r = m.Invoke(c, null); }
			catch (TargetInvocationException e) { Report(e.InnerException); return; }
			IEnumerator e2 = r as IEnumerator;
			// Any message that returns an IEnumerator is started as a coroutine here, Update and
			// OnGUI included. Unity does this only for Start and a few other messages, and reports
			// an error for an Update written as a coroutine.
			if (e2 != null) StartCoroutine((MonoBehaviour)c, e2, name);
		}

		internal static void Awaken(Component c)
		{
			if (s_PrefabMode || s_Awoken.Contains(c)) return;
			s_Awoken.Add(c);
			Send(c, "Awake");
			if (c is Behaviour && ((Behaviour)c).m_Enabled && !c.m_Destroyed && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (active)
				{
					if (!s_Awoken.Contains(c)) Awaken(c);
					else if (c is Behaviour && ((Behaviour)c).m_Enabled) Send(c, "OnEnable");
				}
				else
				{
					if (c is Behaviour && ((Behaviour)c).m_Enabled && s_Awoken.Contains(c)) Send(c, "OnDisable");
					if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null, null);
				}
			}
			foreach (Transform t in go.transform.m_Children.ToArray())
				if (t.gameObject.m_Active) ActiveChanged(t.gameObject, active);
		}

		internal static void EnabledChanged(Behaviour b, bool enabled)
		{
			if (!s_Awoken.Contains(b)) { if (enabled) Awaken(b); return; }
			Send(b, enabled ? "OnEnable" : "OnDisable");
		}

		internal static void QueueDestroy(Object obj, float t) { s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.m_Components.ToArray())
				{
					if (active && c is Behaviour && ((Behaviour)c).m_Enabled && s_Awoken.Contains(c)) Send(c, "OnDisable");
					if (s_Awoken.Contains(c)) Send(c, "OnDestroy");
					c.m_Destroyed = true;
					s_Awoken.Remove(c); s_Started.Remove(c);
				}
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
				go.m_Destroyed = true;
				s_Objects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				if (comp.gameObject.activeInHierarchy && comp is Behaviour && ((Behaviour)comp).m_Enabled && s_Awoken.Contains(comp)) Send(comp, "OnDisable");
				if (s_Awoken.Contains(comp)) Send(comp, "OnDestroy");
				comp.m_Destroyed = true;
				comp.gameObject.RemoveComponent(comp);
				s_Awoken.Remove(comp); s_Started.Remove(comp);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void ProcessDestroyQueue()
		{
			for (int i = 0; i < s_DestroyQueue.Count; i++)
			{
				if (s_DestroyQueue[i].Value > Time.time) continue;
				Object o = s_DestroyQueue[i].Key;
				s_DestroyQueue.RemoveAt(i--);
				DestroyNow(o);
			}
		}

		internal static void RequestLoad(string level) { s_PendingLevel = level; }

		/// <summary>Destroys the objects of the current scene (all but DontDestroyOnLoad ones) and builds the named scene.</summary>
		public static void LoadScene(string level)
		{
			s_PendingLevel = null;
			foreach (GameObject go in s_Objects.ToArray())
				if (go.transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
			s_DestroyQueue.RemoveAll(p => p.Key.m_Destroyed);
			CurrentScene = level;
			if (SceneChanged != null) SceneChanged(level);
			if (SceneLoader != null) SceneLoader(level);
		}

		/// <summary>The project's script execution order (a Unity project setting): class name, order; others run at 0.</summary>
		public static readonly Dictionary<string, int> ExecutionOrder = new Dictionary<string, int>();
		static int Order(Component c) { int o; return ExecutionOrder.TryGetValue(c.GetType().Name, out o) ? o : 0; }

		static bool Live(Component c) { return !c.m_Destroyed && c.gameObject != null && c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).m_Enabled); }

		/// <summary>Runs one frame: Start, Update, coroutines, Invoke timers, LateUpdate, OnGUI, destroys, a pending level load.</summary>
		public static void Step()
		{
			Time.Advance();
			List<Component> live = new List<Component>();
			foreach (GameObject go in s_Objects.ToArray())
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour && s_Awoken.Contains(c)) live.Add(c);
			if (ExecutionOrder.Count > 0) live = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(live, Order));
			foreach (Component c in live)
				if (!s_Started.Contains(c) && Live(c)) { s_Started.Add(c); Send(c, "Start"); }
			// No FixedUpdate is ever sent in this loop. Unity also sends it on its fixed timestep,
			// so scripts that rely on FixedUpdate do nothing here.
			foreach (Component c in live) if (s_Started.Contains(c) && Live(c)) Send(c, "Update");
			StepCoroutines();
			StepInvokes();
			foreach (Component c in live) if (s_Started.Contains(c) && Live(c)) Send(c, "LateUpdate");
			// OnGUI is sent once a frame here. Unity may call it several times a frame, once for
			// each GUI event, such as layout and repaint.
			foreach (Component c in live) if (s_Started.Contains(c) && Live(c)) Send(c, "OnGUI");
			foreach (GameObject go in s_Objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components.ToArray())
						if (c is Animation && ((Animation)c).m_Enabled) ((Animation)c).Tick();
			ProcessDestroyQueue();
			Input.EndFrame();
			if (s_PendingLevel != null) LoadScene(s_PendingLevel);
		}

		public static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { m_Owner = owner, m_Name = name, m_Routine = routine };
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name, IEnumerator routine)
		{
			foreach (Coroutine c in s_Coroutines)
				if (c.m_Owner == (object)owner && (name == null || c.m_Name == name) && (routine == null || c.m_Routine == routine)) c.m_Done = true;
		}

		static bool Ready(object wait)
		{
			if (wait == null) return true;
			WaitForSeconds ws = wait as WaitForSeconds;
			if (ws != null) { if (ws.m_Until < 0) ws.m_Until = Time.time + ws.m_Seconds; return Time.time >= ws.m_Until; }
			WaitForSecondsRealtime wr = wait as WaitForSecondsRealtime;
			if (wr != null) { if (wr.m_Until < 0) wr.m_Until = Time.realtimeSinceStartup + wr.m_Seconds; return Time.realtimeSinceStartup >= wr.m_Until; }
			Coroutine co = wait as Coroutine;
			if (co != null) return co.m_Done;
			CustomYieldInstruction cy = wait as CustomYieldInstruction;
			if (cy != null) return !cy.keepWaiting;
			AsyncOperation ao = wait as AsyncOperation;
			if (ao != null) return ao.isDone;
			// Any other yielded value, WaitForEndOfFrame and WaitForFixedUpdate among them,
			// resumes at the next frame's coroutine step after Update. Unity resumes
			// WaitForEndOfFrame at the end of the same frame, and WaitForFixedUpdate after the
			// next fixed step.
			return true;
		}

		static void Advance(Coroutine co)
		{
			while (!co.m_Done && co.m_Stack.Count > 0)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); co.m_Done = true; return; }
				if (!more) { co.m_Stack.Pop(); if (co.m_Stack.Count == 0) co.m_Done = true; continue; }
				object cur = top.Current;
				IEnumerator nested = cur as IEnumerator;
				if (nested != null && !(cur is CustomYieldInstruction)) { co.m_Stack.Push(nested); continue; }
				co.m_Wait = cur;
				if (cur is WaitForSeconds) ((WaitForSeconds)cur).m_Until = -1;
				if (cur is WaitForSecondsRealtime) ((WaitForSecondsRealtime)cur).m_Until = -1;
				Ready(cur);
				return;
			}
		}

		static void StepCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy) { co.m_Done = true; continue; }
				if (!Ready(co.m_Wait)) continue;
				Advance(co);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat) { s_Invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + time, repeat = repeat }); }
		internal static void CancelInvoke(MonoBehaviour target, string method) { s_Invokes.RemoveAll(e => e.target == (object)target && (method == null || e.method == method)); }
		internal static bool IsInvoking(MonoBehaviour target, string method) { return s_Invokes.Exists(e => e.target == (object)target && e.method == method); }
		static void StepInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (e.target.m_Destroyed) { s_Invokes.Remove(e); continue; }
				if (Time.time < e.time || !e.target.isActiveAndEnabled) continue;
				if (e.repeat > 0) e.time += e.repeat; else s_Invokes.Remove(e);
				MethodInfo m = e.target.GetType().GetMethod(e.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				try { if (m != null) m.Invoke(e.target, null); }
				catch (TargetInvocationException x) { Report(x.InnerException); }
			}
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_Name;
		internal IEnumerator m_Routine;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal bool m_Done;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds, m_Until = -1;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		internal float m_Seconds, m_Until = -1;
		public WaitForSecondsRealtime(float time) { m_Seconds = time; }
		public override bool keepWaiting { get { if (m_Until < 0) m_Until = Time.realtimeSinceStartup + m_Seconds; return Time.realtimeSinceStartup < m_Until; } }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Pred;
		public WaitUntil(Func<bool> predicate) { m_Pred = predicate; }
		public override bool keepWaiting { get { return !m_Pred(); } }
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Pred;
		public WaitWhile(Func<bool> predicate) { m_Pred = predicate; }
		public override bool keepWaiting { get { return m_Pred(); } }
	}
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress jumps from 0 straight to 1 here. Unity reports the fractions in between while
		/// an asynchronous load runs.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public bool allowSceneActivation { get; set; }
	}
}
