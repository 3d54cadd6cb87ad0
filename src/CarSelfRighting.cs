/*
 * Rights a car that has been tipped over and left nearly still. Each frame, the car refreshes a
 * timestamp if it is upright or moving faster than the threshold. Once waitTime seconds pass
 * without a refresh, the car is lifted and rotated.
 */
using UnityEngine;

public class CarSelfRighting : MonoBehaviour
{
    private float lastOkTime;
    [SerializeField] private float waitTime = 3;
    [SerializeField] private float velocityThreshold = 1;

    void Update()
    {
        if ((transform.up.y > 0) ||
            (GetComponent<Rigidbody>().velocity.magnitude > velocityThreshold))
        {
            lastOkTime = Time.time;
        }
        if (Time.time > lastOkTime + waitTime)
        {
            RightCar();
        }
    }

    void RightCar()
    {
        transform.position += Vector3.up;
        // Keeps only the forward heading, so roll is reset and the car stands back on its wheels.
        transform.rotation = Quaternion.LookRotation(transform.forward);
    }
}
