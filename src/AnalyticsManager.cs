/*
 * Writes analytics events to the debug log as one line: the event name followed by each key=value
 * pair. Level events add the current level number and optionally stars.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnalyticsManager : CustomUnitySingletonPersistent<AnalyticsManager> {
	public void levelEvent(string name) {
		SendEventHit(name, new Dictionary<string, object> { { "Level", DataManager.Instance.currentLevelNormal } });
	}

	public void levelEvent(string name, int stars) {
		SendEventHit(name, new Dictionary<string, object> { { "Level", DataManager.Instance.currentLevelNormal }, { "Stars", stars } });
	}

	public void SendEventHit(string name, Dictionary<string, object> values) {
		// levelEvent("start") logs "[AnalyticsManager]: start Level=3" when currentLevelNormal is
		// 3.
		string text = "[AnalyticsManager]: " + name;
		foreach (KeyValuePair<string, object> v in values)
			text += " " + v.Key + "=" + v.Value;
		Debug.Log(text);
	}
}
