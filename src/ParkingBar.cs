/*
 * Only holds scene references to a slider, a countdown object and a timer label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkingBar : MonoBehaviour {
	public Slider progressBar;
	public GameObject countDownObject;
	public Text timerLabel;
}
