/*
 * Loads the LocalData JSON from Resources on Awake: platform-specific ID pairs and a list of
 * key/value texts.
 */
using System;
using UnityEngine;

public class LocalDataManager : CustomUnitySingletonPersistent<LocalDataManager> {
	[Serializable]
	public class PlatformString {
		public string android, ios;

		public string platformValue {
			// Only the iPhone player gets ios; every other platform, the editor included, gets
			// android.
			get { return Application.platform == RuntimePlatform.IPhonePlayer ? ios : android; }
		}
	}

	[Serializable]
	public class LocalizedText {
		public string key, value;
	}

	[Serializable]
	public class LocalData {
		public PlatformString chartboostId, chartboostSignature;
		public LocalizedText[] texts;
	}

	public bool isDataLoaded;
	public LocalData localData;

	protected override void Awake() {
		base.Awake();
		localData = JsonUtility.FromJson<LocalData>(Resources.Load<TextAsset>("LocalData").text);
		isDataLoaded = true;
	}

	public string localizedText(string key, bool upperCase = false) {
		// Linear search in which the first matching key wins.
		foreach (LocalizedText t in localData.texts) {
			if (t.key == key)
				return upperCase ? t.value.ToUpper() : t.value;
		}
		// A missing key is returned as-is, so untranslated keys show up as their own text.
		return key;
	}
}
