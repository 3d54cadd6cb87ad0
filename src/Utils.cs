/*
 * Static helpers for group activation, time formatting, array growth and DOTween show and hide
 * animations. The animation helpers share runs: startTween kills the object's current tweens,
 * records the target state and clears the entry when they finish, so isAt can skip a request the
 * object already meets or is heading toward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CustomAssets;

public static class Utils {
	class TweenRun {
		public bool show;
		public List<Tween> tweens = new List<Tween>();
	}

	static readonly Dictionary<GameObject, TweenRun> runs = new Dictionary<GameObject, TweenRun>();

	public static string FormatSeconds(float seconds) {
		// Negative input counts as 0 and the fraction is dropped: 125.7 floors to 125, giving 2
		// minutes and 5 seconds, "2:05".
		int s = Mathf.FloorToInt(Mathf.Max(0, seconds));
		return string.Format("{0}:{1:00}", s / 60, s % 60);
	}

	public static void SetActive(GameObject[] objects, bool value) {
		foreach (GameObject go in objects)
			go.SetActive(value);
	}

	public static void SetActive<T>(T[] components, bool value) where T : Component {
		foreach (T c in components)
			c.gameObject.SetActive(value);
	}

	public static void SetActive(this Component component, bool value) {
		component.gameObject.SetActive(value);
	}

	public static void AddArrayElement<T>(ref T[] array, T item) {
		Array.Resize(ref array, array.Length + 1);
		array[array.Length - 1] = item;
	}

	public static void playTween(this GameObject go, bool reverse = false, float time = .3f, Action<GameObject> onEnd = null) {
		go.SetActive(true);
		// Starts at the opposite end: playing scales 0 to 1, reverse scales 1 to 0, and the object
		// stays active either way.
		go.transform.localScale = reverse ? Vector3.one : Vector3.zero;
		startTween(go, !reverse, false, time, () => {
			if (onEnd != null)
				onEnd(go);
		});
	}

	public static void setActiveTween(this GameObject go, bool active, bool fade) {
		// With no tween running, showing is already done only if the object is active and fully
		// shown, and hiding only if it is inactive.
		if (isAt(go, active, active ? go.activeSelf && isShown(go, fade) : !go.activeSelf))
			return;
		if (active) {
			if (!go.activeSelf) {
				if (fade)
					go.SetAlpha(0);
				else
					go.transform.localScale = Vector3.zero;
			}
			go.SetActive(true);
			startTween(go, true, fade, .3f, null);
		} else {
			// Deactivates only when this hide completes; a later tween on the object kills it
			// without completing, dropping this deactivation.
			startTween(go, false, fade, .3f, () => go.SetActive(false));
		}
	}

	public static void setVisibleTween(this GameObject go, bool visible) {
		Vector3 scale = go.transform.localScale;
		// Hiding counts as done at zero scale or when inactive, and never deactivates the object,
		// unlike setActiveTween.
		if (isAt(go, visible, visible ? go.activeSelf && scale == Vector3.one : !go.activeSelf || scale == Vector3.zero))
			return;
		go.SetActive(true);
		startTween(go, visible, false, .3f, null);
	}

	// Already in the state asked for, or a tween is heading there.
	static bool isAt(GameObject go, bool show, bool reached) {
		TweenRun run;
		return runs.TryGetValue(go, out run) ? run.show == show : reached;
	}

	static bool isShown(GameObject go, bool fade) {
		if (!fade)
			return go.transform.localScale == Vector3.one;
		foreach (Graphic g in go.GetComponentsInChildren<Graphic>(true)) {
			if (g.color.a < 1)
				return false;
		}
		return true;
	}

	static void startTween(GameObject go, bool show, bool fade, float time, Action onEnd) {
		TweenRun run;
		if (runs.TryGetValue(go, out run)) {
			foreach (Tween t in run.tweens)
				t.Kill();
		}
		run = new TweenRun { show = show };
		if (fade) {
			foreach (Graphic g in go.GetComponentsInChildren<Graphic>(true))
				run.tweens.Add(g.DOFade(show ? 1 : 0, time));
		}
		if (run.tweens.Count == 0)
			run.tweens.Add(go.transform.DOScale(show ? Vector3.one : Vector3.zero, time));
		runs[go] = run;
		// Only the last tween's completion clears the entry and calls onEnd.
		run.tweens[run.tweens.Count - 1].OnComplete(() => {
			runs.Remove(go);
			if (onEnd != null)
				onEnd();
		});
	}
}
