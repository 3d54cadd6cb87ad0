// Stand-in for DOTween (DG.Tweening): plain tweens advanced each frame by a hidden runner; lets the scripts run.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public class Tween
	{
		internal UnityEngine.Object target;
		internal string property;
		internal float duration, elapsed;
		internal Action<float> apply;
		internal TweenCallback onComplete;
		internal bool active = true;
	}

	public class Tweener : Tween { }

	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class TweenExtensions
	{
		public static void Kill(this Tween t, bool complete = false)
		{
			if (!t.active) return;
			t.active = false;
			if (complete) { t.apply(1); if (t.onComplete != null) t.onComplete(); }
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 from = target.localScale;
			return TweenRunner.Add(target, "scale", duration, k => target.localScale = from + (endValue - from) * k);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
		{
			float from = target.localScale.x;
			return TweenRunner.Add(target, "scale", duration, k => { Vector3 s = target.localScale; s.x = from + (endValue - from) * k; target.localScale = s; });
		}

		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			float from = target.color.a;
			return TweenRunner.Add(target, "alpha", duration, k => { Color c = target.color; c.a = from + (endValue - from) * k; target.color = c; });
		}
	}

	class TweenRunner : MonoBehaviour
	{
		static TweenRunner runner;
		static readonly List<Tween> tweens = new List<Tween>();

		internal static Tweener Add(UnityEngine.Object target, string property, float duration, Action<float> apply)
		{
			// A new tween kills any live tween on the same target and property, with DOScale and
			// DOScaleX sharing "scale"; DOTween itself leaves earlier tweens running unless told
			// to kill them.
			foreach (Tween o in tweens)
				if (o.target == target && o.property == property) o.active = false;
			tweens.RemoveAll(o => !o.active);
			Tweener t = new Tweener { target = target, property = property, duration = duration, apply = apply };
			tweens.Add(t);
			if (runner == null)
			{
				GameObject go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<TweenRunner>();
			}
			return t;
		}

		void Update()
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (!t.active) continue;
				if (t.target == null) { t.active = false; continue; }
				t.elapsed += Time.deltaTime;
				float k = t.duration > 0 ? Mathf.Clamp01(t.elapsed / t.duration) : 1;
				// The curve is always out-quad, DOTween's default ease.
				t.apply(1 - (1 - k) * (1 - k));
				if (k >= 1) { t.active = false; if (t.onComplete != null) t.onComplete(); }
			}
			tweens.RemoveAll(o => !o.active);
		}
	}
}
