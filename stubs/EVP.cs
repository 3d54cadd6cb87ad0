// Stand-in for Edy's Vehicle Physics (EVP): a plain car model moved each fixed step; lets the scripts run.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
		public float maxSpeedForward = 27, maxSpeedReverse = 12, maxDriveForce = 2000;
		public float steerInput, throttleInput, brakeInput, handbrakeInput;
		internal float speed;

		/// <summary>
		/// Moves the transform directly with a simple speed model; Edy's Vehicle Physics drives the
		/// car through wheel colliders and forces.
		/// </summary>
		void FixedUpdate()
		{
			RigidbodyPause rp = GetComponent<RigidbodyPause>();
			if (rp != null && rp.pause) return;
			Rigidbody rb = GetComponent<Rigidbody>();
			float dt = Time.fixedDeltaTime;
			float throttle = Mathf.Clamp(throttleInput, -1, 1);
			float accel = Mathf.Clamp(maxDriveForce / (rb != null && rb.mass > 0 ? rb.mass : 1000), 4, 8);
			speed += throttle * accel * dt;
			float slow = Mathf.Clamp01(handbrakeInput) * 8;
			if (speed > 0 || throttle >= 0) slow += Mathf.Clamp01(brakeInput) * 10;
			if (Mathf.Abs(throttle) < 0.01f) slow += 1;
			speed = speed > 0 ? Mathf.Max(0, speed - slow * dt) : Mathf.Min(0, speed + slow * dt);
			speed = Mathf.Clamp(speed, -maxSpeedReverse, maxSpeedForward);
			float yaw = Mathf.Clamp(steerInput, -1, 1) * 60 * Mathf.Clamp(speed / 5, -1, 1);
			transform.Rotate(0, yaw * dt, 0);
			transform.position += transform.forward * (speed * dt);
			if (rb != null) rb.velocity = transform.forward * speed;
		}
	}

	public class VehicleAudio : MonoBehaviour { }

	public class RigidbodyPause : MonoBehaviour
	{
		public bool pause;

		void FixedUpdate()
		{
			if (pause) Still();
		}

		void Still()
		{
			Rigidbody rb = GetComponent<Rigidbody>();
			if (rb == null) return;
			rb.velocity = Vector3.zero;
			rb.angularVelocity = Vector3.zero;
		}

		public void stop()
		{
			VehicleController vc = GetComponent<VehicleController>();
			if (vc != null) vc.speed = 0;
			Still();
		}
	}
}
