/*
 * Drives a traffic car along a graph of waypoints. On reaching the current waypoint within
 * waypointSwitchThreshhold it moves on to a randomly chosen successor, turns smoothly toward it,
 * and adjusts speed for corners and stops. isStopped and highSpeed are written from outside by the
 * car's antenna, and the car only moves while GameHud is in the Game state.
 */
using UnityEngine;

public class CarAI : MonoBehaviour
{
    public Transform currentWaypoint;
    Transform nextWaypoint;

    WaypointScript currWPScript;

    float distTemp;
    float minDistance;
    int closestWaypointIndex;

    public float waypointSwitchThreshhold = 2f;
    public float lowSpeed = 1.5f;
    public float highSpeed = 3f;
    public float currentSpeed;

    public float turnspeed = 60f;

    bool checkStop;

    public float cornerBreakThreshold = 5f;
    public float cornerSpeed = 0.1f;
    public float rotationSmoothness = 1f;

    internal bool isStopped;
    public bool nextCorner;
    int randomIndex;
    float angleDiff;
    float smoothFactor;

    public bool wheelsRotate;
    public GameObject[] wheels;
    public float wheelDiameter = 1f;

    // Use this for initialization
	void Start ()
    {
        // Needs currentWaypoint already set; TrafficManager assigns it right after Instantiate,
        // which is before Start runs.
        nextWaypoint = GenerateNextWaypoint();
	}

    void Update()
    {
        if (CustomUnitySingleton<GameHud>.Instance.currentState != GameHud.ParkingState.Game)
        {
            return;
        }
        if (!isStopped)
        {
            if (DistTo(currentWaypoint) <= waypointSwitchThreshhold)
            {
                smoothFactor = 0f;
                // Order matters: currentWaypoint must advance before GenerateNextWaypoint, which
                // reads the successors from it.
                currentWaypoint = nextWaypoint;
                nextWaypoint = GenerateNextWaypoint();
                angleDiff = AngleDifference(nextWaypoint);
                // Judged from the heading at the moment of switching; more than 5 degrees to the
                // waypoint after next marks a corner for braking.
                nextCorner = angleDiff > 5f;
            }
            // Ramps up from 0 after each switch; with rotationSmoothness 1 it grows by deltaTime
            // and reaches 1 after about one second, so turns start gently.
            smoothFactor = Mathf.Clamp(smoothFactor * 1f / rotationSmoothness + Time.deltaTime, 0f, 1f);
            TakeCorner();
        }

        if (wheelsRotate)
        {
            RotateWheels();
        }

        if (isStopped)
        {
            //Brake most
            currentSpeed -= Time.deltaTime * 15f;
            currentSpeed = Mathf.Clamp(currentSpeed, 0f, highSpeed);
        }
        else
        {
            // Near a corner waypoint the car sheds highSpeed × 0.15 per second, 0.45 with
            // highSpeed 3, but the clamp below keeps it at or above lowSpeed.
            if (nextCorner && DistTo(currentWaypoint) <= cornerBreakThreshold)
            {
                //Brake a bit if cornering
                currentSpeed -= highSpeed * Time.deltaTime * 0.15f;
            }
            else
            {
                if (currentSpeed <= highSpeed)
                {
                    //Accelerate
                    currentSpeed += highSpeed * Time.deltaTime * 0.15f;
                }
                else
                {
                    //Brake less
                    currentSpeed -= highSpeed * Time.deltaTime * 0.15f;
                }
            }
            // Caps at highSpeed, so when the antenna lowers highSpeed the speed drops to it at
            // once.
            currentSpeed = Mathf.Clamp(currentSpeed, lowSpeed, highSpeed);
        }
        //Drive forward;
        transform.position += (transform.rotation * Vector3.forward) * currentSpeed * Time.deltaTime;
    }

    float DistTo(Transform tr)
    {
        return Vector3.Distance(transform.position, tr.transform.position);
    }


    Transform GenerateNextWaypoint()
    {
        currWPScript = currentWaypoint.GetComponent<WaypointScript>();

        // Integer Random.Range excludes the upper bound, so the index always lies within
        // nextWaypoints.
        randomIndex = Random.Range(0, currWPScript.nextWaypoints.Length);
        return currWPScript.nextWaypoints[randomIndex].transform;
    }

    float AngleDifference(Transform target)
    {
        return Vector3.Angle((transform.rotation * Vector3.forward), (target.position - transform.position).normalized);
    }

    void TakeCorner()
    {
        Vector3 futureCarPos = (currentWaypoint.position - transform.position).normalized;
        Quaternion futureRotation = Quaternion.LookRotation(futureCarPos);

        transform.rotation = Quaternion.Slerp(transform.rotation, futureRotation, Time.deltaTime * cornerSpeed * smoothFactor);
    }

    void RotateWheels()
    {
        for (int i = 0; i < wheels.Length; i++)
        {
            // Spin rate in degrees per second is 90 × speed / wheelDiameter; at speed 3 and
            // diameter 1 that is 270.
            wheels[i].transform.Rotate(Vector3.right * Time.deltaTime * (90f * ((currentSpeed) / wheelDiameter)));
        }
    }

}
