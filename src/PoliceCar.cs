/*
 * While enabled, checks every half second whether the player car is within 23 units. If the game
 * is running, it reports a busted failure (reason 2) to GameHud.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoliceCar : MonoBehaviour {
	public const float MIN_DISTANCE = 23;

	void OnEnable() {
		StartCoroutine(CheckCarPosition(0.5f));
	}
	
	void OnDisable() {
		// Ends the polling loop; OnEnable starts a fresh one.
		StopAllCoroutines();
	}

	IEnumerator CheckCarPosition(float f) {
		while (true) {
			mUpdate();
			yield return new WaitForSeconds(f);
		}
	}

	void mUpdate() {
		if (CustomUnitySingleton<GameHud>.Instance.currentState != GameHud.ParkingState.Game) return;

		if (Vector3.Distance(transform.position, CustomUnitySingleton<GameHud>.Instance.playerCar.currentSkin.transform.position) <= MIN_DISTANCE) {
			CustomUnitySingleton<GameHud>.Instance.setContinueFailPanel(2);
		}
	}
}
