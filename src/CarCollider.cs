/*
 * Reports hard hits on the player car to GameHud during play, then ignores further hits for 3.5
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class CarCollider : MonoBehaviour
{
    const float MIN_VELOCITY_VALUE = 2;

    CarCollider carCollider;

    void Start()
    {
        carCollider = GetComponent<CarCollider>();
    }

    void OnCollisionEnter(Collision collision)
    {
        // Unity sends collision messages to disabled scripts too, so this enabled check is what
        // enforces the cooldown.
        if (enabled && CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Game)
        {
            float colliderVelocity = collision.relativeVelocity.magnitude;
            if (collision.contacts.Length > 0)
            {
                ContactPoint contact = collision.contacts[0];
                // A hit counts only when the first contact is not one of this car's wheels, the
                // other collider is solid, and relative speed exceeds 2.
                if (!(contact.thisCollider is WheelCollider)  && !contact.otherCollider.isTrigger && colliderVelocity > MIN_VELOCITY_VALUE)
                {
                    if(contact.otherCollider.GetComponent<FrailPackage>()== null)
                    {
                        CustomUnitySingleton<GameHud>.Instance.onPlayerCollision();
                        carCollider.enabled = false;
                        StartCoroutine(Wait());
                    }
                   
                }
            }
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(3.5f);
        // Runs even while the component is disabled, because coroutines depend on the active
        // GameObject, not the enabled flag.
        carCollider.enabled = true;
    }
}
