// Stand-in for the Unity engine's services that the scripts call: time, screen, input, log,
// application, saved preferences, resources, device info, and plain components (camera, collider,
// audio, particles, animation) that keep their state with no renderer or sound device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, realtimeSinceStartup;
		public static float timeScale = 1f;
		internal static float levelLoadTime;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }

		internal static void BeginFrame(float frame)
		{
			deltaTime = frame * timeScale;
			time += deltaTime;
			realtimeSinceStartup += frame;
		}
		internal static void Reset() { time = deltaTime = realtimeSinceStartup = levelLoadTime = 0; timeScale = 1; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size here, unlike Unity, which reports the real display's resolution.
		/// </summary>
		public static int width = 1024, height = 600;
		public static int sleepTimeout;
	}

	/// <summary>
	/// Only three keys here; Unity's KeyCode has many more.
	/// </summary>
	public enum KeyCode { None, Escape, A }

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key) { return Host.released.Contains(key); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public static class Debug
	{
		/// <summary>
		/// Always true here, unlike Unity, where it is true only in the editor and in development
		/// builds.
		/// </summary>
		public static bool isDebugBuild = true;
		public static void Log(object message) { Write(message); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }
		static void Write(object message)
		{
			Host.Log.Add(message + "");
			if (Host.Echo) Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		public static bool isPlaying = true;
		/// <summary>
		/// Only records the index for the host here, unlike Unity, which loads the level.
		/// </summary>
		public static void LoadLevel(int index) { Host.RequestedLevel = index; }
		public static void Quit() { PlayerPrefs.Save(); Host.QuitRequested = true; }
	}

	/// <summary>Saved preferences, kept in playerprefs.json in the data folder; Save writes it.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();

		internal static void Load()
		{
			string file = Path.Combine(Host.DataFolder, "playerprefs.json");
			values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
		}
		public static void Save() { File.WriteAllText(Host.DataFile("playerprefs.json"), JsonSerializer.Serialize(values)); }

		static void Set(string key, object value) { values[key] = JsonSerializer.SerializeToElement(value); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			return values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			return values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}
		public static bool HasKey(string key) { return values.ContainsKey(key); }
	}

	/// <summary>Loads Resources/NAME.json beside the binary: "$type" names the asset class, the other keys are its fields.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			if (!loaded.TryGetValue(path, out Object asset))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
				if (!File.Exists(file)) return null;
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
				{
					string typeName = doc.RootElement.GetProperty("$type").GetString();
					Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName) ?? a.GetType("UnityEngine." + typeName)).First(x => x != null);
					asset = (Object)Read(doc.RootElement, t);
				}
				asset.name = Path.GetFileName(path);
				loaded[path] = asset;
			}
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		/// <summary>
		/// Forgets every cached asset here, so the next Load builds a new object; Unity frees only
		/// assets nothing uses.
		/// </summary>
		public static void UnloadUnusedAssets() { loaded.Clear(); }

		static object Read(JsonElement e, Type t)
		{
			if (e.ValueKind == JsonValueKind.Null) return null;
			if (t == typeof(string)) return e.GetString();
			if (t == typeof(bool)) return e.GetBoolean();
			if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt32());
			if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var list = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
				foreach (JsonElement x in e.EnumerateArray()) list.Add(Read(x, item));
				if (!t.IsArray) return list;
				Array a = Array.CreateInstance(item, list.Count);
				list.CopyTo(a, 0);
				return a;
			}
			object o = Activator.CreateInstance(t, true);
			foreach (JsonProperty p in e.EnumerateObject())
			{
				FieldInfo f = t.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f != null) f.SetValue(o, Read(p.Value, f.FieldType));
			}
			return o;
		}
	}

	public static class SystemInfo
	{
		/// <summary>
		/// A fixed name here, unlike Unity, which reports the device's model.
		/// </summary>
		public static string deviceModel = "Stand-in device";
		/// <summary>Made once and kept in the data folder.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string file = Host.DataFile("device-id");
				if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N"));
				return File.ReadAllText(file);
			}
		}
	}

	public class ScriptableObject : Object
	{
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	/// <summary>A coroutine that yields one waits while keepWaiting is true.</summary>
	public abstract class CustomYieldInstruction : System.Collections.IEnumerator
	{
		public abstract bool keepWaiting { get; }
		object System.Collections.IEnumerator.Current { get { return null; } }
		bool System.Collections.IEnumerator.MoveNext() { return keepWaiting; }
		void System.Collections.IEnumerator.Reset() { }
	}

	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat { ARGB32, RGB24, RGBA32 }

	public class Texture2D : Texture
	{
		Color[] pixels = new Color[0];
		Texture2D() { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		/// <summary>
		/// The format and mipmap arguments are ignored here; Unity honours them.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		/// <summary>No renderer draws here, so the screen reads back blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		/// <summary>A real PNG of the texture's pixels (RGBA, no filter).</summary>
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					foreach (float v in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)Mathf.Clamp(Mathf.RoundToInt(v * 255), 0, 255));
				}
			}
			var zipped = new MemoryStream();
			using (var z = new System.IO.Compression.ZLibStream(zipped, System.IO.Compression.CompressionLevel.Fastest, true)) raw.WriteTo(z);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var head = new List<byte>();
			head.AddRange(BigEndian(width)); head.AddRange(BigEndian(height));
			head.AddRange(new byte[] { 8, 6, 0, 0, 0 });
			Chunk(png, "IHDR", head.ToArray());
			Chunk(png, "IDAT", zipped.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
		static uint Crc(byte[] data)
		{
			uint c = 0xFFFFFFFF;
			foreach (byte b in data)
			{
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return ~c;
		}
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(BigEndian(data.Length));
			s.Write(body);
			s.Write(BigEndian((int)Crc(body)));
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1f;
		/// <summary>
		/// Enabled is not checked here, unlike Unity, which gives the first enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }
		/// <summary>An orthographic view centred on the camera: orthographicSize world units fill half the screen height.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			// The camera's rect and rotation are ignored here; Unity takes both into account.
			float unit = Screen.height / 2f / orthographicSize;
			Vector3 d = p - transform.position;
			return new Vector3(Screen.width / 2f + d.x * unit, Screen.height / 2f + d.y * unit, d.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class AudioClip : Object { }

	/// <summary>Keeps what it was told to play; there is no sound device.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool isPlaying { get; private set; }
		public AudioClip lastPlayed;
		/// <summary>
		/// isPlaying stays true until Stop here, unlike Unity, where it turns false when the clip
		/// ends.
		/// </summary>
		public void Play() { isPlaying = true; lastPlayed = clip; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		/// <summary>
		/// volumeScale is ignored here; Unity scales the clip's loudness by it.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) { lastPlayed = c; }
	}

	public class ParticleSystem : Component
	{
		public float playbackSpeed = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		public bool Play() { isPlaying = true; return true; }
		/// <summary>
		/// The name is ignored and the result is always true here; Unity plays the named clip and
		/// gives false when it cannot.
		/// </summary>
		public bool Play(string animation) { return Play(); }
		public void Stop() { isPlaying = false; }
	}
}
