// Stand-in for the part of Unity's player that runs scripts: the object registry, messages found by name,
// the lifecycle (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), coroutines, Invoke, Instantiate,
// Destroy and scene loading. Internal; the host drives it through UnityEngine.Hosting.Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Hosting
{
	internal static class Engine
	{
		internal sealed class Invocation { internal MonoBehaviour mb; internal string name; internal float at; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Action> later = new List<Action>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Func<Object>> prefabs = new Dictionary<string, Func<Object>>();
		internal static readonly Dictionary<string, Object> prefabCache = new Dictionary<string, Object>();
		internal static int assetMode, holding, frame;
		internal static string scene, resourcesPath;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static IEnumerable<GameObject> Roots()
		{
			foreach (GameObject g in objects.ToArray()) if (g.tr.parentT == null && !g.destroyed) yield return g;
		}

		// ---- messages ----
		// The most derived declaration wins; a base's method of the same name does not run as well.
		static MethodInfo Find(Type type, string name, int argc)
		{
			var key = (type, name, argc);
			if (methods.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (mi.Name == name && mi.GetParameters().Length == argc) { m = mi; break; }
			return methods[key] = m;
		}

		internal static object Call(Component c, string name, params object[] args)
		{
			if (!(c is MonoBehaviour mb) || c.destroyed) return null;
			MethodInfo m = Find(c.GetType(), name, args.Length) ?? (args.Length > 0 ? Find(c.GetType(), name, 0) : null);
			if (m == null) return null;
			object r;
			try { r = m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
			catch (ArgumentException e) { Report(e); return null; }
			if (r is IEnumerator routine) StartRoutine(mb, routine);
			return r;
		}

		// Like Unity, an exception in a script is logged and the frame goes on; the host keeps a list.
		internal static void Report(Exception e)
		{
			Host.Exceptions.Add(e);
			Console.WriteLine("Exception: " + e);
		}

		internal static void Guard(Action a)
		{
			try { a(); } catch (Exception e) { Report(e); }
		}

		// ---- lifecycle ----
		internal static void Sync(Component c)
		{
			if (c.destroyed || c.go == null || building) return;
			if (!c.awake && c.go.activeInHierarchy)
			{
				c.awake = true;
				c.Awoken();
				Call(c, "Awake");
			}
			bool on = c.awake && c.go.activeInHierarchy && !c.dying && c.IsOn;
			if (on && !c.live) { c.live = true; c.Enabled(); Call(c, "OnEnable"); }
			else if (!on && c.live) { c.live = false; c.Disabled(); Call(c, "OnDisable"); }
			if (c is MonoBehaviour mb && !c.go.activeInHierarchy) StopRoutines(mb);
		}

		internal static void SyncTree(GameObject g)
		{
			if (g == null) return;
			foreach (Component c in g.comps.ToArray()) Sync(c);
			foreach (Transform k in g.tr.kids.ToArray()) SyncTree(k.go);
		}

		internal static void KeepOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.go;
			if (g != null) g.tr.root.go.keep = true;
		}

		internal static void Destroy(Object o)
		{
			// A Transform is skipped silently here, while Unity logs an error saying a Transform
			// component cannot be destroyed.
			if ((object)o == null || o.destroyed || doomed.Contains(o) || o is Transform) return;
			doomed.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				g.dying = true;
				SyncTree(g);
				Bury(g);
				g.tr.parentT?.kids.Remove(g.tr);
				g.tr.parentT = null;
			}
			else if (o is Component c)
			{
				c.dying = true;
				Sync(c);
				if (c.awake) Call(c, "OnDestroy");
				c.destroyed = true;
				c.go.comps.Remove(c);
				Forget(c);
			}
			else o.destroyed = true;
		}

		static void Bury(GameObject g)
		{
			foreach (Component c in g.comps.ToArray()) if (c.awake) Call(c, "OnDestroy");
			foreach (Transform k in g.tr.kids.ToArray()) Bury(k.go);
			foreach (Component c in g.comps) { c.destroyed = true; Forget(c); }
			g.destroyed = true;
			objects.Remove(g);
		}

		static void Forget(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			StopRoutines(mb);
			invokes.RemoveAll(i => i.mb == mb);
		}

		internal static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject g in Roots()) if (!g.keep) DestroyNow(g);
			doomed.RemoveAll(o => o.destroyed);
			scene = name;
			// Like a scene file, a builder sets every field before any script wakes up.
			building = true;
			try { build(); } finally { building = false; }
			foreach (GameObject g in Roots()) SyncTree(g);
		}

		static bool building;

		internal static void Clear()
		{
			foreach (GameObject g in Roots()) DestroyNow(g);
			objects.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear(); later.Clear(); prefabCache.Clear();
			scene = null;
			frame = 0;
		}

		// ---- frame ----
		internal static void Frame()
		{
			frame++;
			Time.Advance(Host.Step);
			Input.BeginFrame();
			Host.RaiseFrame();
			Action[] due = later.ToArray();
			later.Clear();
			foreach (Action a in due) Guard(a);

			var all = new List<Component>();
			foreach (GameObject g in Roots()) Gather(g, all);
			foreach (Component c in all)
				if (c is MonoBehaviour mb && mb.live && !mb.started && !mb.destroyed) { mb.started = true; Call(mb, "Start"); }
			// Only Start and Update are sent to scripts here; Unity also sends FixedUpdate and
			// LateUpdate each frame, and this loop never calls them.
			foreach (Component c in all)
			{
				if (!c.live || c.destroyed) continue;
				if (c is MonoBehaviour mb) { if (mb.started) Call(mb, "Update"); }
				else if (c is Animator a) a.Tick();
			}
			foreach (Invocation i in invokes.ToArray())
				if (i.at <= Time.time && invokes.Remove(i) && !i.mb.destroyed) Call(i.mb, i.name);
			foreach (Coroutine co in routines.ToArray())
				if (!co.done && Ready(co)) Step(co);
			foreach (Coroutine co in routines.ToArray())
				if (!co.done && co.wait is WaitForEndOfFrame) Step(co);
			Object[] dead = doomed.ToArray();
			doomed.Clear();
			foreach (Object o in dead) DestroyNow(o);
			Input.EndFrame();
		}

		static void Gather(GameObject g, List<Component> all)
		{
			if (!g.activeInHierarchy) return;
			all.AddRange(g.comps);
			foreach (Transform k in g.tr.kids) Gather(k.go, all);
		}

		// ---- coroutines ----
		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!mb.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = mb };
			co.stack.Push(routine);
			routines.Add(co);
			Step(co);
			return co;
		}

		static bool Ready(Coroutine co)
		{
			switch (co.wait)
			{
				case WaitForEndOfFrame _: return false;
				case WaitForSeconds _: return Time.time >= co.until && frame > co.frame;
				case Coroutine c: return c.done;
				case WWW w: return w.isDone;
				default: return frame > co.frame;
			}
		}

		// Runs to the next yield; a yielded IEnumerator runs nested at once, its caller going on when it ends.
		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); End(co); return; }
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { End(co); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.wait = y;
				co.frame = frame;
				if (y is WaitForSeconds w) co.until = Time.time + w.seconds;
				return;
			}
		}

		static void End(Coroutine co)
		{
			StopRoutine(co);
			foreach (Coroutine r in routines.ToArray())
				if (r.wait == co && !r.done) Step(r);
		}

		internal static void StopRoutine(Coroutine co)
		{
			co.done = true;
			routines.Remove(co);
		}

		internal static void StopRoutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in routines.ToArray()) if (co.owner == mb) StopRoutine(co);
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Transform parent, (Vector3, Quaternion)? at)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null) return original.Copy();
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			holding++;
			try
			{
				root = CloneTree(src, map);
				foreach (var pair in map)
					if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
				root.name = src.name + "(Clone)";
				if (parent != null) root.tr.SetParent(parent, false);
				else { root.tr.lp = src.tr.position; root.tr.lr = src.tr.rotation; }
				if (at != null) { root.tr.position = at.Value.Item1; root.tr.rotation = at.Value.Item2; }
			}
			finally { holding--; }
			foreach (Object o in map.Values)
				if (o is GameObject g) g.hold = false;
				else ((Component)o).Cloned();
			SyncTree(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name) { self = src.self, layer = src.layer, tag = src.tag };
			if (src.tr is RectTransform) g.tr.ReplaceWith(new RectTransform());
			map[src] = g;
			map[src.tr] = g.tr;
			g.tr.lp = src.tr.lp; g.tr.lr = src.tr.lr; g.tr.ls = src.tr.ls;
			foreach (Component c in src.comps)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				if (c is Behaviour b) ((Behaviour)n).on = b.on;
				g.comps.Add(n);
				map[c] = n;
			}
			foreach (Transform k in src.tr.kids)
			{
				GameObject kc = CloneTree(k.go, map);
				kc.tr.parentT = g.tr;
				g.tr.kids.Add(kc.tr);
			}
			return g;
		}

		// Public and private fields of the script classes and of the stand-in components; the engine's own
		// fields (declared on Object, Component, Behaviour, MonoBehaviour, Transform) and event/delegate
		// fields (never serialized by Unity) are not copied.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Unity copies only serialized fields into a clone, so there a private field without
			// SerializeField, or one marked NonSerialized, keeps its initializer's value. Here
			// those fields are copied too. Any reference that Map passes through unchanged, such
			// as a dictionary or an instance of a plain class, ends up shared by the original and
			// the clone.
			for (Type t = to.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(to, Map(f.GetValue(from), map));
		}

		// References into the original tree point at the clones; arrays and lists are copied.
		static object Map(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case Object o:
					return map.TryGetValue(o, out Object m) ? m : o;
				case Array a:
					var na = (Array)a.Clone();
					for (int i = 0; i < a.Length; i++) na.SetValue(Map(a.GetValue(i), map), i);
					return na;
				case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object x in l) nl.Add(Map(x, map));
					return nl;
				case Events.UnityEvent e:
					return e.Copy();
				default:
					return v;
			}
		}
	}
}
