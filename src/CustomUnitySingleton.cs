/*
 * Lazy singleton: Instance searches the scene on first use, inactive objects included, and caches
 * the result; Awake forwards to CustomAwake.
 */
using UnityEngine;

public class CustomUnitySingleton<T> : MonoBehaviour where T : MonoBehaviour {
	static T instance;

	public static T Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType<T>(true);
			return instance;
		}
	}

	void Awake() {
		CustomAwake();
	}

	protected virtual void CustomAwake() {
	}
}
