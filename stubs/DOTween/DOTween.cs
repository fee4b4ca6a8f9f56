// Stand-in for DOTween (DG.Tweening): tweens run each frame by a hidden "[DOTween]" runner object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public enum Ease { Linear, OutQuad }
	public enum PathType { Linear }
	public enum PathMode { Ignore }

	public class Tween
	{
		public object id;
		internal object target;
		internal float duration, elapsed;
		internal int loops = 1, done;
		internal bool paused, killed;
		internal Ease ease = Ease.OutQuad;
		internal Action<float> apply;
		internal TweenCallback onUpdate, onComplete;

		public void Play() => paused = false;
		public void Pause() => paused = true;
	}

	public class Tweener : Tween { }

	class DOTweenComponent : MonoBehaviour
	{
		void Update() => DOTween.Step();
	}

	public static class DOTween
	{
		static readonly List<Tween> all = new List<Tween>();
		static DOTweenComponent runner;

		// The runner goes only with an engine reset, and its tweens with it.
		internal static Tweener Run(object target, float duration, Action<float> apply)
		{
			if (runner == null)
			{
				all.Clear();
				var g = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(g);
				runner = g.AddComponent<DOTweenComponent>();
			}
			// Here the id also takes the target, where DOTween leaves a shortcut tween's id null
			// until SetId; IsTweening matches either, so lookups agree.
			var t = new Tweener { target = target, id = target, duration = duration, apply = apply };
			all.Add(t);
			return t;
		}

		internal static void Step()
		{
			foreach (var t in all.ToArray())
			{
				if (t.killed || t.paused) continue;
				if (t.target is UnityEngine.Object o && o == null) { t.killed = true; continue; }
				t.elapsed += Time.deltaTime;
				float p = t.duration > 0 ? Mathf.Min(t.elapsed / t.duration, 1) : 1;
				t.apply(Eval(t.ease, p));
				t.onUpdate?.Invoke();
				if (p < 1) continue;
				if (t.loops < 0 || ++t.done < t.loops) { t.elapsed = 0; continue; }
				t.killed = true;
				t.onComplete?.Invoke();
			}
			all.RemoveAll(t => t.killed);
		}

		internal static void Kill(object target, bool complete)
		{
			foreach (var t in all.ToArray())
			{
				if (t.killed || !Equals(t.target, target)) continue;
				t.killed = true;
				if (!complete) continue;
				t.apply(1);
				t.onComplete?.Invoke();
			}
		}

		static float Eval(Ease e, float p)
		{
			float q = 1 - p;
			return e == Ease.Linear ? p : 1 - q * q;
		}

		// Tweens only the alpha, from getter()'s alpha now to endValue.
		public static Tweener ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration)
		{
			float a = getter().a;
			return Run(null, duration, p => { var c = getter(); c.a = a + (endValue - a) * p; setter(c); });
		}

		public static bool IsTweening(object id) => id != null && all.Exists(t => !t.killed && !t.paused && (Equals(t.id, id) || Equals(t.target, id)));
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform tr, Vector3 endValue, float duration)
		{
			var a = tr.localScale;
			return DOTween.Run(tr, duration, p => tr.localScale = a + (endValue - a) * p);
		}

		public static Tweener DOLocalMoveX(this Transform tr, float endValue, float duration)
		{
			float a = tr.localPosition.x;
			return DOTween.Run(tr, duration, p => { var v = tr.localPosition; v.x = a + (endValue - a) * p; tr.localPosition = v; });
		}

		// Linear path at constant speed from the current localPosition through the waypoints.
		public static Tweener DOLocalPath(this Transform tr, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
		{
			// pathType, pathMode and resolution are ignored in this stub, which always moves along
			// straight segments; DOTween picks the curve from pathType.
			var pts = new List<Vector3> { tr.localPosition };
			pts.AddRange(path);
			float total = 0;
			for (int i = 1; i < pts.Count; i++) total += (pts[i] - pts[i - 1]).magnitude;
			return DOTween.Run(tr, duration, p =>
			{
				float s = p * total;
				for (int i = 1; i < pts.Count; i++)
				{
					var d = pts[i] - pts[i - 1];
					float l = d.magnitude;
					if (s > l && i < pts.Count - 1) { s -= l; continue; }
					tr.localPosition = pts[i - 1] + d * (l > 0 ? Mathf.Min(s / l, 1) : 1);
					return;
				}
			});
		}

		public static void DOKill(this Transform tr, bool complete = false) => DOTween.Kill(tr, complete);
	}
}
