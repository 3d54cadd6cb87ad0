/*
 * Draws one level tile with its two-digit number, locked or open parts, star toggles and type
 * icon, and wires its click to a callback that gets the tile's index. Each frame it also decides
 * whether the video unlock button shows.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LevelButton : MonoBehaviour
{

	public Text title;

	public GameObject[] locked, free;

	public UIDynamicTable stars;

	public GameObject unlockButton;

	internal int localIndex;

	public ImageArray levelType;


	public void setButton(int index, bool isFree, int starsNumber, Action<int> clickAction, int type){

		updateButton(index, isFree, starsNumber, type);

		// LevelSelect calls setButton again on each refresh, so without clearing, every refresh
		// would add another click call.
		GetComponent<Button>().onClick.RemoveAllListeners();

		GetComponent<Button>().onClick.AddListener(()=>{
		
			clickAction(index);
		
		});


	}


	public void updateButton(int index, bool isFree, int starsNumber, int type){

		localIndex = index;

		// Zero-based index 4 is shown as 05.
		title.text = (index + 1).ToString("00");

		Utils.SetActive(locked, !isFree);
		Utils.SetActive(free, isFree);
	
		// The first starsNumber toggles are turned on, so 2 stars lights elements 0 and 1.
		for (int i = 0; i < stars.elementsList.Count; i++) {
		
			stars.elementsList[i].GetComponent<CustomToggleElements>().value = i < starsNumber;
		
		}

		levelType.index = type;

		
	}


	void Update(){
	
		if(GlobalAdManager.Instance.hasVideo("video")){
		
			// Past the first tile, unlock shows when the previous level is active and the next one
			// is not.
			if(localIndex > 0){
			
				unlockButton.SetActive(GlobalAdManager.Instance.hasVideo("video") 
				                       && DataManager.Instance.isLevelActive(DataManager.Instance.currentPack, localIndex -1)
				                       && !DataManager.Instance.isLevelActive(DataManager.Instance.currentPack, localIndex +1));
			}
			else{
			
				// The first tile of any pack after the first shows unlock whenever a video is
				// available.
				if(localIndex == 0 && DataManager.Instance.currentPack > 0){
				
					unlockButton.SetActive(GlobalAdManager.Instance.hasVideo("video"));
				
			}
		}
	
	}
	else
		unlockButton.SetActive(false);
	}
}
