/*
 * A cargo box that fails the level when it hits something other than another box or the car body.
 * It takes part only inside an active PlayerCar and reports at most once until destroyed is reset.
 */
using UnityEngine;

public class FrailPackage : MonoBehaviour {

	internal bool destroyed = false;

	void OnEnable(){
		destroyed = false;
		
		// In a passive car the box is frozen, with its collider off and its rigidbody kinematic.
		if (!gameObject.GetComponentInParent<PlayerCar>().isActive) {
			enabled = false;
			GetComponent<Collider>().enabled = false;
			GetComponent<Rigidbody>().isKinematic = true;
		} else {
			GetComponent<Collider>().enabled = true;
			GetComponent<Rigidbody>().isKinematic = false;
		}
	}

    void OnCollisionEnter(Collision collision)
    {
        if (enabled && !destroyed)
		{
            // Only the first contact point is examined.
            var contact = collision.contacts[0];
            if (contact.otherCollider.gameObject.GetComponent<FrailPackage>() == null &&
                contact.otherCollider.gameObject.GetComponentInParent<CarSkinElement>() == null)
			{
                // destroyed is set even outside the Game state, so an early hit also silences
                // later hits until resetBoxContainer clears it.
                if (CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Game)
                    CustomUnitySingleton<GameHud>.Instance.setContinueFailPanel(3);
				destroyed = true;
			}
		}
	}
}
