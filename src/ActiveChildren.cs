/*
 * Reactivates every direct child object each time this component is enabled.
 */
using UnityEngine;

public class ActiveChildren : MonoBehaviour
{
	void OnEnable ()
    {
        foreach (Transform tr in transform)
        {
            tr.gameObject.SetActive(true);
        }
    }
}
