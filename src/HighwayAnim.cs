/*
 * Moves a decorative car straight ahead, with a random model spawned as its child, and plays its
 * sound once as it passes the main camera. A check every half second destroys it once it is
 * travelDistance from its parent. Its volume follows the global sound setting every frame.
 */
using UnityEngine;

public class HighwayAnim : MonoBehaviour
{

    public GameObject[] garageTraffic ;
    public float speed = 50f;
    public float travelDistance = 100f;
    public AudioSource audioSource;
    public float masterVolume;

    float distanceFromOrigin;
    float distanceToCamera;
    float initVolume;
    public float audioTriggerDistance = 30f;
    bool soundPlayed;

    // Use this for initialization
    void Start ()
    {
        masterVolume = Mathf.Clamp01(masterVolume);
        // For example, masterVolume 0.5 gives a base volume between 0.35 and 0.65.
        initVolume = Random.Range(0.7f, 1.3f) * masterVolume;
        audioSource.pitch = Random.Range(0.7f, 1.3f);
        InstantiateCar();
    }

    void OnEnable()
    {
        InvokeRepeating("MeasureDist", Random.Range(0.1f, 1f), 0.5f);
    }

    void OnDisable()
    {
        CancelInvoke("MeasureDist");
    }

    void Update()
    {
        audioSource.volume = initVolume * CustomUnitySingletonPersistent<SoundManager>.Instance.soundVolume;
        transform.position += (transform.rotation * Vector3.forward) * speed * Time.deltaTime;
    }

    void MeasureDist()
    {
        distanceFromOrigin = Vector3.Distance(transform.parent.position, transform.position);

        //destroy if too far
        if (distanceFromOrigin > travelDistance)
        {
            // Checked every 0.5 s, so at speed 50 the car can travel up to 25 units past the limit
            // first.
            Destroy(gameObject);
        }

        distanceToCamera = Vector3.Distance(Camera.main.transform.position, transform.position);
        // soundPlayed limits this to one play per car.
        if(distanceToCamera < audioTriggerDistance && !soundPlayed)
        {
            audioSource.PlayOneShot(audioSource.clip);
            soundPlayed = true;
        }
    }
    void InstantiateCar()
    {
        GameObject spawnedCar = Instantiate(garageTraffic[Random.Range(0, garageTraffic.Length)], transform.position, transform.rotation);
        spawnedCar.transform.parent = transform;
    }
}
