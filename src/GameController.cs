/*
 * Turns touch buttons, keyboard axes and optional phone tilt into driving inputs for the player
 * car. Each frame, Update smooths the accelerometer into a dead-zoned steer value when steerType
 * is 1. It then pushes steer, throttleReverse, brake and handBrake onto the current skin's
 * VehicleController. Outside play (End or Menu) the properties return neutral values, with brake
 * held at 1. mUpdate, run once in Start, shows the control layout matching the saved steer type
 * and side.
 */
using UnityEngine;

public class GameController : CustomUnitySingleton<GameController> {
	/// <summary>
	/// Steering scale range: sensitivity 0 gives 0.2 of full lock, and 1 gives full lock.
	/// </summary>
	const float STEER_MIN = 0.2f, STEER_MAX = 1.0f;

	public GameObject[] leftControls, rightControls;
	public GameObject[] arrowGameObjects;

	public IsPressedButton[] leftSteerButtons, rightSteerButtons, throttleButtons, brakeButtons;
	
	// Use this for initialization
	void Start () {
		mUpdate();
	}


	// Update is called once per frame
	void Update () {
		if (DataManager.Instance.persistentObject.steerType == 1) {
			// Exponential smoothing toward the tilt relative to zeroAc. With smooth 0.05 at 60
			// fps, t is about 0.33, so each frame moves a third of the way; below 20 fps t reaches
			// 1 and it jumps straight there.
			curAc = Vector3.Lerp(curAc, Input.acceleration - zeroAc, Time.deltaTime / smooth);
			// sensH 2 means a tilt of 0.5 in x already reaches full ±1.
			GetAxisH = Mathf.Clamp(curAc.x * sensH, -1, 1);
			// Dead zone, then rescale so the output starts at 0 at its edge. For example, GetAxisH
			// 0.56 gives (0.56 - 0.12) / 0.88 = 0.5.
			if (Mathf.Abs(GetAxisH) < deadZone) {
				steerInputAccelerometer = 0;
			} else if (GetAxisH >= 0) {
				steerInputAccelerometer = (GetAxisH - deadZone) / (1f - deadZone);
			} else {
				steerInputAccelerometer = (GetAxisH + deadZone) / (1f - deadZone);
			}
		} else {
			steerInputAccelerometer = 0f;
		}
		// Fetched every frame, so a skin swap in PlayerCar takes effect at once. throttleReverse
		// carries both directions as one signed value.
		EVP.VehicleController car = GameHud.Instance.playerCar.currentSkin.GetComponent<EVP.VehicleController>();
		car.steerInput = steer; car.throttleInput = throttleReverse; car.brakeInput = brake; car.handbrakeInput = handBrake;
	}
	
	public void mUpdate () {
		leftControls[0].SetActive(DataManager.Instance.persistentObject.steerPosition == 0);
		rightControls[0].SetActive(DataManager.Instance.persistentObject.steerPosition == 1);

		// Index 0 is the button layout and index 1 the tilt layout. Only the one matching both
		// steer type and side stays on.
		leftControls[0].SetActive( DataManager.Instance.persistentObject.steerType == 0 && DataManager.Instance.persistentObject.steerPosition == 0);
		leftControls[1].SetActive( DataManager.Instance.persistentObject.steerType == 1 && DataManager.Instance.persistentObject.steerPosition == 0);

		rightControls[0].SetActive( DataManager.Instance.persistentObject.steerType == 0 && DataManager.Instance.persistentObject.steerPosition == 1);
		rightControls[1].SetActive( DataManager.Instance.persistentObject.steerType == 1 && DataManager.Instance.persistentObject.steerPosition == 1);

		for (int i = 0; i < arrowGameObjects.Length; i++) {
			// Arrow buttons appear only for button steering (steerType 0).
			arrowGameObjects[i].SetActive(DataManager.Instance.persistentObject.steerType == 0);
		}
	}

