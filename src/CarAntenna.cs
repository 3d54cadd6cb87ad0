/*
 * Acts as a trigger sensor on a child of a traffic car, stopping or slowing its parent CarAI when
 * something is in front. OnTriggerStay only raises flags; two repeating checks every 0.2 s apply
 * them to the car and clear them, so the car resumes within about 0.2 s after the trigger empties.
 * It also asks TrafficManager to remove the car when two stopped cars meet far from the camera.
 */
using UnityEngine;

public class CarAntenna : MonoBehaviour
{
    CarAI carAi;
    bool _isStopped;
    float _maxSpeed;
    float lowSpeed;
    float highSpeed;
    TrafficManager trafficManager;

    /// <summary>
    /// The setter forwards to CarAI, which reads isStopped every frame.
    /// </summary>
    bool isStopped
    {
        get
        {
            return _isStopped;
        }
        set
        {
            _isStopped = value;
            carAi.isStopped = value;
        }
    }

    float maxSpeed
    {
        get
        {
            return _maxSpeed;
        }
        set
        {
            _maxSpeed = value;
            carAi.highSpeed = value;
        }
    }
    public bool slowDownOnly;
    bool checkStop;
    bool checkSlowdown;
	// Use this for initialization
	void Start ()
    {
        carAi = GetComponentInParent<CarAI>();
        trafficManager = transform.parent.GetComponentInParent<TrafficManager>();
        // Cached once so the slowdown can later restore the car's original top speed.
        lowSpeed = carAi.lowSpeed;
        highSpeed = carAi.highSpeed;
    }

    void OnEnable()
    {
        // A random first delay spreads the checks of many cars over different frames.
        InvokeRepeating("CheckAntenna", Random.Range(0.01f, 0.2f), 0.2f);
        InvokeRepeating("CheckSlowdown", Random.Range(0.01f, 0.2f), 0.2f);
    }

    void OnDisable()
    {
        CancelInvoke("CheckAntenna");
        CancelInvoke("CheckSlowdown");
    }


    void FixedUpdate()
    {
    }
   
    void OnTriggerStay(Collider other)
    {
        if(other.gameObject.GetComponent<CarAntenna>() == null)
        {
            // Objects carrying an ActiveCollider count only while it is active; any other object
            // without an antenna always counts.
            if (other.gameObject.GetComponent<ActiveCollider>() == null || other.gameObject.GetComponent<ActiveCollider>().isActive)
            {
                if (slowDownOnly)
                {
                    checkSlowdown = true;
                }
                else
                {
                    checkStop = true;
                }
            }
        }
        // When two stopped cars meet antenna to antenna more than 100 units from the main camera,
        // this car is removed.
        if(!slowDownOnly && other.name == "antenna" && carAi.isStopped && other.transform.parent.GetComponent<CarAI>().isStopped && Vector3.Distance(transform.position, Camera.main.transform.position) > 100f)
        {
            trafficManager.RemoveCar(transform.parent.gameObject);
        }
    }

    void CheckAntenna()
    {
        if (checkStop)
        {
            isStopped = true;
        }
        else
        {
            if (isStopped)
                isStopped = false;
        }
        checkStop = false;
    }

    void CheckSlowdown()
    {
        if(checkSlowdown)
        {
            maxSpeed = lowSpeed;
        }
        else if(maxSpeed == lowSpeed)
        {
            // Restores only when the current limit is the slowed value, so a check before any
            // slowdown changes nothing.
            maxSpeed = highSpeed;
        }
        checkSlowdown = false;
    }
}
