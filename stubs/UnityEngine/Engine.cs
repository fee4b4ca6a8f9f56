// Stand-in for the Unity engine (not rebuilt: objects, messages, time; no renderer, no sound output, no collision detection): messages, lifecycle, destroy, instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static bool building, inFixed;
		internal static double time, level, unscaled, dt, fixedAcc;
		internal static int frames;
		internal static string scene = "", pendingScene;
		static Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		// Methods of that name up the class chain, the most derived one per parameter count.
		internal static MethodInfo[] Find(Type t, string name)
		{
			if (cache.TryGetValue((t, name), out var r)) return r;
			var l = new List<MethodInfo>();
			for (var b = t; b != null && b != typeof(Object); b = b.BaseType)
				foreach (var m in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod && !l.Any(x => x.GetParameters().Length == m.GetParameters().Length)) l.Add(m);
			return cache[(t, name)] = l.ToArray();
		}

		// Calls a message; hasArg: choose the one-parameter form when there is one. IEnumerator results start as coroutines.
		internal static bool Call(Component c, string name, bool hasArg = false, object arg = null)
		{
			var ms = Find(c.GetType(), name);
			if (ms.Length == 0) return false;
			var m = ms.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? ms[0];
			try
			{
				var ps = m.GetParameters();
				var r = m.Invoke(c, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
				if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (Exception x) { LogEx(x); }
			return true;
		}

		internal static void LogEx(Exception x)
		{
			while (x is TargetInvocationException && x.InnerException != null) x = x.InnerException;
			var f = new System.Diagnostics.StackTrace(x).GetFrame(0)?.GetMethod();
			Debug.Write("Exception: " + x.GetType().Name + ": " + x.Message + (f == null ? "" : " (at " + f.DeclaringType?.Name + "." + f.Name + ")"));
		}

		// Brings a component's Awake/OnEnable/OnDisable in line with its object's state.
		internal static void Refresh(Component c)
		{
			if (building || c.dead) return;
			var g = c.go;
			if (g.activeInHierarchy && !c.awoken) { c.awoken = true; Call(c, "Awake"); }
			bool want = g.activeInHierarchy && c.awoken && !c.dead && (!(c is Behaviour b) || b.en);
			if (want && !c.on) { c.on = true; Call(c, "OnEnable"); }
			else if (!want && c.on) { c.on = false; Call(c, "OnDisable"); }
			if (!g.activeInHierarchy && c is MonoBehaviour mb) mb.StopAllCoroutines();
		}

		internal static void RefreshTree(GameObject g)
		{
			foreach (var c in g.comps.ToArray()) Refresh(c);
			foreach (var k in g.transform.kids.ToArray()) RefreshTree(k.go);
		}

		static void Tree(GameObject g, List<GameObject> l) { l.Add(g); foreach (var k in g.transform.kids) Tree(k.go, l); }

		internal static void Kill(Object o)
		{
			if (o.dead) return;
			if (o is GameObject g)
			{
				var l = new List<GameObject>(); Tree(g, l);
				foreach (var x in l) foreach (var c in x.comps.ToArray()) if (c.on) { c.on = false; Call(c, "OnDisable"); }
				foreach (var x in l) foreach (var c in x.comps.ToArray()) if (c.awoken && !c.dead) Call(c, "OnDestroy");
				g.transform.par?.kids.Remove(g.transform);
				foreach (var x in l) { x.dead = true; objects.Remove(x); foreach (var c in x.comps) c.dead = true; }
			}
			else if (o is Transform) Debug.LogError("Can't destroy Transform component.");
			else if (o is Component c)
			{
				if (c.on) { c.on = false; Call(c, "OnDisable"); }
				if (c.awoken) Call(c, "OnDestroy");
				c.dead = true; c.go.comps.Remove(c);
			}
			else o.dead = true;
			foreach (var r in routines) if (r.owner.dead) r.done = true;
		}

		internal static void KillQueued()
		{
			var l = doomed.ToArray(); doomed.Clear();
			foreach (var o in l) Kill(o);
		}

		// Instantiate: copies the hierarchy, its components and their serialized fields; references into the copied hierarchy point at the copies.
		internal static Object Clone(Object orig, Transform parent)
		{
			var src = orig as GameObject ?? ((Component)orig).go;
			var map = new Dictionary<Object, Object>();
			var copy = Copy(src, map);
			copy.name = src.name + "(Clone)";
			if (parent != null) copy.transform.SetParentRaw(parent);
			foreach (var p in map.ToArray())
			{
				if (!(p.Key is Component a) || a is Transform) continue;
				var b = (Component)p.Value;
				if (a is Behaviour ab) ((Behaviour)b).en = ab.en;
				for (var t = a.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
							f.SetValue(b, Remap(f.GetValue(a), map));
			}
			RefreshTree(copy);
			return map[orig];
		}

		static GameObject Copy(GameObject s, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name) { tag = s.tag, self = s.self };
			if (s.transform is RectTransform sr) { g.ToRect(); ((RectTransform)g.transform).sizeDelta = sr.sizeDelta; }
			var t = g.transform; t.localPosition = s.transform.localPosition; t.localRotation = s.transform.localRotation; t.localScale = s.transform.localScale;
			map[s] = g; map[s.transform] = t;
			foreach (var c in s.comps) if (!(c is Transform)) { var n = (Component)Activator.CreateInstance(c.GetType(), true); n.go = g; g.comps.Add(n); map[c] = n; }
			foreach (var k in s.transform.kids) Copy(k.go, map).transform.SetParentRaw(t);
			return g;
		}

		/// <summary>
		/// Anything that is not a Unity object, an array or a generic list comes back as the same
		/// reference. Plain serializable class fields, including those held inside copied arrays,
		/// are therefore shared between the original and the clone. Unity's Instantiate copies them
		/// through serialization instead.
		/// </summary>
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Material mt && !map.ContainsKey(mt)) return new Material { name = mt.name, color = mt.color };
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
			if (v is Array a)
			{
				var r = (Array)a.Clone();
				for (int i = 0; i < r.Length; i++) r.SetValue(Remap(r.GetValue(i), map), i);
				return r;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				var r = (IList)Activator.CreateInstance(v.GetType());
				foreach (var x in l) r.Add(Remap(x, map));
				return r;
			}
			return v;
		}
	}
}
