/*
 * Gathers its police cars once on Awake and reactivates them all whenever enabled. removeInRange
 * hides each active car within 26 units of the player, which is 3 beyond the catch distance.
 */
using UnityEngine;

public class PoliceCarContainer : MonoBehaviour {

    internal PoliceCar[] policeCars;

    void Awake()
    {
        // GetComponentsInChildren skips inactive children by default, so only cars active at Awake
        // are tracked.
        policeCars = GetComponentsInChildren<PoliceCar>();
    }

	void OnEnable() {
        Utils.SetActive(policeCars, true);
	}
    
    public void removeInRange() {
        foreach (PoliceCar pc in policeCars) {
            if (pc.gameObject.activeSelf && Vector3.Distance(pc.transform.position, CustomUnitySingleton<GameHud>.Instance.playerCar.currentSkin.transform.position) <= PoliceCar.MIN_DISTANCE + 3)
            {
                pc.gameObject.SetActive(false);
            }
        }
    }
}
