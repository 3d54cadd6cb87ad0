/*
 * Shows one full screen at a time and tracks open panels as a stack whose last entry is the top.
 * changeScreen hides every screen and tracked panel, then activates one screen and, optionally,
 * one panel; goToPanel opens or raises a panel, closePanel hides and pops the top, and
 * isPanelActive tests the top.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserInterface : CustomUnitySingleton<UserInterface> {
	public GameObject[] screens;
	public GameObject introPanel, levelSelect, storePanel;

	readonly List<GameObject> panels = new List<GameObject>();

	void Start() {
		changeScreen(ScreenName.Titlescreen);
	}

	public void changeScreen(ScreenName name, GameObject panel = null, Action onEnd = null) {
		setPanelEnabled();
		Utils.SetActive(screens, false);
		screens[(int)name].SetActive(true);
		if (panel != null)
			goToPanel(panel);
		if (onEnd != null)
			onEnd();
	}

	public void setPanelEnabled() {
		foreach (GameObject p in panels)
			p.SetActive(false);
		panels.Clear();
	}

	/// <summary>
	/// Forgets the stack without hiding the panels in it, unlike setPanelEnabled.
	/// </summary>
	public void setBasePanel(GameObject p) {
		panels.Clear();
		goToPanel(p);
	}

	public void setNewBasePanel(GameObject p, Action onEnd) {
		setPanelEnabled();
		if (p != null)
			goToPanel(p);
		if (onEnd != null)
			onEnd();
	}

	public void goToPanel(GameObject p) {
		panels.Remove(p);
		panels.Add(p);
		p.SetActive(true);
	}

	public bool isPanelActive(GameObject p) {
		return panels.Count > 0 && panels[panels.Count - 1] == p;
	}

	public void closePanel() {
		if (panels.Count == 0)
			return;
		GameObject top = panels[panels.Count - 1];
		panels.RemoveAt(panels.Count - 1);
		top.SetActive(false);
	}
}
