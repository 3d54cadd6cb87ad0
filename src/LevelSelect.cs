/*
 * Shows the level grid for one chapter, with the pack index kept in DataManager. The next and
 * previous buttons step the pack within 0 to maxPacks-1 and then rebuild the grid between two
 * tweens. Each tile gets its open state, saved stars and level type through the normalized level
 * index. Clicking an open tile picks that level and opens the garage, and a locked tile can be
 * opened with a video when its unlock button shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{
	public Text packLabel;
	public GameObject levelsObject;
	public UIDynamicTable levelsTable;
	public BaseUIButtonScript panelNext;
	public BaseUIButtonScript panelPrev;

	int currentPack{
		get{
			return DataManager.Instance.currentPack;
		}
		set{
		
			DataManager.Instance.currentPack = value;
		
		}
	}

	void Start(){
	
		panelNext.onClickAction += clickNextPanel;
		panelPrev.onClickAction += clickPrevPanel;
	
	}


	void OnEnable(){
		mUpdate();
	}

	public void clickNextPanel(GameObject button){
	
		currentPack ++;
		// An overshoot is undone with no refresh: with 3 packs, pack 2 goes to 3 and back to 2.
		if(currentPack >= DataManager.maxPacks){
		
			currentPack = DataManager.maxPacks - 1;
		
		}
		
		else{
		
			levelsUpdate();
		
		}
	}

	public void clickPrevPanel(GameObject button){
		
		currentPack --;
		if(currentPack < 0){
			
			currentPack = 0;
			
		}
		
		else{
			
			levelsUpdate();

			
		}
	}


	void levelsUpdate(){
		
		// The grid is rebuilt in the first tween's callback, and the second tween runs once it is
		// filled.
		levelsObject.playTween(true, .5f, (a)=>{
		
			mUpdate();

			levelsObject.playTween(false);
		
		});

	
	}
	
	void mUpdate(){
	
		packLabel.text =  "CHAPTER: " + (currentPack + 1);
		panelNext.SetActive(currentPack != DataManager.maxPacks - 1);
		panelPrev.SetActive(currentPack != 0);

	
		for (int i = 0; i < levelsTable.elementsList.Count; i++) {

		
			// Stars and type are looked up by the normalized level, while the tile and its click
			// use the index within the pack.
			levelsTable.elementsList[i].GetComponent<LevelButton>().setButton(i, DataManager.Instance.isLevelActive(currentPack, i), 
				                                                                  DataManager.Instance.persistentObject.starsLevels[DataManager.Instance.getLevelNormal(i)], 
			                                                                      clickLevel, (int)CustomUnitySingleton<LevelContainer>.Instance.levelArray[DataManager.Instance.getLevelNormal(i)].levelType);
		}
		
		
	}


	public void clickLevel(int index){
	
		if(DataManager.Instance.isLevelActive(currentPack, index)){
			DataManager.Instance.currentLevel = index;
			UserInterface.Instance.changeScreen(ScreenName.Garage);
		}
		else{
			// Requires the tile's own unlock button to be showing, so the rules in
			// LevelButton.Update also govern this path.
			if(GlobalAdManager.Instance.hasVideo("video")
				&& levelsTable.elementsList[index].GetComponent<LevelButton>().unlockButton.activeSelf){
				GlobalAdManager.Instance.showVideoAds(()=>{
					DataManager.Instance.unlockLevel(currentPack, index);
				
					// Only this tile is refreshed after the unlock, not the whole grid.
					levelsTable.elementsList[index].GetComponent<LevelButton>().updateButton(index, DataManager.Instance.isLevelActive(currentPack, index), 
						                                                                     DataManager.Instance.persistentObject.starsLevels[DataManager.Instance.getLevelNormal(index)]
					, (int)CustomUnitySingleton<LevelContainer>.Instance.levelArray[DataManager.Instance.getLevelNormal(index)].levelType);
				
				}, "video");
			
			}
		
		}
	
	}
	
}
