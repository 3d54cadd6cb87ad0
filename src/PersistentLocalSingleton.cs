/*
 * Forwards Unity's Start to CustomStart, an empty hook that subclasses may override.
 */
using UnityEngine;

public class PersistentLocalSingleton<T> : CustomUnitySingleton<T> where T : MonoBehaviour {
	void Start() {
		CustomStart();
	}

	protected virtual void CustomStart() {
	}
}
