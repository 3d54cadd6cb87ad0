/*
 * Keeps AI traffic around the player's car. Cars spawn on random child waypoints between
 * minSpawningDistance and maxSpawningDistance from the player and are destroyed beyond
 * carDestroyDistance. OnEnable gathers waypoints and starts a once-per-second cull plus a
 * one-second burst that fills the scene with a shorter minimum distance. During play, Update keeps
 * trying random waypoints while fewer than maxCars are active, and CarAntenna also updates the
 * tracked list through RemoveCar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrafficManager : MonoBehaviour
{
    [SerializeField]
    public PlayerCar playerCar;
    internal List<GameObject> activeCars;
    internal WaypointScript[] waypointList;
    public int maxCars = 10;
    public int wpChecksPerFrame = 5;
    public GameObject[] aiCarPool;


    public float minSpawningDistance = 100f;
    public float maxSpawningDistance = 200f;
    public float carDestroyDistance = 300f;
    public float safeDeploymentDist = 20f;

	// Use this for initialization
	void OnEnable ()
    {
        // Passing true includes waypoints on inactive objects.
        waypointList = GetComponentsInChildren<WaypointScript>(true);
        Debug.Log("[TrafficManager]: We have " + waypointList.Length + " waypoints");
        activeCars = new List<GameObject>();
        InvokeRepeating("CheckAICars", 0f, 1f);
        StartCoroutine(InitialInstantiation());
	}

    void OnDisable()
    {
        CancelInvoke("CheckAICars");
        StopAllCoroutines();
        for (int i = 0; i < activeCars.Count; i++)
        {
            Destroy(activeCars[i]);
        }
        activeCars = new List<GameObject>();
    }

    void Update()
    {
        if (CustomUnitySingleton<GameHud>.Instance.currentState != GameHud.ParkingState.Game)
        {
            return;
        }
        // The count is checked once per frame, so the tries of a single frame can add several
        // cars.
        if (activeCars.Count < maxCars)
        {
            for (int i = 0; i < wpChecksPerFrame; i++)
            {
                CheckIfSpawnable(waypointList[Random.Range(0, waypointList.Length)].gameObject, minSpawningDistance);
            }
        }
    }

    void CheckAICars()
    {
        for (int i = 0; i < activeCars.Count; i++)
        {
            if (Vector3.Distance(playerCar.currentSkin.transform.position, activeCars[i].transform.position) > carDestroyDistance)
            {
                Destroy(activeCars[i].gameObject);
                activeCars.RemoveAt(i);
                // Steps back so the car shifted into slot i by RemoveAt is still checked.
                i--;
            }
        }
    }

    void CheckIfSpawnable(GameObject go, float dist)
    {
        float checkDist = Vector3.Distance(playerCar.currentSkin.transform.position, go.transform.position);
        if (checkDist >= dist && checkDist <= maxSpawningDistance)
        {
            bool isSafe = true;
            for (int i = 0; i < activeCars.Count; i++)
            {
                // Any active car within safeDeploymentDist of the waypoint blocks the spawn.
                if (Vector3.Distance(activeCars[i].transform.position, go.transform.position) < safeDeploymentDist)
                {
                    isSafe = false;
                    break;
                }
            }
            if (isSafe)
            {
                InstantiateCar(go);
            }
        }
    }

    void InstantiateCar(GameObject go)
    {
        GameObject spawnedCar = Instantiate(aiCarPool[Random.Range(0, aiCarPool.Length)], go.transform.position, go.transform.rotation);
        // Set before the new CarAI's Start runs, which needs it to choose its next waypoint.
        spawnedCar.GetComponent<CarAI>().currentWaypoint = go.transform;
        spawnedCar.transform.parent = transform;
        activeCars.Add(spawnedCar);
    }

    IEnumerator InitialInstantiation()
    {
        float startTime = Time.time;
        // Runs regardless of game state, with 20 tries per frame and a minimum distance of 20
        // instead of minSpawningDistance.
        while (Time.time < startTime + 1f && activeCars.Count < maxCars)
        {
            for (int i = 0; i < 20; i++)
            {
                CheckIfSpawnable(waypointList[Random.Range(0, waypointList.Length)].gameObject, 20f);
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public void RemoveCar(GameObject go)
    {
        activeCars.Remove(go);
        Destroy(go);
    }
}
