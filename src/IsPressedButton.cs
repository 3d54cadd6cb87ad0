/*
 * Tracks whether a pointer is down on this element; disabling the object clears the flag, so a
 * hidden button does not stay pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class IsPressedButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public bool isPressed;

	public void OnPointerDown(PointerEventData eventData) {
		isPressed = true;
	}

	public void OnPointerUp(PointerEventData eventData) {
		isPressed = false;
	}

	void OnDisable() {
		isPressed = false;
	}
}
