/*
 * Marks a level spot as either a checkpoint or a parking place. setFocus always activates the spot
 * and shows exactly one of its focused or disabled visuals.
 */
using UnityEngine;

public class ParkingSpot : MonoBehaviour {
    public enum ParkingSpotType {
        CheckPoint, ParkingPlace
    }

    public ParkingSpotType type;

    public GameObject focusGameObject, disabledGameObject;

    public void setFocus(bool value) {
        gameObject.SetActive(true);
        focusGameObject.SetActive(value);
        disabledGameObject.SetActive(!value);
    }
}
