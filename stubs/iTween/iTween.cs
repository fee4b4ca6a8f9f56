// Stand-in for the iTween plug-in: an iTween component on the tweened object runs its tweens in Update over scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutCubic, easeOutExpo }

	class Tw { public string kind; public Hashtable args; public float time, t; public EaseType ease; public bool started, dead, local; public Vector3 a, b; public Quaternion q0, q1; }

	readonly List<Tw> tweens = new List<Tw>();

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject go, Hashtable args) => Launch(go, args, "MoveTo");
	public static void MoveBy(GameObject go, Hashtable args) => Launch(go, args, "MoveBy");
	public static void RotateTo(GameObject go, Hashtable args) => Launch(go, args, "RotateTo");
	public static void RotateBy(GameObject go, Hashtable args) => Launch(go, args, "RotateBy");
	public static void ValueTo(GameObject go, Hashtable args) => Launch(go, args, "ValueTo");
	public static void ShakePosition(GameObject go, Vector3 amount, float time) => Launch(go, Hash("amount", amount, "time", time), "Shake");

	// The From kinds set the given value at once and tween back to the original one.
	public static void MoveFrom(GameObject go, Hashtable args)
	{
		var h = Copy(args); var tr = go.transform; bool loc = Local(h);
		Vector3 p = loc ? tr.localPosition : tr.position, f = V(h, "position", p);
		if (loc) tr.localPosition = f; else tr.position = f;
		h["position"] = p;
		Launch(go, h, "MoveTo");
	}

	public static void ScaleFrom(GameObject go, Hashtable args)
	{
		var h = Copy(args); var tr = go.transform; var s = tr.localScale;
		tr.localScale = V(h, "scale", s);
		h["scale"] = s;
		Launch(go, h, "ScaleTo");
	}

	static Hashtable Copy(Hashtable args)
	{
		var h = Hash();
		foreach (DictionaryEntry e in args) h[e.Key] = e.Value;
		return h;
	}

	static bool Local(Hashtable h) => h["islocal"] is bool b && b;
	static float F(Hashtable h, string k, float d) => h.ContainsKey(k) ? Convert.ToSingle(h[k]) : d;
	static Vector3 V(Hashtable h, string k, Vector3 d) => h[k] is Vector3 v ? v : new Vector3(F(h, "x", d.x), F(h, "y", d.y), F(h, "z", d.z));

	static bool Same(Hashtable x, Hashtable y)
	{
		if (x.Count != y.Count) return false;
		foreach (DictionaryEntry e in x) if (!y.ContainsKey(e.Key) || !Equals(y[e.Key], e.Value)) return false;
		return true;
	}

	// A tween of a running kind is dropped when its arguments are the same, else it replaces the running one.
	static void Launch(GameObject go, Hashtable args, string kind)
	{
		var h = Copy(args);
		var it = go.GetComponent<iTween>();
		if (it == null) it = go.AddComponent<iTween>();
		foreach (var o in it.tweens)
		{
			if (o.kind != kind) continue;
			if (Same(o.args, h)) return;
			o.dead = true;
		}
		it.tweens.RemoveAll(o => o.dead);
		var e = h["easetype"];
		it.tweens.Add(new Tw { kind = kind, args = h, time = F(h, "time", 1), t = -F(h, "delay", 0), local = Local(h),
			ease = e is EaseType et ? et : e is string s ? (EaseType)Enum.Parse(typeof(EaseType), s, true) : EaseType.easeOutExpo });
	}

	void Update()
	{
		foreach (var w in tweens.ToArray())
		{
			if (w.dead) continue;
			w.t += Time.deltaTime;
			if (!w.started)
			{
				if (w.t < 0) continue;
				w.t = 0; w.started = true;
				Begin(w);
				Send(w, "onstart", null);
			}
			float p = w.time > 0 ? Mathf.Min(w.t / w.time, 1) : 1;
			Apply(w, p);
			if (w.kind != "ValueTo") Send(w, "onupdate", null);
			if (p < 1) continue;
			Send(w, "oncomplete", null);
			w.dead = true;
			tweens.Remove(w);
		}
	}

	void Begin(Tw w)
	{
		var h = w.args; var tr = transform;
		switch (w.kind)
		{
			case "MoveTo": case "MoveBy":
				w.a = w.local ? tr.localPosition : tr.position;
				w.b = w.kind == "MoveBy" ? w.a + V(h, "amount", Vector3.zero) : V(h, "position", w.a);
				break;
			case "RotateTo":
				w.q0 = w.local ? tr.localRotation : tr.rotation;
				var r = V(h, "rotation", w.q0.eulerAngles);
				w.q1 = Quaternion.Euler(r.x, r.y, r.z);
				break;
			case "RotateBy": w.q0 = tr.localRotation; w.b = V(h, "amount", Vector3.zero) * 360f; break;
			case "ScaleTo": w.a = tr.localScale; w.b = V(h, "scale", w.a); break;
			// Only numeric from and to values work here, while iTween's ValueTo also tweens
			// vectors, colors and rects.
			case "ValueTo": w.a.x = F(h, "from", 0); w.b.x = F(h, "to", 0); break;
			default: w.a = w.local ? tr.localPosition : tr.position; w.b = V(h, "amount", Vector3.zero); break;
		}
	}

	void Apply(Tw w, float p)
	{
		float e = Ease(w.ease, p);
		var tr = transform;
		Vector3 v = w.a + (w.b - w.a) * e;
		switch (w.kind)
		{
			case "RotateTo":
				var q = Quaternion.Slerp(w.q0, w.q1, e);
				if (w.local) tr.localRotation = q; else tr.rotation = q;
				return;
			case "RotateBy": v = w.b * e; tr.localRotation = w.q0 * Quaternion.Euler(v.x, v.y, v.z); return;
			case "ScaleTo": tr.localScale = v; return;
			case "ValueTo": Send(w, "onupdate", v.x); return;
			case "Shake":
				v = w.a;
				// The shake keeps its full amount until the end here, unlike iTween's
				// ShakePosition, which shakes by a diminishing amount over time.
				if (p < 1) v += new Vector3(w.b.x * R(), w.b.y * R(), w.b.z * R());
				break;
		}
		if (w.local) tr.localPosition = v; else tr.position = v;
	}

	static float R() => UnityEngine.Random.Range(-1f, 1f);

	static float Ease(EaseType e, float p)
	{
		float q = 1 - p;
		switch (e)
		{
			case EaseType.linear: return p;
			case EaseType.easeOutCubic: return 1 - q * q * q;
			default: return p >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * p);
		}
	}

	// Messages go to the "...target" object when one is given, else to the tweened object.
	void Send(Tw w, string key, object arg)
	{
		if (!(w.args[key] is string m)) return;
		var g = w.args[key + "target"] as GameObject;
		if (g == null) g = gameObject;
		if (arg == null) g.SendMessage(m, SendMessageOptions.DontRequireReceiver); else g.SendMessage(m, arg, SendMessageOptions.DontRequireReceiver);
	}
}
