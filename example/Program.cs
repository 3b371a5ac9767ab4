// Starts the game on the stand-ins and takes host events as typed lines; see Usage.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	const string Usage = @"Lines (a frame runs after each):
  click NAME                 NGUI click on the object
  send NAME METHOD [ARG...]  SendMessage to the object (several ARGs: the method is called)
  type NAME [TEXT]           the keyboard hands the input field its text
  key KEY                    release a key (escape, a, ...)
  press NAME X Y             touch down on the object at screen point X Y
  drag NAME X Y              move the touch to X Y
  release NAME X Y           lift the touch at X Y
  wait SECONDS               let game time pass
  pause, resume              the app goes to the background, comes back
  net off, net on            the connection is lost, comes back
  show                       what the active labels, sprites and pictured materials show
  quit";

	/// <summary>
	/// Holds the last touch point from press, drag or release. click uses it too, and drag measures
	/// its delta from it.
	/// </summary>
	static Vector2 touch;

	public static void Main(string[] args)
	{
		Host.Echo = true;
		// What the store and Facebook serve this player.
		for (int i = 0; i < 4; i++)
			IAP.Products.Add(new IAPProduct { productId = "product" + (i + 1), price = "HK$" + new[] { 8, 40, 120, 280 }[i] + ".00", currencyCode = "HKD" });
		FB.AccountName = "Mia";
		FB.AccountFriends.Add(new KeyValuePair<string, string>("100002", "Leo"));
		FB.AccountFriends.Add(new KeyValuePair<string, string>("100003", "Ana"));
		// The debug argument starts on level 0, the debug panel; without it the game starts on
		// level 1.
		Scene.Start(Host.DataFolder, args.Contains("debug") ? 0 : 1);
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// Empty entries are dropped, so runs of spaces act as one separator.
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			if (w[0] == "quit") break;
			try { Run(w); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Console.WriteLine(Usage); }
			Scene.Step();
		}
		// Leaving destroys the scene, as quitting the app does (the scripts save on OnDestroy).
		Host.Reset(Host.DataFolder);
	}

	static void Run(string[] w)
	{
		if (w[0] == "wait") { Scene.Advance(Number(w[1])); return; }
		if (w[0] == "show") { Show(); return; }
		if (w[0] == "key") { Host.ReleaseKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); return; }
		if (w[0] == "pause" || w[0] == "resume") { Host.Pause(w[0] == "pause"); return; }
		// net followed by any other word falls through to the command check below and prints
		// Usage.
		if (w[0] == "net" && (w[1] == "off" || w[1] == "on")) { Host.Offline = w[1] == "off"; return; }
		if (!new[] { "click", "send", "type", "press", "drag", "release" }.Contains(w[0])) throw new FormatException();
		GameObject go = Scene.Find(w[1]);
		if (go == null) { Console.WriteLine("no object " + w[1]); return; }
		switch (w[0])
		{
			case "click": UICamera.Click(go, touch); break;
			case "send": Send(go, w[2], w.Skip(3).ToArray()); break;
			// The text is the remaining words joined by single spaces, so "type RegisterName a
			// b" sets "a b".
			case "type": (go.GetComponent<UIInput>() ?? throw new ArgumentException()).text = string.Join(" ", w.Skip(2)); break;
			case "press": touch = Point(w); UICamera.Press(go, touch, true); break;
			// The drag delta is taken from the last point. A press at (100, 100) then a drag to
			// (130, 90) gives (30, -10), and (130, 90) becomes the new touch.
			case "drag": Vector2 to = Point(w); UICamera.Drag(go, to, to - touch); touch = to; break;
			case "release": touch = Point(w); UICamera.Press(go, touch, false); break;
		}
	}

	/// <summary>
	/// The invariant culture reads a dot as the decimal point whatever the system locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static Vector2 Point(string[] w) { return new Vector2(Number(w[2]), Number(w[3])); }

	// SendMessage with the typed arguments as the types the receiving method takes. SendMessage
	// carries one argument, so a method that takes several is called directly.
	static void Send(GameObject go, string method, string[] texts)
	{
		// Only components on go itself are searched, active or not; the filter drops the children
		// that GetComponentsInChildren also returns.
		foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true).Where(b => b.gameObject == go))
			for (Type t = b.GetType(); t != null; t = t.BaseType)
			{
				// Each class level, from the component's own type up through its bases, is matched
				// by name and argument count only. The first match wins.
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == texts.Length);
				if (m == null) continue;
				object[] args = m.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, texts[i], true)
					: Convert.ChangeType(texts[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
				// With no arguments, FirstOrDefault gives null, so SendMessage gets no value.
				if (args.Length > 1) m.Invoke(b, args); else go.SendMessage(method, args.FirstOrDefault());
				return;
			}
		// If no method matched, the message still goes out, with the first text as a string or
		// with no value.
		go.SendMessage(method, texts.FirstOrDefault());
	}

	static void Show()
	{
		foreach (GameObject go in Scene.All().Where(g => g.activeInHierarchy))
		{
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			string text = label != null && label.enabled && label.text != "" ? " \"" + label.text + "\"" : "";
			string name = sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName) ? " [" + sprite.spriteName + "]" : "";
			if (text + name != "") Console.WriteLine("  " + go.name + ":" + text + name);
		}
		// Materials are listed for every MatUse in the scene, whether or not its object is active.
		foreach (MatUse use in Scene.All().Select(g => g.GetComponent<MatUse>()).Where(u => u != null))
			foreach (Material mat in use.mats.Where(m => m.mainTexture != null))
				Console.WriteLine("  " + mat.name + ": picture " + mat.mainTexture.name);
		// Each newline in the Facebook log is indented under its heading.
		if (SocialScript.message != "") Console.WriteLine("  Facebook log:" + SocialScript.message.Replace("\n", "\n    "));
	}
}
