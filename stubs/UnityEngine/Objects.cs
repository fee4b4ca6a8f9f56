// Stand-in for the Unity engine (not rebuilt: objects, messages, time; no renderer, no sound output, no collision detection): objects and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool dead;
		string nm = "";
		public virtual string name { get => nm; set => nm = value; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.dead, bn = (object)b == null || b.dead;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => o is Object x ? this == x : o == null && dead;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public static void Destroy(Object o) { if ((object)o != null && !Engine.doomed.Contains(o)) Engine.doomed.Add(o); }
		public static void DestroyImmediate(Object o) { if ((object)o != null) Engine.Kill(o); }
		public static void DontDestroyOnLoad(Object o) { var g = o as GameObject ?? (o as Component)?.gameObject; if (g != null) g.transform.root.gameObject.keep = true; }
		public static Object FindObjectOfType(Type t) => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).FirstOrDefault(t.IsInstanceOfType);
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null);
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool self = true, keep;
		public string tag = "Untagged";
		public Transform transform { get; internal set; }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.go = this; comps.Add(transform);
			Engine.objects.Add(this);
			foreach (var t in components) AddComponent(t);
		}
		public GameObject gameObject => this;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && !dead && (transform.par == null || transform.par.go.activeInHierarchy);
		public void SetActive(bool v) { if (self == v) return; self = v; Engine.RefreshTree(this); }
		/// <summary>
		/// An undefined tag just compares false in this stub, while Unity reports an error for a
		/// tag that is not defined.
		/// </summary>
		public bool CompareTag(string t) => tag == t;
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			if (typeof(Transform).IsAssignableFrom(t)) { if (t == typeof(RectTransform)) ToRect(); return transform; }
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = this; comps.Add(c);
			if (c is UI.Graphic) ToRect();
			Engine.Refresh(c);
			return c;
		}
		internal void ToRect()
		{
			var t = transform; if (t is RectTransform) return;
			var r = new RectTransform { go = this, par = t.par, kids = t.kids, localPosition = t.localPosition, localRotation = t.localRotation, localScale = t.localScale };
			foreach (var k in r.kids) k.par = r;
			if (r.par != null) r.par.kids[r.par.kids.IndexOf(t)] = r;
			comps[comps.IndexOf(t)] = r; transform = r; t.dead = true;
		}
		public T GetComponent<T>() { foreach (var c in comps) if (c is T x) return x; return default; }
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(this, includeInactive, l); return l.ToArray(); }
		static void Collect<T>(GameObject g, bool inc, List<T> l)
		{
			if (!inc && !g.activeInHierarchy) return;
			l.AddRange(g.comps.OfType<T>());
			foreach (var k in g.transform.kids) Collect(k.go, inc, l);
		}
		public void SendMessage(string method, object arg = null, SendMessageOptions o = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			bool found = false;
			foreach (var c in comps.OfType<MonoBehaviour>().ToArray()) found |= Engine.Call(c, method, arg != null, arg);
			if (!found && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}
		public void SendMessage(string method, SendMessageOptions o) => SendMessage(method, null, o);
		/// <summary>
		/// An undefined tag simply gives null here, where Unity throws a UnityException for a tag
		/// that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, on, started;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public bool CompareTag(string t) => go.tag == t;
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		internal bool en = true;
		public bool enabled { get => en; set { if (en == value) return; en = value; Engine.Refresh(this); } }
		public bool isActiveAndEnabled => en && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Launch(routine, null);
		public Coroutine StartCoroutine(string method, object arg = null)
		{
			var m = Engine.Find(GetType(), method).FirstOrDefault();
			if (m == null) { Debug.LogError("Coroutine '" + method + "' couldn't be started!"); return null; }
			return Launch(m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }) as IEnumerator, method);
		}
		Coroutine Launch(IEnumerator e, string method)
		{
			if (!go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!"); return null; }
			var c = new Coroutine { owner = this, method = method };
			c.stack.Push(e); Engine.routines.Add(c); c.Step();
			return c;
		}
		public void StopCoroutine(string method) { foreach (var c in Engine.routines) if (c.owner == this && c.method == method) c.done = true; }
		public void StopAllCoroutines() { foreach (var c in Engine.routines) if (c.owner == this) c.done = true; }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float s; public WaitForSeconds(float seconds) { s = seconds; } }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner; internal string method;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal double until; internal Coroutine wait; internal bool done; internal int frame = -1;
		internal void Step()
		{
			if (done) return;
			if (owner.dead || !owner.go.activeInHierarchy) { done = true; return; }
			if (wait != null && !wait.done || Engine.time < until - 1e-6) return;
			wait = null; frame = Time.frameCount;
			while (!done)
			{
				var e = stack.Peek(); bool more;
				try { more = e.MoveNext(); } catch (Exception x) { Engine.LogEx(x); done = true; return; }
				if (!more) { stack.Pop(); done = stack.Count == 0; continue; }
				var y = e.Current;
				if (y is IEnumerator n) { stack.Push(n); continue; }
				if (y is WaitForSeconds w) until = Engine.time + w.s;
				else if (y is Coroutine c) wait = c;
				return;
			}
		}
	}
}
