/*
 * On Awake, stores the skin at DataManager's currentCar index as currentSkin and activates only
 * that entry of cars, so currentCar must be a valid index.
 */
using UnityEngine;

public class CarSkinContainer : MonoBehaviour {
	public CarSkinElement[] cars;


	internal CarSkinElement currentSkin;

	// Use this for initialization
	void Awake() {
		currentSkin = cars[DataManager.Instance.currentCar];
		
		for (int i = 0; i < cars.Length; i++) {
			if (i == DataManager.Instance.currentCar) cars[i].gameObject.SetActive(true);
			else cars[i].gameObject.SetActive(false);

		}
	}
	
	void Start() {
		
	}
}
