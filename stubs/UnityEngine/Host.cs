// Stand-in for the part of the Unity engine that drives a scene: the frame loop, game time,
// Invoke and coroutines, deferred Destroy, key input and level loads. It is the host's side of
// the stand-in: the start and the tests step frames through it. No renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		static List<Action> later = new List<Action>();
		static readonly HashSet<KeyCode> releasing = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> released = new HashSet<KeyCode>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Seconds of game time one frame takes.</summary>
		public static float FrameTime = 1f / 30f;
		/// <summary>Every line Debug wrote; Echo also prints it.</summary>
		public static readonly List<string> Log = new List<string>();
		public static bool Echo;
		/// <summary>The level Application.LoadLevel asked for, -1 if none.</summary>
		public static int RequestedLevel = -1;
		public static bool QuitRequested;
		/// <summary>The connection is lost: the stand-in servers answer with an error.</summary>
		public static bool Offline;

		/// <summary>The data folder (setting: GAME_DATA_DIR); PlayerPrefs and the stand-ins' stores live there.</summary>
		public static string DataFolder = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "gamedata";

		internal class Pending { public MonoBehaviour owner; public string method; public float at, repeat; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public Coroutine handle; public object wait; public float until; }

		/// <summary>Destroys every object and starts again on the given data folder.</summary>
		public static void Reset(string dataFolder)
		{
			foreach (GameObject go in objects.ToList()) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); invokes.Clear(); later.Clear();
			releasing.Clear(); released.Clear(); Log.Clear();
			RequestedLevel = -1; QuitRequested = false; Offline = false;
			Time.Reset();
			Application.loadedLevel = 0;
			DataFolder = dataFolder;
			PlayerPrefs.Load();
			Resources.UnloadUnusedAssets();
		}

		/// <summary>Destroys every object not kept with DontDestroyOnLoad, for a new level.</summary>
		public static void LoadLevel(int level)
		{
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.dontDestroy).ToList()) DestroyNow(go);
			Application.loadedLevel = level;
			RequestedLevel = -1;
			Time.levelLoadTime = Time.time;
		}

		/// <summary>Runs an action at the start of the next frame, as a network answer would arrive.</summary>
		public static void Later(Action action) { later.Add(action); }

		/// <summary>Input.GetKeyUp(key) is true during the next frame.</summary>
		public static void ReleaseKey(KeyCode key) { releasing.Add(key); }

		/// <summary>The app goes to the background (true) or comes back (false): OnApplicationPause to every active script.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in behaviours.Where(b => b.gameObject.activeInHierarchy).ToList())
			{
				MethodInfo m = FindMethod(b.GetType(), "OnApplicationPause");
				if (m != null) Call(b, m, paused);
			}
		}

		public static void Advance(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end - 1e-4f) Step();
		}

		public static void Step()
		{
			Time.BeginFrame(FrameTime);
			released = new HashSet<KeyCode>(releasing);
			releasing.Clear();
			List<Action> now = later;
			later = new List<Action>();
			foreach (Action a in now) a();

			var live = behaviours.Where(b => !b._destroyed && b.enabled && b.gameObject.activeInHierarchy).ToList();
			foreach (MonoBehaviour b in live)
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Message(b, "Start"); }
			foreach (MonoBehaviour b in live)
				if (b.started && !b._destroyed && b.enabled && b.gameObject.activeInHierarchy) Message(b, "Update");

			foreach (Pending p in invokes.Where(i => i.at <= Time.time + 1e-5f).ToList())
			{
				if (p.repeat > 0) p.at += p.repeat; else invokes.Remove(p);
				if (!p.owner._destroyed) Call(p.owner, FindMethod(p.owner.GetType(), p.method), null, p.method);
			}
			RunRoutines(false);
			foreach (MonoBehaviour b in live)
				if (b.started && !b._destroyed && b.enabled && b.gameObject.activeInHierarchy) Message(b, "LateUpdate");
			RunRoutines(true);
			released.Clear();
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (MonoBehaviour b in behaviours.ToList())
				foreach (Routine r in b.routines.ToList())
				{
					if (!b.routines.Contains(r) || (r.wait is WaitForEndOfFrame) != endOfFrame) continue;
					if (r.wait is Coroutine c && !c.done) continue;
					if (r.wait is CustomYieldInstruction y && y.keepWaiting) continue;
					if (r.wait is WaitForSeconds && Time.time + 1e-5f < r.until) continue;
					Resume(r);
				}
		}

		internal static void Resume(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Debug.LogError(e.ToString()); more = false; }
			if (!more)
			{
				r.owner.routines.Remove(r);
				r.handle.done = true;
				return;
			}
			r.wait = r.body.Current;
			if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
			if (r.wait is IEnumerator nested) r.wait = r.owner.StartCoroutine(nested);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Pending { owner = owner, method = method, at = Time.time + time, repeat = repeat });
		}

		internal static void DestroyNow(Object o)
		{
			if (o._destroyed) return;
			if (o is GameObject go)
			{
				if (go.activeInHierarchy) go.RunActivation(false);
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) Finish(c);
				go.transform.SetParentQuiet(null);
				go._destroyed = true;
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				if (c is Behaviour b && c.gameObject.activeInHierarchy) b.SetLive(false);
				Finish(c);
				c.gameObject.components.Remove(c);
			}
			else o._destroyed = true;
		}

		static void Finish(Component c)
		{
			if (c is Behaviour b && b.awoken) Message(b, "OnDestroy");
			c._destroyed = true;
			if (c is MonoBehaviour mb)
			{
				behaviours.Remove(mb);
				invokes.RemoveAll(i => i.owner == mb);
				mb.routines.Clear();
			}
		}

		/// <summary>Finds a method by name on a type or its bases, private ones included.</summary>
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}

		internal static void Message(Behaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m != null) Call(b, m, null);
		}

		// Calls a script method as the engine does: an exception is logged, not thrown on.
		internal static void Call(Object target, MethodInfo m, object arg, string name = null)
		{
			if (m == null) { Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called."); return; }
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
		}

		internal static string DataFile(string name)
		{
			Directory.CreateDirectory(DataFolder);
			return Path.Combine(DataFolder, name);
		}
	}
}
