// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): it only lets the game's scripts run, with no renderer. Lifecycle messages are
// found by reflection, as Unity finds them; the frame loop lives in Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool _destroyed;
		internal bool _destroyQueued;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && _destroyed); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Uses the bare type name, as in "Cube (GameObject)", unlike Unity, which writes the
		/// namespace-qualified type, "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>As in Unity, the object goes at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (IsNull(obj) || obj._destroyQueued) return;
			obj._destroyQueued = true;
			Host.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.dontDestroy = true;
		}

		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return Clone(go);
			Component c = (Component)original;
			GameObject copy = Clone(c.gameObject);
			return copy.components[c.gameObject.components.IndexOf(c)];
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			// Only components are searched, so FindObjectsOfType<GameObject>() gives an empty
			// array here, unlike Unity, which returns the active game objects.
			return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}

		// Clones a hierarchy; references inside it are pointed at the clone's own parts.
		static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component src && !(src is Transform))
					CopyFields(src, (Component)pair.Value, map);
			copy.RunActivation(true);
			return copy;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go.tag = src.tag;
			go.activeSelf_ = src.activeSelf;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			if (parent != null) go.transform.SetParentQuiet(parent);
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(nc);
				if (c is Behaviour b) ((Behaviour)nc).enabledField = b.enabledField;
				map[c] = nc;
			}
			foreach (Transform child in src.transform.children.ToList())
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(dst, CloneValue(f.GetValue(src), map));
				}
		}

		static object CloneValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a)
			{
				Array na = (Array)a.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map), i);
				return na;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				IList nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) nl.Add(CloneValue(e, map));
				return nl;
			}
			// Other references, such as an instance of a plain serializable class, are shared with
			// the original here, unlike Unity, which gives the clone its own copy.
			return v;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool dontDestroy;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy
		{
			get { return activeSelf_ && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb) Host.behaviours.Add(mb);
		}

		public void SetActive(bool value)
		{
			if (activeSelf_ == value) return;
			bool was = activeInHierarchy;
			activeSelf_ = value;
			if (was != activeInHierarchy) RunActivation(activeInHierarchy);
		}

		// Awake/OnEnable (or OnDisable) down the tree, for every part whose activity changed.
		internal void RunActivation(bool active)
		{
			if (active && !activeInHierarchy) return;
			foreach (Component c in components.ToList())
				if (c is Behaviour b) b.SetLive(active);
			foreach (Transform child in transform.children.ToList())
				if (child.gameObject.activeSelf_) child.gameObject.RunActivation(active);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is Behaviour b && activeInHierarchy) b.SetLive(true);
			return c;
		}

		public T GetComponent<T>() { return components.Where(c => !c._destroyed).OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c._destroyed && type.IsInstanceOfType(c)); }

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool inactive, List<T> list)
		{
			if (!inactive && !go.activeInHierarchy) return;
			list.AddRange(go.components.Where(c => !c._destroyed).OfType<T>());
			foreach (Transform child in go.transform.children) Collect(child.gameObject, inactive, list);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToList())
				{
					if (!(c is MonoBehaviour) || c._destroyed) continue;
					MethodInfo m = Host.FindMethod(c.GetType(), methodName);
					if (m == null) continue;
					received = true;
					Host.Call(c, m, value);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag just yields an empty array here, unlike Unity, which throws for a
			// tag not defined in the project.
			return Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
		/// <summary>
		/// Matches whole names only, so a path such as "Parent/Child" finds nothing here, unlike
		/// Unity, which follows such a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
		/// defined.
		/// </summary>
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		internal bool awoken, live, started;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (awoken && gameObject.activeInHierarchy) Host.Message(this, value ? "OnEnable" : "OnDisable");
			}
		}

		// The object became active (Awake once, then OnEnable) or inactive (OnDisable).
		internal void SetLive(bool on)
		{
			if (on == live) return;
			live = on;
			if (on && !awoken) { awoken = true; Host.Message(this, "Awake"); }
			if (!enabledField || _destroyed) return;
			Host.Message(this, on ? "OnEnable" : "OnDisable");
			if (!on && this is MonoBehaviour mb) mb.routines.Clear();
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Host.Routine> routines = new List<Host.Routine>();

		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
		public bool IsInvoking() { return Host.invokes.Any(i => i.owner == this); }
		public bool IsInvoking(string methodName) { return Host.invokes.Any(i => i.owner == this && i.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// Starts even on an inactive object, unlike Unity, which logs an error and does not
			// start the coroutine.
			var r = new Host.Routine { owner = this, body = routine, handle = new Coroutine() };
			routines.Add(r);
			Host.Resume(r);
			return r.handle;
		}
		public void StopAllCoroutines() { routines.Clear(); }
	}

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return _parent; }
			// The local position is kept, so the world position moves with the new parent, unlike
			// Unity's parent setter, which keeps the world position.
			set
			{
				bool was = gameObject.activeInHierarchy;
				SetParentQuiet(value);
				if (was != gameObject.activeInHierarchy) gameObject.RunActivation(!was);
			}
		}
		internal void SetParentQuiet(Transform p)
		{
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
		}

		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position
		{
			// World position is only the sum of local positions up the tree, ignoring the parent
			// rotation and scale that Unity applies.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
		/// <summary>
		/// Adds to the local position unrotated, unlike Unity, whose Translate moves along the
		/// object's own axes by default.
		/// </summary>
		public void Translate(Vector3 translation) { localPosition += translation; }
	}

	public sealed class Coroutine { internal bool done; }
}
