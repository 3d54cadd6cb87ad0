/*
 * Owns the player's car skins, grouped by type, and keeps the visible one in sync with
 * DataManager's group and car indices as currentSkin. Update rebuilds the skin only when either
 * index changes. In the live game container it also pauses physics outside the Game state, and
 * enables engine audio only when sound is on and the state is Init or Game. resetBoxContainer
 * shows cargo only for group 1, resets the boxes and snaps them onto the car.
 */
using System;
using UnityEngine;

public class PlayerCar : MonoBehaviour {
	[System.Serializable]
	public class CarGroup {
		public GameObject gObject;
		public CarSkinElement[] cars;
	}
	public CarGroup[] groups;

	public GameObject boxContainer;

	/// <summary>
	/// -1 differs from any valid index, so the first Update always selects a skin.
	/// </summary>
	int currentGroupCar = -1;
	int currentCar = -1;

	internal CarSkinElement currentSkin;

	public bool isActive{
		get{
			// Only the copy under a root named GameContainer drives gameplay; other copies stay
			// passive.
			return transform.root.gameObject.name == "GameContainer";
		}
	}
	
	void OnEnable() {
		// Update runs first so currentSkin is set before resetBoxContainer reads its transform.
		Update();
		resetBoxContainer();
	}

	public void resetBoxContainer() {

		Debug.Log("[PlayerCar]/resetBoxContainer, currentGroupCar: " + DataManager.Instance.currentGroupCar);
		boxContainer.SetActive(DataManager.Instance.currentGroupCar == 1);

		foreach (ObjectResetPos orp in boxContainer.GetComponentsInChildren<ObjectResetPos>()) {
			orp.reset();
		}

		// Clears each box's damage flag so a new attempt can fail again.
		foreach (FrailPackage fp in boxContainer.GetComponentsInChildren<FrailPackage>()) {
			fp.destroyed = false;
		}
		
		// The cargo copies the car's position and rotation so it sits on the car.
		boxContainer.transform.position = currentSkin.transform.position;
		boxContainer.transform.eulerAngles = currentSkin.transform.eulerAngles;
		currentSkin.GetComponent<EVP.RigidbodyPause>().stop();
	}

    // Update is called once per frame
    void Update() {

		if (currentGroupCar != DataManager.Instance.currentGroupCar || currentCar != DataManager.Instance.currentCar) {
			currentGroupCar = DataManager.Instance.currentGroupCar;
			currentCar = DataManager.Instance.currentCar;

			for (int i = 0; i < groups.Length; i++) {
				// Every group and skin is switched off first, so only the selected one ends up
				// active.
				groups[i].gObject.SetActive(false);
				Utils.SetActive(groups[i].cars, false);
			}

			
			groups[DataManager.Instance.currentGroupCar].gObject.SetActive(true);
			// The car index is looked up inside the selected group, so it must be valid for that
			// group's array.
			currentSkin = groups[DataManager.Instance.currentGroupCar].cars[DataManager.Instance.currentCar];
			Utils.SetActive(currentSkin, true);
		}

		if (isActive) {
			currentSkin.GetComponent<EVP.RigidbodyPause>().pause = CustomUnitySingleton<GameHud>.Instance.currentState != GameHud.ParkingState.Game;
			currentSkin.GetComponent<EVP.VehicleAudio>().enabled = CustomUnitySingletonPersistent<SoundManager>.Instance.soundEnabled && (CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Game || CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Init);
		}
	}
}
