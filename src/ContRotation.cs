using UnityEngine;

public class ContRotation : MonoBehaviour {
    public float rotationsPerMinute = 10f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // 6° per second per rpm (360/60). For example, 10 rpm gives 60°/s.
        transform.Rotate(0f, 6f * rotationsPerMinute * Time.deltaTime, 0f);
	}
}