	public float steer {
		get {
			if (CustomUnitySingleton<GameHud>.Instance.currentState != GameHud.ParkingState.End &&
				CustomUnitySingleton<GameHud>.Instance.currentState != GameHud.ParkingState.Menu) {
				float buttonSteer = 0;
				foreach (IsPressedButton li in leftSteerButtons) {
					// Each held left button subtracts 1 and each right button adds 1, so holding
					// both sides cancels out.
					buttonSteer -= li.isPressed ? 1 : 0;
				}
				foreach (IsPressedButton li in rightSteerButtons) {
					buttonSteer += li.isPressed ? 1 : 0;
				}

				// Tilt, buttons and keyboard are summed and clamped to ±1 before scaling. Full
				// right at sensitivity 0.5 gives 1 × (0.2 + 0.8 × 0.5) = 0.6.
				return Mathf.Clamp(steerInputAccelerometer + buttonSteer + Input.GetAxis("Horizontal"), -1, 1) * (STEER_MIN + (STEER_MAX - STEER_MIN) * DataManager.Instance.persistentObject.steerSensitivity);
			} else {
				return 0f;
			}
		}
	}

	public float throttle {
		get {
			if (CustomUnitySingleton<GameHud>.Instance.currentState != GameHud.ParkingState.End &&
				CustomUnitySingleton<GameHud>.Instance.currentState != GameHud.ParkingState.Menu) {
				float val = 0;
				foreach (IsPressedButton li in throttleButtons) {
					val += li.isPressed ? 1 : 0;
				}
				// The keyboard axis counts only as 0 or 1, and Clamp01 stops several pressed
				// sources adding up past 1.
				return Mathf.Clamp01 (val + (Input.GetAxis("Vertical") > 0 ? 1 : 0));
			} else {
				return 0f;
			}	
		}
	}

	public float reverse {
		get {
			if (CustomUnitySingleton<GameHud>.Instance.currentState != GameHud.ParkingState.End &&
				CustomUnitySingleton<GameHud>.Instance.currentState != GameHud.ParkingState.Menu) {
				float val = 0;
				foreach (IsPressedButton li in brakeButtons) {
					val += li.isPressed ? 1 : 0;
				}
	       		// Same as throttle, using the brake buttons or a negative vertical axis.
	       		return Mathf.Clamp01 (val + (Input.GetAxis("Vertical") < 0 ? 1 : 0));
			} else {
				return 0f;
			}
		}
	}

	public float throttleReverse {
		get {
			if (CustomUnitySingleton<GameHud>.Instance.currentState != GameHud.ParkingState.End &&
				CustomUnitySingleton<GameHud>.Instance.currentState != GameHud.ParkingState.Menu) {
				float val = 0;
				foreach (IsPressedButton li in throttleButtons) {
					val += li.isPressed ? 1 : 0;
				}
				foreach (IsPressedButton li in brakeButtons) {
					val -= li.isPressed ? 1 : 0;
				}
				// Forward minus backward, clamped to ±1. Throttle and brake held together give 0,
				// and brake alone gives -1 to drive in reverse.
				return Mathf.Clamp(val + (Input.GetAxis("Vertical") > 0 ? 1 : 0) - (Input.GetAxis("Vertical") < 0 ? 1 : 0), -1, 1);
			} else {
				return 0f;
			}	
		}
	}

	public float brake {
		get {
			if (CustomUnitySingleton<GameHud>.Instance.currentState != GameHud.ParkingState.End &&
				CustomUnitySingleton<GameHud>.Instance.currentState != GameHud.ParkingState.Menu) {
				float val = 0;
				foreach (IsPressedButton li in brakeButtons) {
					val += li.isPressed ? 1 : 0;
				}
				return Mathf.Clamp01 (val + (Input.GetAxis("Vertical") < 0 ? 1 : 0));
			} else {
				// Outside play the brake is fully applied so the car holds still.
				return 1f;
			}
		}
	}

	public float handBrake {
		get {
			// Only the Space key feeds the handbrake.
			return Input.GetKey(KeyCode.Space) ? 1 : 0;
		}
	}

	float GetAxisH;
	float steerInputAccelerometer;
	/// <summary>
	/// The tilt treated as level; nothing in this class changes it from zero.
	/// </summary>
	Vector3 zeroAc = Vector3.zero;
	Vector3 curAc = Vector3.zero;
	float sensH = 2.0f;
	float smooth = 0.05f;
	float deadZone = 0.12f;
}
