/*
 * Keeps one serializable save object in memory. It is loaded from a JSON file in the persistent
 * data folder on Awake, or created fresh when the file is missing, and written back when the app
 * quits or pauses.
 */
using System.IO;
using UnityEngine;

[System.Serializable]
public class PersistentObjectBaseData {
	public int diamonds;
}

public class BaseDataManager : CustomUnitySingletonPersistent<BaseDataManager> {
	PersistentObjectBaseData data;

	public PersistentObjectBaseData persistentObject {
		get { return data; }
	}

	string savePath {
		get { return Path.Combine(Application.persistentDataPath, "PersistentObjectData.json"); }
	}

	protected override void Awake() {
		base.Awake();
		// Awake needs Application.persistentDataPath set beforehand, since savePath reads it.
		data = File.Exists(savePath) ? JsonUtility.FromJson<PersistentObjectData>(File.ReadAllText(savePath)) : new PersistentObjectData();
	}

	void OnApplicationQuit() {
		save();
	}

	void OnApplicationPause(bool paused) {
		if (paused)
			save();
	}

	void save() {
		File.WriteAllText(savePath, JsonUtility.ToJson(data));
	}
}
