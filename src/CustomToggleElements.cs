/*
 * Shows onObject when true and offObject when false; both must be assigned before setting.
 */
using UnityEngine;

public class CustomToggleElements : MonoBehaviour {
	public GameObject onObject, offObject;

	bool _value;

	public bool value {
		get { return _value; }
		set {
			_value = value;
			onObject.SetActive(value);
			offObject.SetActive(!value);
		}
	}
}
