/*
 * Shows the ad button only while a video ad is available, checking every frame.
 */
using UnityEngine;

public class HitContinuePanel : MonoBehaviour
{
	readonly string[] titleStrings = new string[]{"CRASHED",  "Time over", "Busted", "Cargo Dropped"};
	public GameObject adsButton;
	void OnEnable(){
	
		
	
	}
	void Update(){
	
		adsButton.SetActive(GlobalAdManager.Instance.hasVideo("video"));
	
	}
	
	
}
