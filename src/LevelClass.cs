/*
 * Runs one level. initialize places the car at the start point, derives three time limits and
 * tunes top speed and force from the upgrade level. mUpdate tracks progress through the child
 * parking spots in sibling order. Checkpoints count when the car comes within 6 units, while
 * parking places need the car close and aligned for 5 seconds in a row. Each reached spot advances
 * currentSpotIndex and reports to GameHud, and the last spot wins the game.
 */
using System;
using UnityEngine;

public class LevelClass : MonoBehaviour {
    const float MAX_DISTANCE_CHECK = 6;
    const float MAX_DISTANCE_TO_PARK = 1.4f;
    const float MAX_ROTATION_TO_PARK = 5;
    const float TIME_TO_PARK = 5;
    
    public enum LevelType {
        Money, Package, Chase
    }

    /// <summary>
    /// Assumes the level sits two levels below its map object.
    /// </summary>
    internal GameObject mapObject { get { return transform.parent.parent.gameObject; } }
    public LevelType levelType;
    public float timeLevelValue;
    public float[] timeLevel;
	public GameObject startPoint;


	ParkingSpot[] _parkingSpotArray;
	/// <summary>
	/// Built once on first access and then cached. Sorting by sibling index makes hierarchy order
	/// the visiting order.
	/// </summary>
	internal ParkingSpot[] parkingSpotArray {
		get {
            if (_parkingSpotArray == null)
            {
                _parkingSpotArray = GetComponentsInChildren<ParkingSpot>();
                Array.Sort(_parkingSpotArray, delegate (MonoBehaviour go1, MonoBehaviour go2) {
                    return go1.transform.GetSiblingIndex().CompareTo(go2.transform.GetSiblingIndex());
                });
            }
			return _parkingSpotArray;
		}
	}

	internal int currentSpotIndex;

	/// <summary>
	/// True while the car stays within parking tolerance and winTimer counts down.
	/// </summary>
	internal bool isParking;
	public Transform currentCar
	{
		get
		{
			return game.playerCar.currentSkin.transform;
		}
	}

    public void initialize() {
		// Base time plus the selected car's bonus. For example, 60 + 5 gives limits of 65, 75 and
		// 85 seconds.
		float timeLevelCar = timeLevelValue + CustomUnitySingleton<Garage>.Instance.carBonuses[DataManager.Instance.currentCar].extraTime;

		timeLevel = new float[3] {
			timeLevelCar,
			timeLevelCar + 10,
			timeLevelCar + 20,
		};

		// Only the first spot is focused; every other spot is activated but shows its disabled
		// visual.
		currentSpotIndex = 0;

		for (int i = 0; i < parkingSpotArray.Length; i++) {
			parkingSpotArray[i].setFocus(i == 0);
		}

		// Restores normal game speed before play begins.
		Time.timeScale = 1f;

		Transform _startPoint = startPoint.transform;

		currentCar.position = _startPoint.position;
		currentCar.eulerAngles = _startPoint.eulerAngles;
		// Runs after the car has moved, so the cargo boxes align to the new start pose.
		game.playerCar.resetBoxContainer();

		EVP.VehicleController vc = currentCar.GetComponent<EVP.VehicleController>();

		float upgradeLevel = DataManager.Instance.upgradeLevel;

		// upgradeLevel is mapped linearly and clamped by Lerp. For example, 0.5 gives 25 forward,
		// 20 reverse and 5500 drive force.
		vc.maxSpeedForward = Mathf.Lerp(20, 30, upgradeLevel);
		vc.maxSpeedReverse = vc.maxSpeedForward - 5;
		vc.maxDriveForce = Mathf.Lerp(3000, 8000, upgradeLevel);
    }

    public void mUpdate() {
        float distance = Vector3.Distance(currentCar.position, currentSpot.transform.position);
        // DeltaAngle wraps around, so 350° against 10° is a 20° difference.
        float angle = Mathf.Abs(Mathf.DeltaAngle(currentCar.eulerAngles.y, currentSpot.transform.eulerAngles.y));
        
        switch (currentSpot.type) {
            case ParkingSpot.ParkingSpotType.CheckPoint:
                if (distance < MAX_DISTANCE_CHECK) {
                    // Reaching the last spot ends the level instead of indexing past the array.
                    if (currentSpotIndex == parkingSpotArray.Length - 1) {
                        game.winGame();
                    } else {
                        goNextSpot();
                        game.hitCheckPoint();
                    }
                }
                break;
            case ParkingSpot.ParkingSpotType.ParkingPlace:
                // Parking error in the range 0 to 1: distance beyond 1.4 scaled by 6, plus yaw
                // beyond 5° scaled by 30°. For example, 2.6 units away and 20° off gives 0.2 + 0.5
                // = 0.7.
                float tlmr = Mathf.Clamp01(Mathf.Clamp01((distance - MAX_DISTANCE_TO_PARK) / MAX_DISTANCE_CHECK) + Mathf.Clamp01((angle - MAX_ROTATION_TO_PARK) / (90 / 3)));
                // Entering tolerance starts a fresh 5-second countdown and leaving it cancels. An
                // error of exactly 0.1 changes neither.
                if (tlmr < 0.1f && !isParking) { isParking = true; winTimer = TIME_TO_PARK; };
                if (tlmr > 0.1f && isParking) { isParking = false; }
                game.closeToPark(tlmr, isParking, winTimer + 1);
                if (isParking) {
                    winTimer -= Time.deltaTime;
                    if (winTimer <= 0) {
                        isParking = false;
                        // Clears GameHud's parking display with full error before moving on.
                        game.closeToPark(1, false, 1);
                        if (currentSpotIndex == parkingSpotArray.Length - 1) {
                            game.winGame();
                        } else {
                            goNextSpot();
                            game.hitParkSpot();
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Seconds left in the parking countdown; only meaningful while isParking is true.
    /// </summary>
    float winTimer;

    public void goNextSpot() {
        GameObject gg = currentSpot.gameObject;
        // The old spot fades over 0.5 s and is deactivated when the tween ends. gg keeps the old
        // object after the index moves on.
        Utils.playTween(gg, false, 0.5f, delegate (GameObject a) { gg.SetActive(false); });

        currentSpotIndex++;
        // setFocus also reactivates the new spot's GameObject.
        currentSpot.setFocus(true);
    }

    public ParkingSpot currentSpot {
        get {
            return parkingSpotArray[currentSpotIndex];
        }
    }
    
    public GameHud game {
        get {
            return GameHud.Instance;
        }
    }
}
