/*
 * Fills elementsList in Awake with the direct children, unless the inspector already supplied
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIDynamicTable : MonoBehaviour {
	public List<GameObject> elementsList = new List<GameObject>();

	void Awake() {
		if (elementsList.Count == 0) {
			foreach (Transform child in transform)
				elementsList.Add(child.gameObject);
		}
	}
}
