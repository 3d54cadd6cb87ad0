using UnityEngine;

public class CopyRotation : MonoBehaviour
{
    public Transform otherWheel;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Copies the world rotation every frame. otherWheel must be assigned.
        transform.rotation = otherWheel.rotation;	
	}
}
