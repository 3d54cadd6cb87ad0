/*
 * Singleton base whose Awake registers the instance and keeps its object across scene loads; until
 * then Instance finds one lazily, inactive objects included.
 */
using UnityEngine;

public class CustomUnitySingletonPersistent<T> : MonoBehaviour where T : MonoBehaviour {
	public static T _instance;

	public static T Instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<T>(true);
			return _instance;
		}
	}

	protected virtual void Awake() {
		_instance = this as T;
		DontDestroyOnLoad(gameObject);
	}
}
