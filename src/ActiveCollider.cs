/*
 * Carries one public on/off flag; SemBase sets it true while its light is yellow or red.
 */
using UnityEngine;

public class ActiveCollider : MonoBehaviour {
    public bool isActive = true;
}
