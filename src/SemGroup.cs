/*
 * Cycles through groups of traffic lights in turn. The current group goes green for 5 seconds,
 * yellow for 4, then red, and the next group takes over, wrapping after the last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SemGroup : MonoBehaviour {
	[System.Serializable]
	public class SemaphorContainer {
		public SemBase[] semBaseArray;
		/// <summary>
		/// Not serialized, so these durations stay fixed and never show in the inspector.
		/// </summary>
		internal float yellowTime = 4, greenTime = 5;
	}

	public SemaphorContainer[] sContArray;

	public int index;

	void OnEnable() {
		StartCoroutine(mUpdate());
	}

	void OnDisable() {
		StopAllCoroutines();
	}

	IEnumerator mUpdate() {
		while (enabled) {
			setSem(1);
			yield return new WaitForSeconds(sContArray[index].greenTime);

			// exclude skips lights that also belong to the next group. Those shared lights stay
			// green straight into the next group's green phase.
			setSem(2, true);
			yield return new WaitForSeconds(sContArray[index].yellowTime);
			
			setSem(3, true);
			index++;
			// Wraps back to the first group after the last.
			index %= sContArray.Length;

		}

		yield return null;
	}

	public void setSem(int state, bool exclude = false) {
		foreach (SemBase sem in sContArray[index].semBaseArray) {
			// Null entries and inactive lights are skipped.
			if (sem != null && sem.gameObject.activeSelf) {
				if (!exclude || System.Array.IndexOf(sContArray[sIndex(index + 1)].semBaseArray, sem) == -1)
					sem.State = state;
			}
		}
	}

	int sIndex(int idx) {
		return idx % sContArray.Length;
	}
}
