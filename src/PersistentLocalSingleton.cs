using UnityEngine;

public class PersistentLocalSingleton<T> : MonoBehaviour where T : MonoBehaviour {
	static T instance;

	public static T Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType<T>(true);
			return instance;
		}
	}

	void Start() {
		CustomStart();
	}

	protected virtual void CustomStart() {
	}
}
