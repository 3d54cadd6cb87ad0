/*
 * Plays each feature through the typed-command interface on a fresh scene from GameTest, then
 * checks what `show` and `find` print, the live components, or the JSON save on disk. Play, Drive
 * and DriveToParking chain the clicks and timed holds that reach a running mission, and most tests
 * start with one of them. Hud, Car and Save look up their objects on every access, so they follow
 * the current scene, car skin and save even after a rebuild. Commands that Run would reject, such
 * as a click while an ad shows, go straight to Commands.Run.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test per job of the jobs list, played the player's way: typed commands, then what `show` prints, the objects and the save.
public class JobTests : GameTest
{
	static GameHud Hud { get { return GameHud.Instance; } }
	static Transform Car { get { return Hud.playerCar.currentSkin.transform; } }
	static PersistentObjectData Save { get { return DataManager.Instance.persistentObject; } }

	// From the title screen to mission `level` of chapter 1 with the first car, its story text closed.
	void Play(int level)
	{
		// Mission 1 is open on a fresh save; unlockLevel takes a 0-based index, so level 3 unlocks
		// index 2, mission 3 itself, since a locked mission opens no garage (Job03).
		if (level > 1) DataManager.Instance.unlockLevel(0, level - 1);
		Run("click Play", "click Level" + level);
		// Only missions 1 and 2 put story text over the garage in these tests, so only they need
		// this extra close before GaragePlay can be clicked.
		if (level <= 2) Run("click IntroClose");
		// The second IntroClose shuts the mission's own story panel; until it does, throttle
		// neither moves the car nor runs the clock (Job11).
		Run("click GaragePlay", "click IntroClose");
	}

	/// <summary>
	/// Both arguments go into the wait command as typed text, so they are seconds such as "1.44";
	/// each pedal is released so none stays held afterward.
	/// </summary>
	void Drive(string gas, string brake)
	{
		Run("hold Gas", "wait " + gas, "release Gas", "hold Brake", "wait " + brake, "release Brake");
	}

	// From the start point: past the checkpoint at 40, then stopped on the parking place at 80.
	void DriveToParking()
	{
		// The durations are tuned to how the chosen vehicle speeds up and brakes; Job07 drives the
		// same two legs on mission 2, so a change to either vehicle's handling moves where it
		// stops in three tests.
		Drive("5", "1.44");
		Drive("2.5", "0.74");
	}

	bool Visible(string name)
	{
		// An object counts as shown only when find reports it active and its local scale is
		// exactly one, so one still scaling in or out counts as hidden.
		return Run("find " + name).Contains(": active") && GameObject.Find(name).transform.localScale == Vector3.one;
	}

	JsonElement Saved()
	{
		// Reads the save as it last stood on disk, so the game must have written it first; Job16
		// types quit before each read.
		return JsonDocument.Parse(File.ReadAllText(Path.Combine(dataPath, "PersistentObjectData.json"))).RootElement;
	}

	[Fact]
	public void Job01_Start_TitleShowsDiamondsAndPlayOpensLevelSelect()
	{
		// The save is edited before the title refreshes; the 0.1 s wait lets the coins label pick
		// up 250 from diamonds.
		Save.diamonds = 250;
		string s = Run("wait 0.1", "show");
		Assert.Contains("Coins: 250", s);
		Assert.Contains("[Play]", s);
		// PackLabel belongs to level select, so it is absent while the title is up and appears
		// after Play.
		Assert.DoesNotContain("PackLabel", s);
		Assert.Contains("PackLabel: CHAPTER: 1", Run("click Play", "show"));
	}

	[Fact]
	public void Job02_LevelSelect_ChaptersAndMissionButtons()
	{
		// starsLevels[0] is mission 1 of chapter 1, so two stars draw Star1 and Star2 only;
		// mission 2 is locked with Unlock2, while locked mission 3 gets no unlock button.
		Save.starsLevels[0] = 2;
		string s = Run("click Play", "show");
		Assert.Contains("PackLabel: CHAPTER: 1", s);
		Assert.DoesNotContain("[LevelPrev]", s);
		Assert.Contains("Level8Title: 08", s);
		Assert.Contains("Level1Star2: *", s);
		Assert.DoesNotContain("Level1Star3", s);
		Assert.DoesNotContain("Locked1", s);
		Assert.Contains("Locked2: locked", s);
		Assert.Contains("[Unlock2]", s);
		Assert.DoesNotContain("[Unlock3]", s);
		// Button names count from 1 while levelType.index counts from 0: Level1 to Level3 map to
		// 0, 1 and 2.
		Assert.Equal(new[] { 0, 1, 2 }, Enumerable.Range(1, 3).Select(i => Find<LevelButton>("Level" + i).levelType.index));
		// Each wait lets the chapter change finish before the next click; two clicks from chapter
		// 1 reach chapter 3, where LevelNext is gone and even mission 1 is locked since nothing
		// there was unlocked.
		s = Run("click LevelNext", "wait 1", "click LevelNext", "wait 1", "show");
		Assert.Contains("PackLabel: CHAPTER: 3", s);
		Assert.Contains("[LevelPrev]", s);
		Assert.DoesNotContain("[LevelNext]", s);
		Assert.Contains("Locked1: locked", s);
		Assert.Contains("[Unlock1]", s);
		Assert.Contains("PackLabel: CHAPTER: 2", Run("click LevelPrev", "wait 1", "show"));
	}

	[Fact]
	public void Job03_ChooseMission_LockedOpensNothingUnlessAVideoUnlocksIt()
	{
		// Level3 is locked, so after waiting past a screen change the level select is still up
		// with no garage.
		Run("click Play", "click Level3", "wait 1.1");
		string s = Show();
		Assert.Contains("Locked3: locked", s);
		Assert.DoesNotContain("[GaragePlay]", s);
		// Unlock2 opens mission 2 in the save but leaves the player on level select; the garage,
		// with mission 2's story, comes only with the next click on Level2.
		s = Run("click Unlock2", "wait 1.1", "show");
		Assert.DoesNotContain("Locked2", s);
		Assert.DoesNotContain("[GaragePlay]", s);
		Assert.True(DataManager.Instance.isLevelActive(0, 1));
		Assert.Contains("IntroText: Time to prove", Run("click Level2", "show"));
		Assert.Contains("[GaragePlay]", Show());
	}

	[Fact]
	public void Job04_Garage_StoryCarsStatsBonusesBuyAndPlay()
	{
		string s = Run("click Play", "click Level1", "show");
		Assert.Contains("IntroTitle: Garage", s);
		Assert.Contains("IntroText: Ah, there's the new recruit", s);
		Assert.DoesNotContain("[GarageLeft]", s);
		Assert.Contains("[GaragePlay]", s);
		Assert.DoesNotContain("[Buy]", s);
		// Five GarageRight clicks step from car 1 to car 6, and the wait lets the turntable
		// settle; car 6 is not owned, so Buy stands where GaragePlay was.
		s = Run("click IntroClose", "click GarageRight", "click GarageRight", "click GarageRight", "click GarageRight", "click GarageRight", "wait 1", "show");
		Assert.Contains("[GarageLeft]", s);
		Assert.Contains("LifeBonusText: +1", s);
		Assert.DoesNotContain("TimeBonus", s);
		Assert.Contains("[Buy]", s);
		Assert.DoesNotContain("[GaragePlay]", s);
		// Expected speed bar width: 0.1 + 0.9 × 5 / 6 = 0.85, compared to three decimals.
		Assert.Equal(0.1f + 0.9f * 5 / 6, Find<Image>("SpeedFill").transform.localScale.x, 3);
		// The sixth click reaches car 7, the last, so GarageRight disappears.
		s = Run("click GarageRight", "show");
		Assert.Contains("TimeBonusText: +5", s);
		Assert.DoesNotContain("[GarageRight]", s);
		s = Run("click Buy", "click GaragePlay", "show");
		// Mission 1's clock starts at 1:20 with the first car (Job11); car 7's +5 time bonus makes
		// it 1:25.
		Assert.Contains("Time: 1:25", s);
		Assert.Equal("Car7", Hud.playerCar.currentSkin.name);
	}

	[Fact]
	public void Job05_MissionStart_TruckAtStartClockWaitsForThrottle()
	{
		DataManager.Instance.unlockLevel(0, 1);
		string s = Run("click Play", "click Level2", "click IntroClose", "click GaragePlay", "show");
		Assert.Contains("IntroTitle: Chapter 1   Mission 2", s);
		Assert.Contains("IntroText: That cargo right there", s);
		Assert.Contains("Hearts: 3", s);
		Assert.Contains("Time: 1:28", s);
		Assert.Equal(new[] { "Map1" }, LevelContainer.Instance.mapObjects.Where(m => m.activeSelf).Select(m => m.name));
		Assert.Equal(new[] { "Mission2" }, LevelContainer.Instance.levelArray.Where(l => l.gameObject.activeInHierarchy).Select(l => l.name));
		Assert.Equal("Truck1", Car.name);
		// Mission 2 is a delivery, so the truck's cargo container is active.
		Assert.True(Hud.playerCar.boxContainer.activeInHierarchy);
		// Two seconds of idling after the story closes leave the clock at 1:28; only throttle
		// starts it, and two seconds of gas bring it to 1:26 with the third star still shown.
		Assert.Contains("Time: 1:28", Run("click IntroClose", "wait 2", "show"));
		s = Run("hold Gas", "wait 2", "show");
		Assert.Contains("Time: 1:26", s);
		Assert.True(Visible("HudStar3"));
	}

	[Fact]
	public void Job06_Drive_ButtonsKeysTiltAndHandbrake()
	{
		Play(1);
		// The Vertical axis at 1 drives forward while the Right button steers, so after 2 s the
		// car is ahead (z > 2) and to the right (x > 0.5).
		Run("key Vertical 1", "hold Right", "wait 2", "release Right", "key Vertical 0");
		Assert.True(Car.position.z > 2 && Car.position.x > 0.5f, Car.position.ToString());
		EVP.VehicleController vc = Car.GetComponent<EVP.VehicleController>();
		// Space drives the handbrake input to 1 within one short wait.
		Run("key space 1", "wait 0.1");
		Assert.Equal(1, vc.handbrakeInput);
		Assert.Contains("LeftTilt: inactive", Run("find LeftTilt"));
		Save.steerType = 1;
		Save.steerPosition = 0;
		// Called by hand so the steer settings just written to the save take effect now: tilt
		// control swaps the steering buttons for the tilt panel.
		GameController.Instance.mUpdate();
		Assert.Contains("LeftTilt: active", Run("find LeftTilt"));
		Assert.Contains("RightSteer: inactive", Run("find RightSteer"));
		// A tilt of -0.5 on x gives a negative steer input half a second later.
		Input.acceleration = new Vector3(-0.5f, 0, 0);
		Run("wait 0.5");
		Assert.True(vc.steerInput < 0);
	}

	[Fact]
	public void Job07_CheckpointsAndParking_ReachedSpotsMoveOn()
	{
		Play(2);
		Drive("5", "1.44");
		// After the first leg the checkpoint is passed, so the current spot is index 1.
		Assert.Equal(1, Hud.currentLevel.currentSpotIndex);
		Drive("2.5", "0.74");
		// One second after stopping on the spot the bar is full and the countdown reads 4, and the
		// guide arrow is hidden while parking.
		string s = Run("wait 1", "show");
		Assert.Contains("ParkingBar: 1.00", s);
		Assert.Contains("ParkingTimer: Wait 4", s);
		Assert.Contains("Arrow(Clone): inactive", Run("find Arrow(Clone)"));
		// Once the hold completes the mission moves on to spot index 2, shows the next story text
		// and brings the arrow back.
		s = Run("wait 4.1", "show");
		Assert.Equal(2, Hud.currentLevel.currentSpotIndex);
		Assert.Contains("IntroText: Good! Now hurry up to the warehouse", s);
		Assert.Contains("Arrow(Clone): active, position (0.0, 4.0, 80", Run("find Arrow(Clone)"));
	}

	[Fact]
	public void Job08_Win_StarsTimesRewardNextMissionAndContinue()
	{
		Play(1);
		DriveToParking();
		// Six seconds cover the parking hold; driving took 5 + 1.44 + 2.5 + 0.74 = 9.68 s, shown
		// as 0:09, under the 1:00 target, so three stars.
		string s = Run("wait 6", "show");
		Assert.Contains("WinTarget: Target time: 1:00", s);
		Assert.Contains("WinTime: Mission time: 0:09", s);
		Assert.Contains("RewardLabel: Reward: 4000", s);
		Assert.True(Visible("WinStar3"));
		// The fresh save had no diamonds, so the balance equals the 4000 reward; the win also
		// unlocks mission 2.
		Assert.Equal(4000, Save.diamonds);
		Assert.Equal(3, Save.starsLevels[0]);
		Assert.True(DataManager.Instance.isLevelActive(0, 1));
		// Continue leads to mission 2's garage story.
		Assert.Contains("IntroText: Time to prove", Run("click WinContinue", "show"));
	}

	/// <summary>
	/// Each row gives a mission, the expected fail title and its first time limit, then the steps:
	/// holding left and gas for 26 s, tapping gas to start the clock and waiting out mission 1's 80
	/// s last limit, or moving a crate onto a building.
	/// </summary>
	[Theory]
	[InlineData(1, "You crashed!", "1:00", "hold Left", "hold Gas", "wait 26")]
	[InlineData(1, "Time over!", "1:00", "hold Gas", "wait 0.1", "release Gas", "wait 80")]
	[InlineData(2, "Cargo Dropped!", "1:08", "hold Gas", "wait 0.5", "drop a crate")]
	public void Job09_Fail_ShowsTheReasonAndTargetTime(int level, string title, string target, params string[] commands)
	{
		Play(level);
		foreach (string c in commands)
		{
			// No command drops cargo, so the crate is teleported into Building1, which the next
			// frames see as the crate hitting something else.
			if (c == "drop a crate") Find<FrailPackage>("Crate1").transform.position = GameObject.Find("Building1").transform.position;
			else Run(c);
		}
		string s = Run("wait 0.5", "show");
		Assert.Contains("FailTitle: " + title, s);
		Assert.Contains("FailTarget: Target time: " + target, s);
		// A failed mission offers no Abandon button.
		Assert.DoesNotContain("[Abandon]", s);
	}

	[Fact]
	public void Job10_AfterFail_ContinueSkipRestartAbandonAndLeave()
	{
		Play(1);
		// Four and a half seconds of driving while steering left costs one of the three hearts.
		Run("hold Left", "hold Gas", "wait 4.5", "release Gas", "release Left");
		Assert.Contains("Hearts: 2", Show());
		// Abandon brings up an ad together with a Continue button.
		string s = Run("click Abandon", "show");
		Assert.StartsWith("Ad: showing", s);
		Assert.Contains("[Continue]", s);
		// Called directly because Run fails any output starting with "an ad": a click is refused
		// while the ad covers the screen.
		Assert.Equal("an ad covers the screen", Commands.Run("click Continue"));
		// Once the ad ends, Continue refills the hearts to 3 and leaves levelTime within 0.2 s of
		// zero; the third star stays hidden, as after any continue (RuleTests).
		s = Run("wait 1.1", "click Continue", "wait 1.1", "show");
		Assert.Contains("Hearts: 3", s);
		Assert.Contains("[Abandon]", s);
		Assert.InRange(Hud.levelTime, 0, 0.2f);
		Assert.False(Visible("HudStar3"));
		Vector3 stopped = Car.position;
		// The car still answers throttle after a continue.
		Run("hold Gas", "wait 0.5", "release Gas");
		Assert.NotEqual(stopped, Car.position);
		// Skip, after its ad, counts mission 1 done with one star, unlocks mission 2 and returns
		// to the garage.
		s = Run("click Abandon", "wait 1.1", "click Skip", "wait 1.1", "show");
		Assert.Contains("[GaragePlay]", s);
		Assert.Equal(1, Save.starsLevels[0]);
		Assert.True(DataManager.Instance.isLevelActive(0, 1));
		// Restart reopens mission 1's story with the car back on its start point.
		s = Run("wait 1", "click GaragePlay", "wait 1.1", "click IntroClose", "wait 1", "click Abandon", "wait 1.1", "click Restart", "show");
		Assert.Contains("IntroTitle: Chapter 1   Mission 1", s);
		Assert.Equal(Hud.currentLevel.startPoint.transform.position, Car.position);
		// On the abandon panel, Levels, Garage and Menu lead to level select, the garage and the
		// title in turn.
		Assert.Contains("PackLabel", Run("wait 1.1", "click IntroClose", "click Abandon", "wait 1.1", "click Levels", "show"));
		Assert.Contains("[GaragePlay]", Run("click Level1", "wait 1.1", "click IntroClose", "click GaragePlay", "wait 1.1", "click IntroClose", "click Abandon", "wait 1.1", "click Garage", "show"));
		s = Run("wait 1.1", "click IntroClose", "click GaragePlay", "wait 1.1", "click IntroClose", "click Abandon", "wait 1.1", "click Menu", "show");
		Assert.Contains("[Play]", s);
		Assert.DoesNotContain("PackLabel", s);
	}

	[Fact]
	public void Job11_Pause_ClockStopsUnderAPanel()
	{
		// The first IntroClose only shuts the garage story; the mission's panel still covers the
		// game, so two seconds of gas leave the clock at 1:20 and the car at the origin.
		Run("click Play", "click Level1", "click IntroClose", "click GaragePlay", "hold Gas", "wait 2");
		Assert.Contains("Time: 1:20", Show());
		Assert.Equal(Vector3.zero, Car.position);
		// With the panel closed the same two seconds run the clock to 1:18 and move the car.
		Assert.Contains("Time: 1:18", Run("click IntroClose", "wait 2", "show"));
		Assert.True(Car.position.z > 1);
	}

	[Fact]
	public void Job12_Traffic_CarsSpawnDriveFadeInAndGoAway()
	{
		Play(1);
		// A tap of gas starts the mission, and traffic spawns 20 to 200 from the player.
		Run("hold Gas", "wait 0.1", "release Gas");
		TrafficManager tm = UnityEngine.Object.FindObjectOfType<TrafficManager>();
		Assert.NotEmpty(tm.activeCars);
		Assert.All(tm.activeCars, c => Assert.InRange(Vector3.Distance(c.transform.position, Car.position), 20, 200));
		GameObject ai = tm.activeCars[0];
		FadeInController fade = ai.GetComponent<FadeInController>();
		// A new car starts with the Fade material and has its own back after five seconds.
		Assert.Equal("Fade", ai.GetComponent<Renderer>().sharedMaterial.name);
		Assert.Contains(ai.GetComponent<MeshFilter>().mesh.name, new[] { "Sedan", "Van" });
		Vector3 start = ai.transform.position;
		Quaternion wheel = ai.GetComponent<CarAI>().wheels[0].transform.localRotation;
		SemBase[] lights = Hud.currentLevel.mapObject.GetComponentsInChildren<SemBase>();
		// The two lights' State values are read at 0 s, 5 s and 9.1 s to pin the cycle's timing:
		// (3, 3), then (2, 3), then (3, 1).
		Assert.Equal(new[] { 3, 3 }, lights.Select(l => l.State));
		Run("wait 5");
		Assert.Same(fade.originalMaterial, ai.GetComponent<Renderer>().sharedMaterial);
		Assert.True(Vector3.Distance(start, ai.transform.position) > 5);
		Assert.NotEqual(wheel, ai.GetComponent<CarAI>().wheels[0].transform.localRotation);
		Assert.Equal(new[] { 2, 3 }, lights.Select(l => l.State));
		Run("wait 4.1");
		Assert.Equal(new[] { 3, 1 }, lights.Select(l => l.State));
		Assert.Contains("Green: active, position (180", Run("find Green"));
		// Twenty-five more seconds of gas take the player far from the start: every traffic car is
		// gone and Building1's collider is off.
		Run("hold Gas", "wait 25");
		Assert.Empty(tm.activeCars);
		Assert.False(GameObject.Find("Building1").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void Job13_Police_LightsCirclesAndBust()
	{
		Play(3);
		PoliceLights lights = Hud.currentLevel.GetComponentInChildren<PoliceLights>();
		PoliceCircle circle = Hud.currentLevel.GetComponentInChildren<PoliceCircle>();
		// Baselines compared after 0.3 s prove both animate; at that check the two flares'
		// brightness sums to 1.
		float red = lights.redFlare.brightness, size = circle.transform.localScale.x;
		Run("wait 0.3");
		Assert.NotEqual(red, lights.redFlare.brightness);
		Assert.Equal(1, lights.redFlare.brightness + lights.blueFlare.brightness, 3);
		Assert.NotEqual(size, circle.transform.localScale.x);
		// Four seconds of gas and 1.8 s of turning right bring the car into busting range of the
		// police.
		string s = Run("hold Gas", "wait 4", "hold Right", "wait 1.8", "show");
		Assert.Contains("FailTitle: Busted!", s);
		// After a continue, police car 1 is switched off.
		s = Run("wait 1", "click Continue", "wait 1.1", "show");
		Assert.Contains("[Abandon]", s);
		Assert.Contains("PoliceCar1: inactive", Run("find PoliceCar1"));
	}

	[Fact]
	public void Job14_GarageScenery_HighwayTurntableSelfRightingAndSkins()
	{
		Run("click Play", "click Level1", "click IntroClose", "wait 1");
		// The passing highway car is a TrafficModelA clone under the HighwayAnim.
		HighwayAnim passing = UnityEngine.Object.FindObjectOfType<HighwayAnim>();
		Assert.Equal("TrafficModelA(Clone)", passing.transform.GetChild(0).name);
		Transform table = GameObject.Find("Turntable").transform;
		float turn = table.eulerAngles.y;
		Transform car = GameObject.Find("GarageCar1").transform;
		// Flips the garage car upside down to watch it right itself.
		car.rotation = Quaternion.Euler(0, 0, 180);
		Run("wait 1");
		Assert.True(passing.audioSource.isPlaying);
		// The turntable turns 60 degrees per second around y, compared to one decimal.
		Assert.Equal(turn + 60, table.eulerAngles.y, 1);
		Run("wait 2.5");
		// passing == null means the highway car was destroyed after passing; by then the flipped
		// car points up again.
		Assert.True(passing == null);
		Assert.True(car.up.y > 0);
		// Setting a skin index repaints at once: index 1 gives the body Blue, and setMaterial(2)
		// gives the turntable Black.
		car.GetComponent<CarSkinElement>().index = 1;
		Assert.Equal("Blue", car.Find("Body").GetComponent<Renderer>().sharedMaterial.name);
		table.GetComponent<CarSkinMaterial>().setMaterial(2);
		Assert.Equal("Black", table.GetComponent<Renderer>().sharedMaterial.name);
		Assert.Contains("SpotLight: active", Run("find SpotLight"));
	}

	[Fact]
	public void Job15_Camera_SwitchBlendsInOneSecond()
	{
		Play(1);
		CameraManager cm = CameraManager.Instance;
		// Setting free switches the main camera at once; switching to locked blends through
		// AnimCamera.
		cm.type = CameraManager.GameCameraType.free;
		Assert.Equal("FreeCamera", Camera.main.name);
		cm.type = CameraManager.GameCameraType.locked;
		Run("wait 0.5");
		Assert.Equal("AnimCamera", Camera.main.name);
		// Halfway through, AnimCamera's height lies at least 1 inside the span between the lock
		// and free cameras; by 1.1 s the lock camera is main and AnimCamera is off.
		Assert.InRange(Camera.main.transform.position.y, cm.lockCamera.position.y + 1, cm.freeCamera.position.y - 1);
		Run("wait 0.6");
		Assert.Equal("LockCamera", Camera.main.name);
		Assert.Contains("AnimCamera: inactive", Run("find AnimCamera"));
	}

	[Fact]
	public void Job16_SavedProgress_SurvivesQuitAndResetClears()
	{
		// Buys car 2, then steps back to car 1 for mission 1, so the save records a purchase while
		// the drive uses the tuned first car.
		Run("click Play", "click Level1", "click IntroClose", "click GarageRight", "click Buy", "click GarageLeft", "click GaragePlay", "click IntroClose");
		DriveToParking();
		// quit makes the game write its save file, which is then read from disk.
		Run("wait 6", "quit");
		JsonElement saved = Saved();
		int diamonds = saved.GetProperty("diamonds").GetInt32();
		Assert.True(diamonds >= 4000);
		Assert.True(saved.GetProperty("unlockLevels")[1].GetBoolean());
		Assert.Equal(3, saved.GetProperty("starsLevels")[0].GetInt32());
		Assert.True(saved.GetProperty("boughtCars")[1].GetBoolean());
		// Rebuilding the scene loads the save again from dataPath, so the coins, stars, unlocks
		// and reward flag checked next survived the restart.
		Scene.Build();
		Assert.Contains("Coins: " + diamonds, Show());
		string s = Run("click Play", "show");
		Assert.Contains("Level1Star3: *", s);
		Assert.DoesNotContain("Locked2", s);
		Assert.True(Save.isRewardChecked[0]);
		// Reset clears unlocks, stars and bought cars but keeps the diamonds.
		Run("click LevelsClose", "click ResetProgress", "quit");
		saved = Saved();
		Assert.Equal(diamonds, saved.GetProperty("diamonds").GetInt32());
		Assert.False(saved.GetProperty("unlockLevels")[1].GetBoolean());
		Assert.Equal(0, saved.GetProperty("starsLevels")[0].GetInt32());
		Assert.False(saved.GetProperty("boughtCars")[1].GetBoolean());
	}

	[Fact]
	public void Job17_AdsAndAnalytics_ProvidersServeMusicPausesEventsLogged()
	{
		// Analytics lines go to standard error, so it is captured here and restored in finally
		// even when an assertion fails.
		var log = new StringWriter();
		TextWriter stderr = Console.Error;
		Console.SetError(log);
		int rewards = 0;
		bool closed = false;
		try
		{
			// Two video requests are made, here and through GlobalAdManager below, yet rewards
			// ends at 1.
			Find<ChartboostCustomManager>("ChartboostCustomManager").showVideo("video", () => rewards++);
			Run("wait 1", "click Play", "click Level1", "wait 0.1");
			// Music is off 0.1 s after opening the level and plays a second later.
			AudioSource music = Find<SoundManager>("SoundManager").music;
			Assert.False(music.isPlaying);
			Run("wait 1");
			Assert.True(music.isPlaying);
			// Skip shows an ad first, so the garage's Play button appears only after it ends.
			Run("click IntroClose", "click GarageRight", "click Buy", "click GarageLeft", "click GaragePlay", "wait 1.1", "click IntroClose", "click Abandon", "wait 1.1", "click Skip");
			Assert.DoesNotContain("[GaragePlay]", Show());
			Assert.Contains("[GaragePlay]", Run("wait 1.1", "show"));
			Run("wait 1.1");
			GlobalAdManager.Instance.showVideoAds(() => rewards++, "video");
			Assert.StartsWith("Ad: showing", Show());
			Run("wait 1.1");
			// The interstitial's close callback has run by the final check.
			GlobalAdManager.Instance.showInterstitial("", () => closed = true);
			Assert.StartsWith("Ad: showing", Show());
			Run("wait 1.1");
		}
		finally { Console.SetError(stderr); }
		Assert.Equal(1, rewards);
		Assert.True(closed);
		string text = log.ToString();
		// Level=0 is mission 1's 0-based index.
		Assert.Contains("[AnalyticsManager]: BuyNewSkin Index=_1", text);
		Assert.Contains("[AnalyticsManager]: LevelStart Level=0", text);
		Assert.Contains("[AnalyticsManager]: LevelContinueFromLose Level=0", text);
	}

	[Fact]
	public void Job18_CallsForOtherCode()
	{
		DataManager data = DataManager.Instance;
		data.unlockAllLevels();
		// Index 16 is chapter 3 mission 1; with every mission open setLastLevel selects the final
		// one, and this mission's 2 stars are the only ones counted.
		Save.starsLevels[16] = 2;
		data.setLastLevel();
		Assert.True(data.isLastLevel);
		Assert.Equal(2m, data.totalStars);
		string s = Run("click Play", "show");
		// Level select opens on the current mission's chapter, chapter 3.
		Assert.Contains("PackLabel: CHAPTER: 3", s);
		Assert.DoesNotContain("Locked", s);
		ItemButtonStore item = Find<ItemButtonStore>("StoreItem");
		// setButton fills the currency label, price and icon index and, with true, shows the video
		// marker.
		item.setButton("500", "$1", 2, true);
		s = Run("click LevelsClose", "click Store", "show");
		Assert.Contains("StoreItemCurrency: 500", s);
		Assert.Contains("StoreItemPrice: $1", s);
		Assert.Equal(2, item.icon.index);
		Assert.Contains("StoreItemVideo: active", Run("find StoreItemVideo"));
		// A pack button built by hand: setButton(1, …) titles it Pack 02, counting from 1 in two
		// digits, and a click passes 1 to the callback.
		PackButton pack = new GameObject("Pack", typeof(Button)).AddComponent<PackButton>();
		pack.title = new GameObject("PackTitle").AddComponent<Text>();
		pack.locked = new[] { new GameObject("PackLocked") };
		pack.free = new GameObject[0];
		int clicked = -1;
		pack.setButton(1, false, i => clicked = i);
		Assert.Contains("PackTitle: Pack 02", Run("click StoreClose", "click Pack", "show"));
		Assert.Equal(1, clicked);
		Run("click Play", "click Level1", "click GaragePlay", "click IntroClose");
		WaypointScript[] wps = Hud.currentLevel.mapObject.GetComponentsInChildren<WaypointScript>();
		// Deleting waypoint 1 links waypoint 0 straight to waypoint 2; addNewWaypoint appends at
		// the end of the list.
		wps[1].deleteWaypoint();
		Assert.Equal(new[] { wps[2].gameObject }, wps[0].nextWaypoints);
		wps[0].addNewWaypoint(wps[1].gameObject);
		Assert.Equal(new[] { wps[2].gameObject, wps[1].gameObject }, wps[0].nextWaypoints);
		LevelContainer lc = LevelContainer.Instance;
		LevelClass[] before = lc.levelArray.ToArray();
		// shuffleLevels keeps the first mission in place and reorders the rest, with the same set
		// of levels afterward.
		lc.shuffleLevels();
		Assert.Same(before[0], lc.levelArray[0]);
		Assert.NotEqual(before, lc.levelArray);
		Assert.Equal(before.OrderBy(l => l.GetInstanceID()), lc.levelArray.OrderBy(l => l.GetInstanceID()));
	}
}
