/*
 * Runs one level's in-game HUD and its round flow: enabling it resets the timer, health and stars,
 * activates the map and level, and shows the opening message. Update works as a small state
 * machine: it moves from Init to Game on the first throttle or reverse input, and pauses whenever
 * the HUD panel is not the active panel. Only in Game does it advance the clock and call the
 * level's mUpdate. Collisions, the time limit and winGame all set End, which stops the clock and
 * routes to the fail or complete panel through UserInterface, and the click handlers then
 * continue, restart or leave the level.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameHud : CustomUnitySingleton<GameHud>
{

	/// <summary>
	/// Seconds taken off the elapsed time when a failed level is continued.
	/// </summary>
	private const int BONUS_TIME = 30;

	/// <summary>
	/// Init waits for the first driving input, Game runs the clock and level logic, Pause is
	/// entered while another panel covers the HUD, and End freezes the round after a win or fail.
	/// </summary>
	public enum ParkingState{
		Pause,
		Init,
		Game,
		End,
		Menu
	}


	public GameObject hudPanel;
	public GameObject gameContainer;
	public GameObject tutorialPanel;
	public GameObject failPanel;
	public GameObject completePanel;
	public ParkingBar parkingBar;
	public Text heartLabel;
	public GameObject[] starsObjects;
	public PlayerCar playerCar;
	public Text timeLabel;

	/// <summary>
	/// Fail cause given to setContinueFailPanel: 0 when health runs out, 1 when time runs out;
	/// continueLevelFromFail also checks for 2.
	/// </summary>
	internal int failReasonIndex;

	/// <summary>
	/// Set once the player continues after a fail, which rules out the three-star result.
	/// </summary>
	private bool hasGameContinued;
	internal LevelClass currentLevel;
	/// <summary>
	/// Seconds spent in Game while not parking, compared against the currentLevel.timeLevel
	/// thresholds.
	/// </summary>
	internal float levelTime;
	internal ParkingState currentState;
	internal int health;

	void OnEnable(){
	

		// Hides every child first so only the panels set up below end up visible.
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).gameObject.SetActive(false);
		}

		UserInterface.Instance.setPanelEnabled();
		UserInterface.Instance.setBasePanel(hudPanel);

		parkingBar.gameObject.SetActive(false);
		gameContainer.SetActive(true);


		AnalyticsManager.Instance.levelEvent("LevelStart");

		hasGameContinued = false;

		levelTime = 0;
		currentState = ParkingState.Init;
	
	
	
		// Must be read before setActiveMap and initialize, which both act on this level.
		currentLevel = LevelContainer.Instance.currentLevel;

		LevelContainer.Instance.setActiveMap(currentLevel.mapObject);
		LevelContainer.Instance.setActiveLevel(DataManager.Instance.currentLevelNormal);

		currentLevel.initialize();
	
		foreach (var item in starsObjects) {
			item.SetActive(false);
		}

		health = DataManager.Instance.maxHealth;
		heartLabel.text = health.ToString();
	
	
		
		// Passing true restarts the message index so the level's first message is shown.
		UserInterface.Instance.introPanel.GetComponent<IntroPanel>().showLevelText(true);
		

		GlobalAdManager.Instance.showAds();
	
	}



	void OnDisable(){
	
		StopAllCoroutines();
	
		if(gameContainer != null)
			gameContainer.SetActive(false);
		
	}



	public void endTutorial(){
	}

	public void startGame(){

		currentState = ParkingState.Game;

	}


	void Update(){
	
		// Shows the time remaining before the third threshold, which acts as the level's time
		// limit.
		timeLabel.text = Utils.FormatSeconds(currentLevel.timeLevel[2] - levelTime);

		// Live star preview: when finalStars is 2, the first two star objects show and the rest
		// hide.
		for (int i = 0; i < starsObjects.Length; i++) {
		
			starsObjects[i].setVisibleTween(i < finalStars);
		}
	
		if(currentState == ParkingState.Init){
		
			if(GameController.Instance.throttle > 0 || GameController.Instance.reverse > 0)
				currentState = ParkingState.Game;
		
		}

		// Covering the HUD with another panel pauses the round, and making it active again resumes
		// it.
		if(currentState == ParkingState.Game && !UserInterface.Instance.isPanelActive(hudPanel))
			currentState = ParkingState.Pause;
		
		if(currentState == ParkingState.Pause	&& UserInterface.Instance.isPanelActive(hudPanel))
			currentState = ParkingState.Game;
		
		if(currentState == ParkingState.Game && !currentLevel.isParking){
		
			// The clock only runs while the car is not in the parking phase.
			levelTime += Time.deltaTime;
		
			// setContinueFailPanel switches to End, so this branch stops and the fail panel is
			// requested only once.
			if(levelTime >= currentLevel.timeLevel[2]){
			
				setContinueFailPanel(1);
			}
		
		}


		// Runs after the timeout check, so on the frame time runs out the level is not updated.
		if(currentState== ParkingState.Game){
		
			currentLevel.mUpdate();
		}


	}

	/// <summary>
	/// value works as a remaining fraction: the bar fills to 1 - value and is shown only while
	/// value is below 0.9, and winTime is rounded for the countdown, so 2.6 shows as 3.
	/// </summary>
	public void closeToPark(float value, bool isParking, float winTime){
	
		
		parkingBar.gameObject.SetActive(true);

		parkingBar.gameObject.setActiveTween(value < .9f, true);

		parkingBar.progressBar.value = 1 - value;
		parkingBar.countDownObject.SetActive(isParking);
		parkingBar.timerLabel.text = LocalDataManager.Instance.localizedText("WaitKey") + " " + Mathf.RoundToInt(winTime);

	
	}
	


	
	public void setContinueFailPanel(int reason){
		
		failReasonIndex = reason;
		currentState = ParkingState.End;

		// Clears the base panel first; the interstitial and the fail panel are shown in its
		// callback.
		UserInterface.Instance.setNewBasePanel(null, ()=>{


			GlobalAdManager.Instance.showInterstitial("loose",null);

			UserInterface.Instance.setNewBasePanel(failPanel, null);
		
		});

		GlobalAdManager.Instance.showAds();
	
	
	}



	public void clickAbandonLevel(){
	
		currentState = ParkingState.End;

		UserInterface.Instance.setNewBasePanel(null, ()=>{
		
			
			GlobalAdManager.Instance.showAds();

			
			failPanel.playTween();
		
		});
	}


	/// <summary>
	/// The level state is reset before the video is requested; the callback logs the event, returns
	/// to Game and restores the HUD panel, which keeps Update from treating the round as paused.
	/// </summary>
	public void clickContinueForFree(){
	

		continueLevelFromFail();
		GlobalAdManager.Instance.showVideoAds(()=>{

			AnalyticsManager.Instance.levelEvent("LevelContinueWithAds");

			currentState = ParkingState.Game;
			UserInterface.Instance.setNewBasePanel(hudPanel, null);

		}, "video");
		
	
	}


	public void continueLevelFromFail(){
	
		health = DataManager.Instance.maxHealth;
		heartLabel.text = health.ToString();

		// 50 elapsed seconds become 20, and anything under 30 becomes 0.
		levelTime = levelTime < BONUS_TIME ? 0: levelTime - BONUS_TIME;
	
	
		// Reason 2 clears the police cars in range before the round resumes.
		if(failReasonIndex == 2 && currentLevel.GetComponentInChildren<PoliceCarContainer>() != null)
			currentLevel.GetComponentInChildren<PoliceCarContainer>().removeInRange();
	
		playerCar.resetBoxContainer();
	
		hasGameContinued = true;
		failPanel.SetActive(false);

		hudPanel.SetActive(true);
		

	}



	/// <summary>
	/// With timeLevel {30,60,90}, 25 s without a continue gives 3 stars, 25 s after a continue
	/// gives 2, 45 s gives 2 and 75 s gives 1.
	/// </summary>
	public int finalStars{
	
		get{
			return levelTime < currentLevel.timeLevel[0] && !hasGameContinued ?  3 : (levelTime < currentLevel.timeLevel[1] ? 2: 1);
		
		}
	
	}


	public void winGame(){
	
		currentState = ParkingState.End;

		// finalStars is read after End is set, so levelTime no longer changes between the two
		// reads.
		AnalyticsManager.Instance.levelEvent("LevelWin", finalStars);

		DataManager.Instance.levelComplete(finalStars);

		UserInterface.Instance.setNewBasePanel(null, ()=>{
		
			
			GlobalAdManager.Instance.showAds();

			completePanel.playTween();

		});
	
	}

	public void restartClick(){

		parkingBar.gameObject.SetActive(false);
		UserInterface.Instance.changeScreen(ScreenName.Game, null, ()=>{
		
			
			GlobalAdManager.Instance.showAds();

		});
	
	}

	public void clickContinueFromWin(){
	
		DataManager.Instance.setNextLevel();

		UserInterface.Instance.changeScreen(ScreenName.Garage);
	
	}

	public void clickContinueFromFail(){
	
		currentState = ParkingState.End;

		hudPanel.SetActive(false);
		
		// The callback records the level as complete with one star, then goes to the garage.
		GlobalAdManager.Instance.showVideoAds(()=>{
		
			print("Fail ads continue end!!!");
			DataManager.Instance.levelComplete(1);
		
			AnalyticsManager.Instance.levelEvent("LevelContinueFromLose", finalStars);

			UserInterface.Instance.changeScreen(ScreenName.Garage);
			
			
	
		}, "video");
		
	}
	
	public void levelClick(){

		currentState = ParkingState.Init;
		UserInterface.Instance.changeScreen(ScreenName.Titlescreen, UserInterface.Instance.levelSelect);
	
	}

	public void menuClick(){

		currentState = ParkingState.Init;
		UserInterface.Instance.changeScreen(ScreenName.Titlescreen,null, ()=>{
		
			
			GlobalAdManager.Instance.showAds();

		
		});
	
	}

	public void garageClick(){
	
		currentState = ParkingState.Init;
		UserInterface.Instance.changeScreen(ScreenName.Garage);

	}

	public void resetProgress(){
	
		DataManager.Instance.resetProgress();
	
	}


	public void hitCheckPoint(){
		
	}


	public void hitParkSpot(){
	
		Debug.Log("[GameHud]: Hit park Spot" + currentLevel.currentSpotIndex);

		UserInterface.Instance.introPanel.GetComponent<IntroPanel>().showLevelText(false);
	}


	public void onPlayerCollision(){
	
		// The guard keeps hits after zero from driving health negative or reopening the fail
		// panel.
		if(health > 0){
			health --;

			heartLabel.text = health.ToString();
			if(health == 0){
			
				setContinueFailPanel(0);
			}
		}
	
	}


	
}
