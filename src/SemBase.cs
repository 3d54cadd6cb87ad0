/*
 * One traffic light with three lamps. Setting State to 1, 2 or 3 lights green, yellow or red, and
 * raises the collider flag for yellow and red; any other value leaves every lamp off.
 */
using UnityEngine;

public class SemBase : MonoBehaviour {
	public ActiveCollider mCollider;
	public GameObject green, yellow, red;

	int state = 1;

	public int State {
		get {
			return state;
		}
		set {
			green.SetActive(false);
			yellow.SetActive(false);
			red.SetActive(false);
			mCollider.isActive = false;

			state = value;

			switch (value) {
				case 1:
				green.SetActive(true);
				mCollider.isActive = false;
				break;
				case 2:
				yellow.SetActive(true);
				mCollider.isActive = true;
				break;
				case 3:
				red.SetActive(true);
				mCollider.isActive = true;
				break;
			}
		}
	}

	void Awake() {
		// Every light starts red until a SemGroup drives it.
		State = 3;
	}
}
