/*
 * Sets the alpha of every Graphic on a GameObject and its children, inactive ones included,
 * keeping their RGB.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CustomAssets {
	public static class GameObjectExtensions {
		public static void SetAlpha(this GameObject go, float alpha) {
			foreach (Graphic g in go.GetComponentsInChildren<Graphic>(true)) {
				Color c = g.color;
				c.a = alpha;
				g.color = c;
			}
		}
	}
}
