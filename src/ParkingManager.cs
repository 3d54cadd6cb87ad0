/*
 * Keeps an arrow hovering above the player car, pointing at the current level's active spot. The
 * arrow is created from the prefab on the first frame and positioned from the next frame on.
 */
using UnityEngine;

public class ParkingManager : MonoBehaviour {
	public GameObject arrowCarPrefab;

	public Vector3 ARROW_OFFSET = new Vector3(0, 4, 0);

	GameObject arrowCar;

	// Update is called once per frame
	void Update () {
		updateArrow();

	}

	void updateArrow() {
		Transform curCar = CustomUnitySingleton<GameHud>.Instance.playerCar.currentSkin.transform;
		
		if (arrowCar != null) {
			// Hidden once the car is within 5 units of the current spot.
			arrowCar.SetActive(Vector3.Distance(curCar.position, CustomUnitySingleton<LevelContainer>.Instance.currentLevel.currentSpot.transform.position) > 5);
			
			arrowCar.transform.position = curCar.position + ARROW_OFFSET;
	
			// The target uses the arrow's own height, so the arrow only turns around the vertical
			// axis.
			arrowCar.transform.LookAt(new Vector3(CustomUnitySingleton<LevelContainer>.Instance.currentLevel.currentSpot.transform.position.x, arrowCar.transform.position.y, CustomUnitySingleton<LevelContainer>.Instance.currentLevel.currentSpot.transform.position.z));
		}  else if (arrowCarPrefab != null) {
			// Created lazily; nothing spawns while no prefab is assigned.
			arrowCar = Instantiate(arrowCarPrefab);
		}
	}
}
