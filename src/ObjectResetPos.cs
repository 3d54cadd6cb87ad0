/*
 * Records the local position and rotation in Awake; reset() restores them and, if a Rigidbody is
 * attached, zeroes its velocity and angular velocity.
 */
using UnityEngine;

public class ObjectResetPos : MonoBehaviour {
	Vector3 startPosition;
	Quaternion startRotation;

	void Awake() {
		startPosition = transform.localPosition;
		startRotation = transform.localRotation;
	}

	public void reset() {
		transform.localPosition = startPosition;
		transform.localRotation = startRotation;
		Rigidbody body = GetComponent<Rigidbody>();
		if (body != null) {
			body.velocity = Vector3.zero;
			body.angularVelocity = Vector3.zero;
		}
	}
}
