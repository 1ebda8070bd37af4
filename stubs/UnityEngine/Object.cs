// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform,
// RectTransform, the coroutine types and RequireComponent. The lifecycle itself lives in Hosting/Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public string name
		{
			get { return this is Component c && c.go != null ? c.go.name : _name; }
			set { if (this is Component c && c.go != null) c.go.name = value; else _name = value; }
		}
		public HideFlags hideFlags { get; set; }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target) { Engine.KeepOnLoad(target); }
		public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
			=> (T)Engine.Clone(original, null, (position, rotation));
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (T t in FindObjectsOfType<T>()) return t;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (GameObject g in Engine.objects.ToArray())
				if (g.activeInHierarchy)
				{
					if (g is T tg) list.Add(tg);
					foreach (Component c in g.comps) if (c is T t && !c.destroyed) list.Add(t);
				}
			return list.ToArray();
		}

		internal Object Copy() { Object o = (Object)MemberwiseClone(); o.destroyed = false; return o; }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other == null ? destroyed : other is Object o && this == o;
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		/// <summary>
		/// Gives the bare type name, as in "Player (GameObject)". Unity prints the full name, as in
		/// "Player (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() => name + " (" + GetType().Name + ")";
	}

	public sealed class GameObject : Object
	{
		internal Transform tr;
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, asset, hold, dying, keep;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			asset = Engine.assetMode > 0;
			hold = Engine.holding > 0;
			tr = new Transform { go = this };
			comps.Add(tr);
			if (!asset) Engine.objects.Add(this);
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		/// <summary>
		/// Any integer is kept here. Unity accepts only layers 0 to 31 and logs an error for
		/// others.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag here. Unity throws for a tag that is not defined in its
		/// tag manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => self;
		public bool activeInHierarchy => !destroyed && !dying && !asset && !hold && self && (tr.parentT == null || tr.parentT.go.activeInHierarchy);
		internal bool ActiveChain => self && (tr.parentT == null || tr.parentT.go.ActiveChain);

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Engine.SyncTree(this);
		}

		public T GetComponent<T>() { foreach (Component c in comps) if (c is T t && !c.destroyed) return t; return default; }
		public Component GetComponent(Type type) { foreach (Component c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
		public T[] GetComponents<T>() { var l = new List<T>(); foreach (Component c in comps) if (c is T t && !c.destroyed) l.Add(t); return l.ToArray(); }
		public T GetComponentInChildren<T>() { var a = GetComponentsInChildren<T>(); return a.Length > 0 ? a[0] : default; }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}
		static void Collect<T>(GameObject g, List<T> list, bool inactive)
		{
			if (!inactive && !g.ActiveChain) return;
			foreach (Component c in g.comps) if (c is T t && !c.destroyed) list.Add(t);
			foreach (Transform k in g.tr.kids) Collect(k.go, list, inactive);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return tr;
			if (type == typeof(RectTransform))
			{
				if (!(tr is RectTransform)) tr.ReplaceWith(new RectTransform());
				return tr;
			}
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { r.m_Type0, r.m_Type1 })
					if (need != null && !need.IsAbstract && GetComponent(need) == null) AddComponent(need);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			Engine.Sync(c);
			return c;
		}

		public void SendMessage(string methodName) { foreach (Component c in comps.ToArray()) Engine.Call(c, methodName); }

		public static GameObject Find(string name)
		{
			if (name.Contains("/")) { GameObject g = Host.Find(name.TrimStart('/')); return g != null && g.activeInHierarchy ? g : null; }
			foreach (GameObject g in Engine.objects) if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awake, live, dying;

		public GameObject gameObject => go;
		public Transform transform => go?.tr;
		public string tag { get => go.tag; set => go.tag = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName) { go.SendMessage(methodName); }

		// Engine hooks for the stand-in components (not Unity messages).
		internal virtual bool IsOn => true;
		internal virtual void Awoken() { }
		internal virtual void Enabled() { }
		internal virtual void Disabled() { }
		internal virtual void Cloned() { }
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled { get { return on; } set { if (on == value) return; on = value; Engine.Sync(this); } }
		public bool isActiveAndEnabled => live;
		internal override bool IsOn => on;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) Engine.StopRoutine(routine); }
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.routines.ToArray()) if (c.owner == this && c.stack.ToArray()[^1] == routine) Engine.StopRoutine(c);
		}
		public void StopAllCoroutines() { Engine.StopRoutines(this); }
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { mb = this, name = methodName, at = Time.time + time }); }
		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.mb == this); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.mb == this && i.name == methodName); }
		public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.mb == this && i.name == methodName);
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> kids = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public Transform root => parentT == null ? this : parentT.root;
		public int childCount => kids.Count;
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, while Unity
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) => kids[index];
		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return parentT == null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 w = lp + lr * Vector3.Scale(ls, p);
			return parentT == null ? w : parentT.TransformPoint(w);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentT != null) p = parentT.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(lr) * (p - lp), ls);
		}
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == null) p = null;
			if ((object)p == parentT) return;
			Vector3 wp = position, wsc = lossyScale;
			Quaternion wr = rotation;
			parentT?.kids.Remove(this);
			parentT = p;
			p?.kids.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				ls = p == null ? wsc : Div(wsc, p.lossyScale);
			}
			Engine.SyncTree(go);
		}

		// Finds a child by name, or a path "a/b" below this transform (inactive children too).
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform k in t.kids) if (k.go.name == part) { next = k; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string n) => Find(n);
		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();

		// AddComponent<RectTransform>() swaps the transform for a RectTransform, as Unity does.
		internal void ReplaceWith(Transform t)
		{
			t.go = go; t.parentT = parentT; t.lp = lp; t.lr = lr; t.ls = ls; t.awake = awake; t.live = live;
			t.kids.AddRange(kids);
			foreach (Transform k in kids) k.parentT = t;
			if (parentT != null) parentT.kids[parentT.kids.IndexOf(this)] = t;
			go.comps[go.comps.IndexOf(this)] = t;
			go.tr = t;
			destroyed = true;
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// Only sizeDelta is given, as a plain property. Unity's anchors, pivot and rect are
		/// absent, and setting it here resizes nothing.
		/// </summary>
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
}
