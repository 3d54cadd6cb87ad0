/*
 * Repeatedly spawns a random car prefab at this transform, as its child, while enabled.
 */
using UnityEngine;

public class CarSpawner : MonoBehaviour
{
    public GameObject[] Cars;
    public float spawnFrequency = 1f;

	// Use this for initialization
	void OnEnable () {
        spawnFrequency = Mathf.Clamp01(spawnFrequency);

        // The interval is fixed per enable: with frequency 0.5 it lies between 2 and 12 seconds.
        InvokeRepeating("SpawnCar", 0f, 1f / spawnFrequency * Random.Range(1f, 6f));
	}

    void OnDisable()
    {
        CancelInvoke("SpawnCar");
        StopAllCoroutines();
    }

    void SpawnCar()
    {
        GameObject spawnedCar = Instantiate(Cars[Random.Range(0, Cars.Length)], transform.position, transform.rotation);
        spawnedCar.transform.parent = transform;
    }
}
