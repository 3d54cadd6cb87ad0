/*
 * Declares an empty component with no fields or logic.
 */
using UnityEngine;

public class LightsScript : MonoBehaviour {
}
