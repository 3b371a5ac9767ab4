// The engine's part of starting the game: what Unity would do with the game's two scenes. It
// builds their objects with the game's real classes, wires the inspector fields as the scenes
// would, activates them (Awake, OnEnable) and runs the frame loop through Host.
// Level 0 is the debug panel, level 1 the game (menu and play field in one scene).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scene
{
	static readonly List<GameObject> roots = new List<GameObject>();
	static readonly List<GameObject> pending = new List<GameObject>();

	/// <summary>Starts afresh on a data folder: builds the level and runs its first frame.</summary>
	public static void Start(string dataFolder, int level = 1)
	{
		Host.Reset(dataFolder);
		roots.Clear();
		Host.LoadLevel(level);
		Build(level);
		Step();
	}

	/// <summary>Builds a level's objects and activates them, as loading the scene does.</summary>
	public static void Build(int level)
	{
		if (level == 0) BuildDebug(); else BuildGame();
		foreach (GameObject root in pending) root.SetActive(true);
		pending.Clear();
	}

	/// <summary>One frame; a level that Application.LoadLevel asked for is loaded after it.</summary>
	public static void Step()
	{
		Host.Step();
		if (Host.RequestedLevel >= 0)
		{
			int level = Host.RequestedLevel;
			Host.LoadLevel(level);
			Build(level);
		}
	}

	public static void Advance(float seconds)
	{
		float end = Time.time + seconds;
		while (Time.time < end - 1e-4f) Step();
	}

	/// <summary>The object of that name, inactive ones too (an active one first).</summary>
	public static GameObject Find(string name)
	{
		List<GameObject> all = All().Where(g => g.name == name).ToList();
		return all.FirstOrDefault(g => g.activeInHierarchy) ?? all.FirstOrDefault();
	}

	public static T Get<T>(string name) where T : Component
	{
		GameObject go = Find(name);
		return go == null ? null : go.GetComponent<T>();
	}

	/// <summary>Every object of the built levels, depth first.</summary>
	public static IEnumerable<GameObject> All()
	{
		var stack = new Stack<Transform>(roots.Where(r => r != null).Select(r => r.transform).Reverse());
		while (stack.Count > 0)
		{
			Transform t = stack.Pop();
			yield return t.gameObject;
			for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
		}
	}

	// ---- building blocks -------------------------------------------------------------------

	// A scene root, kept inactive until the whole level is built.
	static GameObject Root(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		roots.Add(go);
		pending.Add(go);
		return go;
	}

	static GameObject Obj(string name, GameObject parent, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		if (!active) go.SetActive(false);
		return go;
	}

	static GameObject Obj(string name, GameObject parent, Vector3 pos, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		go.transform.localPosition = pos;
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(GameObject go, string spriteName)
	{
		UISprite sprite = go.GetComponent<UISprite>() ?? go.AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	static UISprite Sprite(string name, GameObject parent, string spriteName)
	{
		return Sprite(Obj(name, parent), spriteName);
	}

	// A button: a collider for the touch, and a UIButtonMessage per (target, function) pair.
	static GameObject Button(string name, GameObject parent, params object[] targetsAndFunctions)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Collider>();
		for (int i = 0; i < targetsAndFunctions.Length; i += 2)
			Msg(go, (GameObject)targetsAndFunctions[i], (string)targetsAndFunctions[i + 1]);
		return go;
	}

	static UIButtonMessage Msg(GameObject button, GameObject target, string function)
	{
		UIButtonMessage msg = button.AddComponent<UIButtonMessage>();
		msg.target = target;
		msg.functionName = function;
		return msg;
	}

	// A menu panel: shown at y 0, or hidden (parked above y 2000 and inactive).
	static UIPanelControl Panel(string name, GameObject parent, bool shown)
	{
		GameObject go = Obj(name, parent, new Vector3(0, shown ? 0 : 3000, 0), shown);
		return go.AddComponent<UIPanelControl>();
	}

	static UIPanelBotton Switch(GameObject button, UIPanelControl hide, UIPanelControl show)
	{
		UIPanelBotton b = button.AddComponent<UIPanelBotton>();
		b.uipb_HidePanel = hide;
		b.uipb_ShowPanel = show;
		return b;
	}

	static EscapeSet Escape(GameObject go, GameObject escapeObject, string escapeMethod)
	{
		EscapeSet e = go.AddComponent<EscapeSet>();
		e.usedGameData = gameData;
		e.escapeObject = escapeObject;
		e.escapeMethod = escapeMethod;
		return e;
	}

	// Tweens sit disabled in a scene until a script plays them.
	static T Tween<T>(GameObject go, float duration = 0.5f) where T : UITweener
	{
		T t = go.AddComponent<T>();
		t.duration = duration;
		t.enabled = false;
		return t;
	}

	static TweenPosition Move(GameObject go, Vector3 from, Vector3 to, float duration = 0.5f)
	{
		TweenPosition t = Tween<TweenPosition>(go, duration);
		t.from = from;
		t.to = to;
		return t;
	}

	static TweenScale Scale(GameObject go, Vector3 from, Vector3 to, float duration = 0.5f)
	{
		TweenScale t = Tween<TweenScale>(go, duration);
		t.from = from;
		t.to = to;
		return t;
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static ParticleSystem Particle(string name, GameObject parent)
	{
		return Obj(name, parent, false).AddComponent<ParticleSystem>();
	}

	// The flying effect of an unlock: a RandomInCricle with its TweenPosition, hidden until used.
	static RandomInCricle Circle(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent, false);
		Tween<TweenPosition>(go);
		return go.AddComponent<RandomInCricle>();
	}

	static string Cap(string s)
	{
		return char.ToUpper(s[0]) + s.Substring(1);
	}
}
