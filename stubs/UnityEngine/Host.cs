// The host's side of the engine stand-in: the part Unity keeps internal (reset, scene and prefab registries,
// the frame loop, input, queries). Used by example/ and tests/; the game's only use is Loom marking its worker
// threads with BeginWork/EndWork, so that fixed-step frames wait for them.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace UnityEngine.Hosting
{
	public static class Host
	{
		public static float Step = 1f / 30f;
		public static event Action OnFrame;
		// Exceptions thrown by scripts (logged and swallowed, as Unity does); tests may check it is empty.
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static bool QuitRequested { get; internal set; }
		public static string CurrentScene => Engine.scene;
		public static Vector3 Acceleration { get; set; }
		public static NetworkReachability Reachability
		{
			get { return Application.internetReachability; }
			set { Application.internetReachability = value; }
		}

		internal static void RaiseFrame() { OnFrame?.Invoke(); }

		public static void Reset(string persistentDataPath, string streamingAssetsPath, string resourcesPath, int seed)
		{
			PlayerPrefs.Save();
			Engine.Clear();
			Time.Reset();
			Input.Reset();
			Acceleration = Vector3.zero;
			Random.InitState(seed);
			Application.persistentDataPath = persistentDataPath;
			Application.streamingAssetsPath = streamingAssetsPath;
			Engine.resourcesPath = resourcesPath;
			PlayerPrefs.Load();
			Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			QuitRequested = false;
			Social.Active = null;
			Exceptions.Clear();
		}

		// What Unity's player does when an application ends: OnApplicationQuit to every script, then the prefs saved.
		public static void End()
		{
			SendToAll("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }
		public static void RegisterPrefab(string path, Func<Object> make) { Engine.prefabs[path] = make; Engine.prefabCache.Remove(path); }

		// Builds a prefab: objects made inside make() are assets, outside the scene (no Awake, no Update, not
		// listed), until Instantiate clones them. Resources.Load does the same for registered prefabs.
		public static T Asset<T>(Func<T> make)
		{
			Engine.assetMode++;
			try { return make(); }
			finally { Engine.assetMode--; }
		}

		// Background work (HTTP and the like) that a frame waits for, so that answers land in the next frame
		// whatever the machine's speed.
		static int busy;
		public static void BeginWork() { Interlocked.Increment(ref busy); }
		public static void EndWork() { Interlocked.Decrement(ref busy); }

		public static void Frame()
		{
			if (!SpinWait.SpinUntil(() => Volatile.Read(ref busy) <= 0, 5000))
				Console.WriteLine("Host: background work still running after 5 s");
			Engine.Frame();
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		public static void Wait(float seconds) { Frames(Math.Max(1, (int)Math.Ceiling(seconds / Step - 1e-4))); }

		public static bool RunUntil(Func<bool> condition, int maxFrames = 3000)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Frame();
			}
			return condition();
		}

		// ---- input ----
		public static void Tap(GameObject go, string method = null)
		{
			if (method != null)
			{
				foreach (Component c in go.comps.ToArray()) Engine.Call(c, method);
				return;
			}
			if (!Touchable(go)) { Debug.LogWarning("Tap: " + go.name + " takes no touch"); return; }
			Input.mousePosition = go.transform.position;
			Input.held = true;
			Send(go, "OnMouseDown");
			Frame();
			Input.held = false;
			Send(go, "OnMouseUp");
			Send(go, "OnMouseUpAsButton");
		}

		public static void Drag(GameObject from, GameObject to)
		{
			if (!Touchable(from)) { Debug.LogWarning("Drag: " + from.name + " takes no touch"); return; }
			Vector3 a = from.transform.position;
			Input.mousePosition = a;
			Input.held = true;
			Send(from, "OnMouseDown");
			const int steps = 6;
			for (int i = 1; i <= steps; i++)
			{
				Input.mousePosition = Vector3.Lerp(a, to.transform.position, i / (float)steps);
				Frame();
			}
			Input.held = false;
			Send(from, "OnMouseUp");
		}

		// A touch reaches an active object, unless all its colliders are disabled.
		static bool Touchable(GameObject go)
		{
			if (go == null || !go.activeInHierarchy) return false;
			Collider2D[] cs = go.GetComponents<Collider2D>();
			return cs.Length == 0 || Array.Exists(cs, c => c.enabled);
		}

		static void Send(GameObject go, string message)
		{
			if (go == null || !go.activeInHierarchy) return;
			foreach (Component c in go.comps.ToArray()) Engine.Call(c, message);
		}

		public static void KeyDown(KeyCode key) { Input.pending.Add(key); }

		public static void SendToAll(string message, params object[] args)
		{
			var all = new List<Component>();
			foreach (GameObject g in Engine.objects.ToArray())
				if (g.activeInHierarchy) all.AddRange(g.comps);
			foreach (Component c in all) if (c.live) Engine.Call(c, message, args);
		}

		// ---- queries ----
		public static GameObject Find(string path)
		{
			string[] parts = path.Split(new[] { '/' }, 2);
			foreach (GameObject g in Engine.Roots())
			{
				if (g.name != parts[0]) continue;
				if (parts.Length == 1) return g;
				Transform t = g.tr.Find(parts[1]);
				if (t != null) return t.go;
			}
			return null;
		}

		public static IEnumerable<GameObject> Roots() => Engine.Roots();

		public static string Show(GameObject root = null)
		{
			var sb = new StringBuilder();
			if (root != null) Show(root, 0, sb);
			else foreach (GameObject g in Engine.Roots()) Show(g, 0, sb);
			return sb.ToString();
		}

		static void Show(GameObject g, int depth, StringBuilder sb)
		{
			if (!g.activeInHierarchy || (g.hideFlags & HideFlags.HideInHierarchy) != 0) return;
			sb.Append(' ', depth * 2).Append(g.name);
			foreach (UI.Text t in g.GetComponents<UI.Text>())
				if (t.enabled) sb.Append(" \"").Append((t.text ?? "").Replace("\n", "\\n")).Append('"');
			sb.Append('\n');
			foreach (Transform k in g.tr.kids) Show(k.go, depth + 1, sb);
		}
	}
}
