/*
 * Forwards a Button's clicks on the same object to onClickAction, passing this GameObject; with no
 * Button at Awake nothing is wired.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BaseUIButtonScript : MonoBehaviour {
	public Action<GameObject> onClickAction;

	void Awake() {
		Button button = GetComponent<Button>();
		if (button != null) {
			button.onClick.AddListener(() => {
				if (onClickAction != null)
					onClickAction(gameObject);
			});
		}
	}
}
