// Stand-in for Unity's static services: Time (host frames, never the wall clock), Input (set by the host),
// Debug (console), Application, SystemInfo, Resources, PlayerPrefs (a JSON file in persistentDataPath),
// Social (a local player), WWW (HttpClient off the main thread) and the Android bridge (prints the calls).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine.Hosting;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public class Time
	{
		static float scale = 1;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }

		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			deltaTime = step * scale;
			time += deltaTime;
			unscaledTime += step;
			realtimeSinceStartup += step;
		}
		internal static void Reset() { scale = 1; time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0; frameCount = 0; }
	}

	public class Input
	{
		internal static bool held;
		internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 acceleration => Host.Acceleration;
		public static bool anyKey => held || down.Count > 0;
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		/// <summary>
		/// Only button 0 is ever reported as held here. Unity also reports the right button (1) and
		/// the middle button (2).
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && held;

		internal static void BeginFrame() { down.UnionWith(pending); pending.Clear(); }
		internal static void EndFrame() { down.Clear(); }
		internal static void Reset() { held = false; pending.Clear(); down.Clear(); mousePosition = Vector3.zero; multiTouchEnabled = true; }
	}

	public class Debug
	{
		/// <summary>
		/// Always true here. Unity gives false in a release player.
		/// </summary>
		public static bool isDebugBuild => true;
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public class Application
	{
		public static string persistentDataPath { get; internal set; } = "";
		public static string streamingAssetsPath { get; internal set; } = "";
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static void Quit() { Console.WriteLine("Application.Quit"); Host.QuitRequested = true; }
		/// <summary>
		/// Only prints the URL. Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public class SystemInfo
	{
		// Stable for a machine, like a device's id.
		public static string deviceUniqueIdentifier { get; } =
			Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes("device:" + Environment.MachineName))).ToLowerInvariant();
	}

	public class Resources
	{
		// A prefab registered by the host (made once, outside the scene), else a text asset <path>.json or
		// <path>.txt from the host's resources folder, else null.
		public static Object Load(string path)
		{
			if (Engine.prefabs.TryGetValue(path, out Func<Object> make))
			{
				if (!Engine.prefabCache.TryGetValue(path, out Object o) || o == null)
					Engine.prefabCache[path] = o = Host.Asset(make);
				return o;
			}
			foreach (string ext in new[] { ".json", ".txt" })
			{
				string file = Path.Combine(Engine.resourcesPath ?? "", path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}
		public static T Load<T>(string path) where T : Object => Load(path) as T;
	}

	// Kept in memory; Save (and the host's Reset, like quitting the app) writes PlayerPrefs.json.
	public class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string File => Application.persistentDataPath == "" ? null : Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			if (File == null) return;
			var all = new Dictionary<string, Dictionary<string, object>> { ["int"] = new(), ["float"] = new(), ["string"] = new() };
			foreach (var kv in values) all[kv.Value is int ? "int" : kv.Value is float ? "float" : "string"][kv.Key] = kv.Value;
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(all));
		}

		internal static void Load()
		{
			values.Clear();
			if (File == null || !System.IO.File.Exists(File)) return;
			using JsonDocument doc = JsonDocument.Parse(System.IO.File.ReadAllText(File));
			foreach (JsonProperty kind in doc.RootElement.EnumerateObject())
				foreach (JsonProperty p in kind.Value.EnumerateObject())
					values[p.Name] = kind.Name == "int" ? p.Value.GetInt32() : kind.Name == "float" ? p.Value.GetSingle() : (object)p.Value.GetString();
		}
	}

	public static class Social
	{
		static ISocialPlatform active;
		public static ISocialPlatform Active { get { return active ??= new Local(); } set { active = value; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
	}

	public class WWW
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		volatile bool done;
		byte[] data;
		Texture2D tex;

		public WWW(string url)
		{
			this.url = url;
			Host.BeginWork();
			Task.Run(async () =>
			{
				try { data = await http.GetByteArrayAsync(url); }
				catch (Exception e) { error = e.Message; }
				finally { done = true; Host.EndWork(); }
			});
		}
		public string url { get; }
		public bool isDone => done;
		public string error { get; private set; }
		public byte[] bytes => done ? data : null;
		public string text => bytes == null ? "" : Encoding.UTF8.GetString(data);
		public Texture2D texture
		{
			get
			{
				if (tex == null) { tex = new Texture2D(8, 8); if (bytes != null) tex.LoadImage(data); }
				return tex;
			}
		}
	}

	// Prints what the Java side would be asked; java.io.File.exists answers from the disk.
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string className;
		readonly object[] args;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			this.args = args;
			Console.WriteLine("Android: new " + className + "(" + Join(args) + ")");
		}
		internal AndroidJavaObject(string className) { this.className = className; args = new object[0]; }

		public T Call<T>(string methodName, params object[] args)
		{
			Console.WriteLine("Android: " + className + "." + methodName + "(" + Join(args) + ")");
			if (className == "java.io.File" && methodName == "exists" && this.args.Length > 0 && typeof(T) == typeof(bool))
				return (T)(object)System.IO.File.Exists(this.args[0] as string);
			return Result<T>(className + "." + methodName + "()");
		}
		public void Call(string methodName, params object[] args) { Console.WriteLine("Android: " + className + "." + methodName + "(" + Join(args) + ")"); }
		public T CallStatic<T>(string methodName, params object[] args)
		{
			Console.WriteLine("Android: " + className + "." + methodName + "(" + Join(args) + ")");
			return Result<T>(className + "." + methodName + "()");
		}
		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(string)) return (T)(object)(className + "." + fieldName);
			return Result<T>(className + "." + fieldName);
		}
		/// <summary>
		/// Does nothing here. Unity releases the Java reference on Dispose.
		/// </summary>
		public void Dispose() { }
		public override string ToString() => className;

		// An object result stands for the Java value (so calls on it print too); other results are default.
		static T Result<T>(string what) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(what) : default;
		static string Join(object[] a) => a == null ? "" : string.Join(", ", Array.ConvertAll(a, x => x?.ToString() ?? "null"));
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
