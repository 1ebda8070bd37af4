// Stand-in for Unity's built-in components and assets: renderers, materials, textures (PNG bytes kept),
// sprites, camera, canvas, 2D collider, particle system, audio, the Animator with host-registered states,
// StateMachineBehaviour and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using UnityEngine.Hosting;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, BGRA32 = 14 }

	public class Renderer : Component
	{
		Material mat;
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public Material material { get { return mat ??= new Material(); } set { mat = value; } }
		public Material sharedMaterial { get { return material; } set { mat = value; } }
		// 100 world units per unit of scale (the game's sprites are about 100 pixels at 1 pixel per unit).
		public Bounds bounds => new Bounds(transform.position, Vector3.Scale(transform.lossyScale, new Vector3(100, 100, 0)));
		internal override void Cloned() { if (mat != null) mat = (Material)mat.Copy(); }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
		public Sprite sprite { get; set; }
	}

	public class Material : Object
	{
		public Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture
	{
		byte[] png;

		public Texture2D(int width, int height) { this.width = Math.Max(1, width); this.height = Math.Max(1, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

		// Keeps the bytes of a PNG and reads its size from the IHDR chunk.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G' || Encoding.ASCII.GetString(data, 12, 4) != "IHDR")
				return false;
			width = BE(data, 16);
			height = BE(data, 20);
			png = data;
			return true;
		}

		public byte[] EncodeToPNG() => png ?? (png = BlankPng(width, height));

		static int BE(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];

		// A transparent RGBA image of the given size.
		internal static byte[] BlankPng(int w, int h)
		{
			var s = new MemoryStream();
			s.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
			var ihdr = new byte[13];
			Put(ihdr, 0, (uint)w); Put(ihdr, 4, (uint)h);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(s, "IHDR", ihdr);
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(new byte[(w * 4 + 1) * h]);
			Chunk(s, "IDAT", z.ToArray());
			Chunk(s, "IEND", new byte[0]);
			return s.ToArray();
		}

		static void Put(byte[] b, int i, uint v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			var b = new byte[data.Length + 12];
			Put(b, 0, (uint)data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
			data.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			Put(b, 8 + data.Length, ~crc);
			s.Write(b);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name ?? "" };
	}

	public class TextAsset : Object
	{
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
		public byte[] bytes => Encoding.UTF8.GetBytes(text);
		public override string ToString() => text;
	}

	public class Canvas : Behaviour { }

	public class Collider2D : Behaviour { }

	// The first active camera tagged MainCamera, else one kept outside the scene. Screen and world map one to one.
	public class Camera : Behaviour
	{
		static Camera fallback;
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
				if (fallback == null) fallback = Host.Asset(() => new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>());
				return fallback;
			}
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
	}

	// Alive for a second after Play (it plays on awake, as Unity's default).
	public class ParticleSystem : Component
	{
		float until;
		bool playing;
		public void Play() { playing = true; until = Time.time + 1f; }
		public void Stop() { playing = false; }
		public void Clear() { if (!playing) until = 0; }
		public bool IsAlive() => Time.time < until;
		public bool isPlaying => playing && IsAlive();
		internal override void Awoken() { Play(); }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	// Keeps its state; plays nothing.
	public class AudioSource : Behaviour
	{
		bool playing, paused;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		public bool isPlaying => playing && !paused;
		// Host-side: the clip heard last (Play, PlayDelayed or PlayOneShot), for tests.
		public AudioClip lastPlayed { get; private set; }
		public void Play() { playing = true; paused = false; lastPlayed = clip; }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
	}

	public struct AnimatorStateInfo { }

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	// States come from the host's scene builder (Unity reads them from an animator controller). A state runs
	// for its length on scaled time; when it ends, its actions run, its behaviours get OnStateExit and its
	// event method is sent to the object's scripts. Play/SetTrigger replace the current state without ending it.
	public class Animator : Behaviour
	{
		sealed class State { internal string name; internal float length; internal Action[] actions; internal StateMachineBehaviour[] behaviours; internal string eventMethod; }
		Dictionary<string, State> states = new Dictionary<string, State>();
		State current;
		float elapsed;

		// Host-side entries (what an animator controller holds in Unity).
		public void AddState(string name, float length, params Action[] onEnd)
		{
			states[name] = new State { name = name, length = length, actions = onEnd ?? new Action[0], behaviours = new StateMachineBehaviour[0] };
		}
		public void AddState(string name, float length, StateMachineBehaviour[] behaviours, string eventMethod)
		{
			states[name] = new State { name = name, length = length, actions = new Action[0], behaviours = behaviours ?? new StateMachineBehaviour[0], eventMethod = eventMethod };
		}
		// Host-side: the state playing now, or null.
		public string playingState => current?.name;

		public void Play(string stateName)
		{
			if (!live || !states.TryGetValue(stateName, out State s)) return;
			current = s;
			elapsed = 0;
			foreach (StateMachineBehaviour b in s.behaviours) Engine.Guard(() => b.OnStateEnter(this, default, 0));
		}
		public void SetTrigger(string name) { Play(name); }

		internal void Tick()
		{
			if (current == null) return;
			elapsed += Time.deltaTime;
			if (elapsed < current.length) return;
			State s = current;
			current = null;
			foreach (Action a in s.actions) Engine.Guard(a);
			foreach (StateMachineBehaviour b in s.behaviours) Engine.Guard(() => b.OnStateExit(this, default, 0));
			if (s.eventMethod != null)
				foreach (Component c in gameObject.comps.ToArray()) Engine.Call(c, s.eventMethod);
		}

		internal override void Disabled() { current = null; }
		internal override void Cloned() { current = null; states = new Dictionary<string, State>(states); }
	}
}
