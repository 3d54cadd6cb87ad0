/*
 * Runs the car selection screen: the arrow buttons step DataManager's current car index within the
 * active car group, and each change calls mUpdate to refresh the buttons, stat bars and bonus
 * badges. Setting the index also stores its position in the group as the upgrade level. A car can
 * be played when it is the first, already bought, or the platform is not mobile. Otherwise it is
 * offered for diamonds, and a short balance opens the store.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using System.Collections.Generic;

public class Garage : CustomUnitySingleton<Garage>
{


	
	[Serializable]
	public class CarBonus
	{
		public int extraLife;
		public int extraTime;
	}
	
	
	/// <summary>
	/// Per-car bonuses indexed by carIndex; mUpdate reads carBonuses[carIndex], so the active group
	/// must not hold more cars than the 14 entries here.
	/// </summary>
	internal CarBonus[] carBonuses = new CarBonus[]{new CarBonus(){extraLife=0, extraTime=0},
		new CarBonus(){extraLife=0, extraTime=0},
		new CarBonus(){extraLife=0, extraTime=0},
		new CarBonus(){extraLife=0, extraTime=0},
		new CarBonus(){extraLife=0, extraTime=0},
		new CarBonus(){extraLife=1, extraTime=0},
		new CarBonus(){extraLife=0, extraTime=5},
		new CarBonus(){extraLife=2, extraTime=0},
		new CarBonus(){extraLife=0, extraTime=10},
		new CarBonus(){extraLife=2, extraTime=115},
		new CarBonus(){extraLife=2, extraTime=10},
		new CarBonus(){extraLife=2, extraTime=15},
		new CarBonus(){extraLife=2, extraTime=25},
		new CarBonus(){extraLife=2, extraTime=115},
	};
	
	public GameObject buyButton;
	public Text buyLabel;
	
	public PlayerCar playerCar;
	public GameObject garageObject;
	
	public GameObject leftButton;
	
	public GameObject menuPanel;
	
	public GameObject playButton;
	
	public GameObject rightButton;

	[Header("FillBars")]
	public Image speedFill;

	public Image nosFill;

	public Image handlingFill;

	public GameObject specialHudLife;
	
	public GameObject specialHudTime;
	
	public GameObject specialTextLife;
	
	public GameObject specialTextTime;
	
	/// <summary>
	/// Car count of the group chosen by DataManager.currentGroupCar, so the arrow limits follow the
	/// active group.
	/// </summary>
	public int maxCars{
		get{
			
			return playerCar.groups[DataManager.Instance.currentGroupCar].cars.Length;
			
		}
	}

	bool isCarFree{	
		get{			
			
			return carIndex == 0 || DataManager.Instance.persistentObject.boughtCars[carIndex]
				|| !GameManager.isMobilePlatform;
		}
		
		
	}

	/// <summary>
	/// Always the negation of isCarFree, so exactly one of the play and buy buttons is shown.
	/// </summary>
	bool isCarBuyable{	
		get{			
			
			return carIndex != 0 && !DataManager.Instance.persistentObject.boughtCars[carIndex] 
				&& GameManager.isMobilePlatform;
		}
		
		
	}


	public int carIndex{	
		get{			
			
			return DataManager.Instance.currentCar;
		}
		// Stores the index as a 0..1 fraction: with 5 cars, index 2 gives 2/4 = 0.5.
		set{
			
			DataManager.Instance.currentCar = value;
			
			DataManager.Instance.upgradeLevel = (float)DataManager.Instance.currentCar / (float)(maxCars - 1);
		}
		
		
	}
	
	int carPrice{
		
		get{
			return -1000000;
		}
	}


	/// <summary>
	/// Wires the four buttons to the handlers below; listeners added here are never removed.
	/// </summary>
	protected override void CustomAwake(){
        playButton.GetComponent<Button>().onClick.AddListener(clickNext);
        buyButton.GetComponent<Button>().onClick.AddListener(clickBuy);
        leftButton.GetComponent<Button>().onClick.AddListener(clickLeft);
        rightButton.GetComponent<Button>().onClick.AddListener(clickRight);
    }


	void OnEnable(){
		
		
		UserInterface.Instance.setPanelEnabled();
		UserInterface.Instance.setBasePanel(menuPanel);
		
		
		garageObject.SetActive(true);
		
		mUpdate();

		UserInterface.Instance.introPanel.GetComponent<IntroPanel>().showGarageText();

		GlobalAdManager.Instance.showAds();
	}
	
	
	void OnDisable(){
		
		if(garageObject != null)
			garageObject.SetActive(false);
		
	}

	
	void clickNext(){
		
		if(isCarFree)
			UserInterface.Instance.changeScreen(ScreenName.Game);
		
	}
	
	void clickRight(){
		
		
		// Stops at the group's last car, and mUpdate also hides the right arrow there.
		if(carIndex < maxCars - 1){
			
			carIndex ++;
			
			mUpdate();
			
		}
		
	}
	
	void clickLeft(){
		
		
		
		if(carIndex >0 ){
			
			carIndex --;
			
			mUpdate();
			
		}
		
	}
	
	void mUpdate(){
		
		
		leftButton.SetActive(carIndex != 0);
		rightButton.SetActive(carIndex != maxCars - 1);
		
		buyButton.SetActive(isCarBuyable);
		buyLabel.text = "Buy for " + carPrice;
		
		
		playButton.SetActive(isCarFree);

		// Each bar scales from its base up to 1: at index 0 speed is 0.1, nos 0.2 and handling
		// 0.3; at the last car all reach 1, tweened over one second.
		var tperc = (float)carIndex/(float)(maxCars-1);

		speedFill.transform.DOScaleX(tperc*.90f + .1f, 1f);
		nosFill.transform.DOScaleX(tperc*.8f + .2f, 1f);
		handlingFill.transform.DOScaleX(tperc*.7f + .3f, 1f);

		// Badges show only for positive bonuses, with the value prefixed by a plus sign.
		if(carBonuses[carIndex].extraLife > 0){
			specialHudLife.SetActive(true);
			specialTextLife.GetComponent<Text>().text = "+" + carBonuses[carIndex].extraLife;
		}
		
		else{
			specialHudLife.SetActive(false);
		}
		
		
		if(carBonuses[carIndex].extraTime > 0){
			
			specialTextTime.GetComponent<Text>().text = "+" + carBonuses[carIndex].extraTime;
			specialHudTime.SetActive(true);
		}
		else{
			
			specialHudTime.SetActive(false);
			
		}
		
		
	}


	void clickBuy(){
		
		// On success the car is marked bought and mUpdate swaps the buy button for play; otherwise
		// the store panel opens.
		if(DataManager.Instance.persistentObject.diamonds >= carPrice){
			
			DataManager.Instance.persistentObject.diamonds -= carPrice;
			AnalyticsManager.Instance.SendEventHit("BuyNewSkin", new Dictionary<string, object>{
				
				{"Index", "_" + carIndex},
				{"Value", carPrice}
				
			});
			DataManager.Instance.persistentObject.boughtCars[carIndex] = true;
			
			mUpdate();
			
		}
		else{
			
			UserInterface.Instance.goToPanel(UserInterface.Instance.storePanel);
		}
		
	}
	
}
