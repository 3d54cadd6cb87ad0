/*
 * Checks single game rules by setting fields and positions on the live scene, then stepping frames
 * with the wait command and reading the results back. Play skips the garage by setting the mission
 * and switching screens, then forces the Game state so the clock runs without throttle. Block,
 * Place and AiCars build the precise cases: colliders at chosen points, cars at chosen poses and a
 * trimmed, frozen traffic set. Data, Save, Hud, Car and Traffic look up their objects again on
 * every access.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, set up directly on the scene's own objects where a rule needs a precise case.
public class RuleTests : GameTest
{
	static DataManager Data { get { return DataManager.Instance; } }
	static PersistentObjectData Save { get { return DataManager.Instance.persistentObject; } }
	static GameHud Hud { get { return GameHud.Instance; } }
	static Transform Car { get { return Hud.playerCar.currentSkin.transform; } }
	/// <summary>
	/// Includes inactive objects, so chapter 1's traffic manager is found even before its map is
	/// shown.
	/// </summary>
	static TrafficManager Traffic { get { return LevelContainer.Instance.mapObjects[0].GetComponentInChildren<TrafficManager>(true); } }

	// Opens mission (pack, level) with the first car, closes its story text and runs its clock.
	GameHud Play(int pack, int level)
	{
		Data.currentPack = pack;
		Data.currentLevel = level;
		// Goes straight to the game screen, skipping level select and garage; the pack and level
		// just set pick the mission.
		UserInterface.Instance.changeScreen(ScreenName.Game);
		Run("click IntroClose");
		// Forced to Game so the clock and checks run without waiting for throttle (Job05).
		Hud.currentState = GameHud.ParkingState.Game;
		return Hud;
	}

	static GameObject Block(Vector3 at, bool body = false, float speed = 0)
	{
		var go = new GameObject("Block");
		go.transform.position = at;
		go.AddComponent<BoxCollider>();
		// With a body the block moves toward -z at speed, so one placed on the car hits it at that
		// speed.
		if (body) go.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, -speed);
		return go;
	}

	static void Place(GameObject car, float z, float facing, float x = 0)
	{
		car.transform.position = new Vector3(x, 0, z);
		// Only yaw is set: 0 faces +z, 180 faces -z.
		car.transform.eulerAngles = new Vector3(0, facing, 0);
	}

	// The first n spawned AI cars of chapter 1's traffic, the rest removed, traffic frozen.
	List<GameObject> AiCars(int n)
	{
		Play(0, 0);
		// Lets the first traffic spawn; End then stops further spawning.
		Run("wait 0.1");
		Hud.currentState = GameHud.ParkingState.End;
		TrafficManager tm = Traffic;
		Assert.True(tm.activeCars.Count >= n);
		// RemoveCar takes cars out of activeCars, so the extras are copied before the loop.
		foreach (GameObject c in tm.activeCars.Skip(n).ToArray()) tm.RemoveCar(c);
		// A short wait lets the removals take effect before the list is copied.
		Run("wait 0.02");
		return tm.activeCars.ToList();
	}

	[Fact]
	public void MissionsIndexAndUnlockInOrderAcrossChapters()
	{
		Data.currentPack = 1;
		Data.currentLevel = 2;
		// Missions count 8 per chapter: pack 1, level 2 is 1 × 8 + 2 = 10.
		Assert.Equal(10, Data.currentLevelNormal);
		Assert.True(Data.isLevelActive(0, 0));
		Assert.False(Data.isLevelActive(0, 1));
		Assert.False(Data.isLevelActive(1, 0));

		Data.currentPack = 0;
		Data.currentLevel = 0;
		Data.levelComplete(2);
		// A worse later result keeps the best, so 2 then 1 stars leaves 2; each completion unlocks
		// only the next mission.
		Data.levelComplete(1);
		Assert.Equal(2, Save.starsLevels[0]);
		Assert.True(Data.isLevelActive(0, 1));
		Assert.False(Data.isLevelActive(0, 2));

		Data.currentLevel = 7;
		// Chapter 1's last mission unlocks chapter 2's first.
		Data.levelComplete(1);
		Assert.True(Data.isLevelActive(1, 0));

		Data.currentPack = 2;
		// Chapter 3's last mission is index 2 × 8 + 7 = 23; completing it still sets
		// unlockLevels[24].
		Data.levelComplete(3);
		Assert.Equal(3, Save.starsLevels[23]);
		Assert.True(Save.unlockLevels[24]);
	}

	[Fact]
	public void UnlockingCountsStarsOfUnlockedMissionsAndResetKeepsDiamonds()
	{
		// Stars stored on missions still locked do not count toward the total.
		Save.starsLevels[11] = 3;
		Save.starsLevels[20] = 3;
		Assert.Equal(0m, Data.totalStars);
		// Unlocking chapter 2 mission 4, index 11, clears the stars stored for it.
		Data.unlockLevel(1, 3);
		Assert.True(Data.isLevelActive(1, 3));
		Assert.Equal(0, Save.starsLevels[11]);
		Save.starsLevels[11] = 2;
		Assert.Equal(2m, Data.totalStars);
		Data.unlockAllLevels();
		Assert.All(Enumerable.Range(0, 24), i => Assert.True(Data.isLevelActive(i / 8, i % 8)));
		// With all 24 open, index 11's 2 stars and index 20's 3 count: 5.
		Assert.Equal(5m, Data.totalStars);

		Save.diamonds = 900;
		Save.boughtCars[2] = true;
		Save.isRewardChecked[3] = true;
		// Reset keeps the 900 diamonds but clears bought cars, reward flags, stars and unlocks,
		// leaving mission 1 open; afterward the last mission still sets unlockLevels[24].
		Run("click ResetProgress");
		Assert.Equal(900, Save.diamonds);
		Assert.False(Save.boughtCars[2]);
		Assert.False(Save.isRewardChecked[3]);
		Assert.Equal(0m, Data.totalStars);
		Assert.False(Data.isLevelActive(0, 1));
		Assert.True(Data.isLevelActive(0, 0));
		Data.currentPack = 2;
		Data.currentLevel = 7;
		Data.levelComplete(1);
		Assert.True(Save.unlockLevels[24]);
	}

	[Fact]
	public void ChapterRewardIsPaidOncePerMission()
	{
		Data.currentPack = 1;
		Data.currentLevel = 4;
		// Chapter 2's reward is 6000 and each mission pays it once: two calls for level 4 give
		// 6000, level 5 adds another 6000.
		Data.levelCompleteReward();
		Data.levelCompleteReward();
		Assert.Equal(6000, Save.diamonds);
		Data.currentLevel = 5;
		Data.levelCompleteReward();
		Assert.Equal(12000, Save.diamonds);
	}

	[Fact]
	public void NextAndLastMissionStayInRange()
	{
		Data.currentPack = 0;
		Data.currentLevel = 7;
		// From chapter 1's last mission the next is chapter 2's first; at chapter 3's last,
		// setNextLevel leaves the mission unchanged.
		Data.setNextLevel();
		Assert.Equal((1, 0), (Data.currentPack, Data.currentLevel));
		Data.setNextLevel();
		Assert.Equal((1, 1), (Data.currentPack, Data.currentLevel));
		Data.currentLevel = 7;
		// Level 7 is last in pack 2 but not in pack 1.
		Assert.False(Data.isLastLevel);
		Data.currentPack = 2;
		Assert.True(Data.isLastLevel);
		Data.setNextLevel();
		Assert.Equal((2, 7), (Data.currentPack, Data.currentLevel));

		Data.unlockLevel(1, 6);
		// setLastLevel picks the highest unlocked mission whatever is current: (1, 6), then (2, 4)
		// once (2, 1) and (2, 4) are open.
		Data.setLastLevel();
		Assert.Equal((1, 6), (Data.currentPack, Data.currentLevel));
		Data.unlockLevel(2, 1);
		Data.unlockLevel(2, 4);
		Data.currentPack = 0;
		Data.currentLevel = 0;
		Data.setLastLevel();
		Assert.Equal((2, 4), (Data.currentPack, Data.currentLevel));
	}

	[Fact]
	public void StarsFollowTheTimeLimitsAndNeverThreeAfterAContinue()
	{
		GameHud hud = Play(0, 0);
		// Limits 60, 70 and 80 s: under 60 gives 3 stars, 60 up to under 70 gives 2, 70 gives 1; a
		// limit itself falls into the lower band.
		Assert.Equal(new float[] { 60, 70, 80 }, hud.currentLevel.timeLevel);
		hud.levelTime = 59.9f;
		Assert.Equal(3, hud.finalStars);
		hud.levelTime = 60;
		Assert.Equal(2, hud.finalStars);
		hud.levelTime = 69.9f;
		Assert.Equal(2, hud.finalStars);
		hud.levelTime = 70;
		Assert.Equal(1, hud.finalStars);
		hud.levelTime = 40;
		// A continue takes 30 s off, 40 to 10, yet caps the result at 2 stars though 10 is under
		// 60.
		hud.continueLevelFromFail();
		Assert.Equal(10, hud.levelTime);
		Assert.Equal(2, hud.finalStars);
	}

	[Fact]
	public void TimeOverFailsAtTheLastLimit()
	{
		GameHud hud = Play(0, 0);
		// 79.9 + 0.04 = 79.94 stays under the 80 s last limit; another 0.1 passes it and fails
		// with reason 1.
		hud.levelTime = 79.9f;
		Run("wait 0.04");
		Assert.Equal(GameHud.ParkingState.Game, hud.currentState);
		Run("wait 0.1");
		Assert.Equal(GameHud.ParkingState.End, hud.currentState);
		Assert.Equal(1, hud.failReasonIndex);
		Assert.Equal("Time over!", Find<UnityEngine.UI.Text>("FailTitle").text);
	}

	// Mission 1: a checkpoint at z 40, then the parking place at z 80 facing 0.
	[Fact]
	public void ParkingHoldsWithinTheToleranceForFiveSecondsAndRestartsWhenLeft()
	{
		GameHud hud = Play(0, 0);
		LevelClass lv = hud.currentLevel;
		// z 35, five short of the checkpoint at 40, already counts as reaching it.
		Car.position = new Vector3(0, 0, 35);
		Run("wait 0.02");
		Assert.Equal(1, lv.currentSpotIndex);
		// Places the car d short of the spot at the given yaw, steps a frame and reports whether
		// it counts as parked.
		System.Func<float, float, bool> park = (d, angle) =>
		{
			Place(Car.gameObject, 80 - d, angle);
			Run("wait 0.02");
			return lv.isParking;
		};
		// Distance alone fails past 2 (2.05) and angle alone passes at 7.9, but 1.7 with 6.6
		// together fails, so distance and angle are not judged apart; 1.9 straight passes.
		Assert.False(park(2.05f, 0));
		Assert.True(park(0, 7.9f));
		Assert.False(park(1.7f, 6.6f));
		Assert.True(park(1.9f, 0));
		// At 1.9 off the bar reads 1 − 0.5 / 6 ≈ 0.917.
		Assert.Equal(1 - 0.5f / 6, hud.parkingBar.progressBar.value, 3);
		// 4.5 s is short of the five-second hold; leaving the spot (3 off) resets it, so after
		// re-parking 4.5 s is still short and only 0.6 more ends the mission with mission 2
		// unlocked.
		Run("wait 4.5");
		Assert.Equal(GameHud.ParkingState.Game, hud.currentState);
		Assert.False(park(3, 0));
		Assert.True(park(1.9f, 0));
		Run("wait 4.5");
		Assert.Equal(GameHud.ParkingState.Game, hud.currentState);
		Run("wait 0.6");
		Assert.Equal(GameHud.ParkingState.End, hud.currentState);
		Assert.True(Data.isLevelActive(0, 1));
	}

	[Fact]
	public void ACheckpointAsTheLastSpotWins()
	{
		// Turns mission 1's parking place into a checkpoint before the mission starts; reaching it
		// at z 78 wins at once with 3 stars.
		LevelContainer.Instance.levelArray[0].transform.Find("ParkingPlace").GetComponent<ParkingSpot>().type = ParkingSpot.ParkingSpotType.CheckPoint;
		GameHud hud = Play(0, 0);
		Car.position = new Vector3(0, 0, 38);
		Run("wait 0.02");
		Assert.Equal(1, hud.currentLevel.currentSpotIndex);
		Assert.Equal(GameHud.ParkingState.Game, hud.currentState);
		Car.position = new Vector3(0, 0, 78);
		Run("wait 0.02");
		Assert.Equal(GameHud.ParkingState.End, hud.currentState);
		Assert.Equal(3, Save.starsLevels[0]);
	}

	// A body moving at the car: over speed 2 a heart, then 3.5 s in which hits do not count.
	[Fact]
	public void HitsCostHeartsWithAGraceAndTheLastEndsTheMission()
	{
		GameHud hud = Play(0, 0);
		CarCollider cc = Car.GetComponent<CarCollider>();
		// Sends a body into the car at speed, steps one frame, removes it and steps again.
		System.Action<float> hit = speed =>
		{
			GameObject b = Block(Car.position, true, speed);
			Run("wait 0.02");
			Object.Destroy(b);
			Run("wait 0.02");
		};
		Assert.Equal(3, hud.health);
		// A speed-3 hit costs a heart; the next two, at once and 3.3 s later, fall inside the 3.5
		// s grace while CarCollider is off, and are ignored.
		hit(3);
		Assert.Equal(2, hud.health);
		hit(3);
		Run("wait 3.3");
		hit(3);
		Assert.Equal(2, hud.health);
		Assert.False(cc.enabled);
		// About 3.6 s after the hit the grace is over.
		Run("wait 0.2");
		Assert.True(cc.enabled);
		// Speed 2 is not over 2, so no heart is lost; speed 3 then costs one.
		hit(2);
		Assert.Equal(2, hud.health);
		hit(3);
		Assert.Equal(1, hud.health);
		// Past the next grace the last heart goes and the mission fails with reason 0.
		Run("wait 3.6");
		hit(3);
		Assert.Equal(0, hud.health);
		Assert.Equal(GameHud.ParkingState.End, hud.currentState);
		Assert.Equal(0, hud.failReasonIndex);
		Assert.Equal("You crashed!", Find<UnityEngine.UI.Text>("FailTitle").text);
	}

	// Mission 3 is a chase: police car 1 stands at (30, 0, 60).
	[Fact]
	public void PoliceBustWithin23()
	{
		GameHud hud = Play(0, 2);
		// From (30, 0, 60): z 36.9 is 23.1 away, safe; z 37 is 23.0 away, so exactly 23 busts;
		// each check waits 0.6 s.
		Car.position = new Vector3(30, 0, 36.9f);
		Run("wait 0.6");
		Assert.Equal(GameHud.ParkingState.Game, hud.currentState);
		Car.position = new Vector3(30, 0, 37);
		Run("wait 0.6");
		Assert.Equal(2, hud.failReasonIndex);
		Assert.Equal("Busted!", Find<UnityEngine.UI.Text>("FailTitle").text);
	}

	// Mission 2 is a delivery: the truck carries three crates.
	[Fact]
	public void CargoDropsOnlyWhenACrateHitsSomethingElse()
	{
		GameHud hud = Play(0, 1);
		Transform c1 = Find<FrailPackage>("Crate1").transform, c2 = Find<FrailPackage>("Crate2").transform;
		// Crates touching each other, or a crate dropped on the truck, do not fail the mission.
		c2.position = c1.position + new Vector3(0, 0, 0.5f);
		Run("wait 0.04");
		Find<FrailPackage>("Crate3").transform.position = Car.position + new Vector3(0, 1, 0);
		Run("wait 0.04");
		Assert.Equal(GameHud.ParkingState.Game, hud.currentState);
		// A plain block 0.8 behind crate 1 is something else, and the mission fails with reason 3.
		Block(c1.position + new Vector3(0, 0, -0.8f));
		Run("wait 0.04");
		Assert.Equal(3, hud.failReasonIndex);
		Assert.Equal("Cargo Dropped!", Find<UnityEngine.UI.Text>("FailTitle").text);
	}

	[Fact]
	public void AntennasStopAndSlowOnlyWhileTouched()
	{
		GameObject car = AiCars(1)[0];
		CarAI ai = car.GetComponent<CarAI>();
		// The car sits at z -100 facing +z, so each block goes z ahead of it at antenna height
		// 0.75.
		Place(car, -100, 0);
		System.Action<float> blockAt = z =>
		{
			foreach (GameObject old in Host.RootObjects.Where(o => o.name == "Block").ToArray()) Object.Destroy(old);
			// z 0 only clears the old block.
			if (z != 0) Block(new Vector3(0, 0.75f, -100 + z));
			Run("wait 0.45");
		};
		// A block 5 ahead stops the car with highSpeed 2; cleared, it drives on at 6; 12 ahead
		// only slows it to 2; cleared again, back to 6.
		blockAt(5);
		Assert.True(ai.isStopped);
		Assert.Equal(2, ai.highSpeed);
		blockAt(0);
		Assert.False(ai.isStopped);
		Assert.Equal(6, ai.highSpeed);
		blockAt(12);
		Assert.False(ai.isStopped);
		Assert.Equal(2, ai.highSpeed);
		blockAt(0);
		Assert.Equal(6, ai.highSpeed);

		// The antennas ignore an ActiveCollider with isActive false; set true, the same block
		// stops the car.
		GameObject light = Block(new Vector3(0, 0.75f, -95));
		ActiveCollider ac = light.AddComponent<ActiveCollider>();
		ac.isActive = false;
		Run("wait 0.45");
		Assert.False(ai.isStopped);
		Assert.Equal(6, ai.highSpeed);
		ac.isActive = true;
		Run("wait 0.45");
		Assert.True(ai.isStopped);
	}

	// Two cars nose to nose: their antennas touch; 8 apart each antenna also reaches the other's body.
	[Fact]
	public void TwoStoppedCarsFarFromTheCameraAreRemoved()
	{
		List<GameObject> cars = AiCars(2);
		// Sets the two cars facing each other, gap apart, and gives the antennas time to react.
		System.Action<float, float> pair = (z, gap) =>
		{
			Place(cars[0], z, 0);
			Place(cars[1], z + gap, 180);
			Run("wait 0.5");
		};
		// 9.5 apart neither stops; 8 apart both stop yet stay while the camera is under 100 away;
		// 8 apart at z -250 both are removed and destroyed.
		pair(-250, 9.5f);
		Assert.Equal(2, Traffic.activeCars.Count);
		Assert.False(cars[0].GetComponent<CarAI>().isStopped);
		pair(-50, 8);
		Assert.Equal(2, Traffic.activeCars.Count);
		Assert.True(cars[0].GetComponent<CarAI>().isStopped && cars[1].GetComponent<CarAI>().isStopped);
		Assert.True(Vector3.Distance(Camera.main.transform.position, cars[0].transform.position) < 100);
		pair(-250, 8);
		Assert.Empty(Traffic.activeCars);
		Assert.True(cars[0] == null && cars[1] == null);
	}

	[Fact]
	public void LightSharedWithTheNextGroupIsNotSwitched()
	{
		SemGroup lights = LevelContainer.Instance.mapObjects[0].GetComponentInChildren<SemGroup>(true);
		SemBase own = lights.sContArray[0].semBaseArray[0], shared = lights.sContArray[1].semBaseArray[0];
		// Group 0 now also lists group 1's first light, shared between the two groups.
		lights.sContArray[0].semBaseArray = new[] { own, shared };
		Play(0, 0);
		// At 5.1 s group 0 turns its own light to state 2 but leaves the shared one; at 9.1 s and
		// 14.1 s the pair reads (3, 1).
		Run("wait 5.1");
		Assert.Equal(2, own.State);
		Assert.NotEqual(2, shared.State);
		Run("wait 4");
		Assert.Equal((3, 1), (own.State, shared.State));
		Run("wait 5");
		Assert.Equal((3, 1), (own.State, shared.State));
	}

	// The player stands at the loop's south-west corner: its waypoints lie 7 to 222 away.
	[Fact]
	public void TrafficSpawnsInItsBandApartAndGoesBeyond300()
	{
		// Moves the first car and mission 1's start point to p before the game screen opens, so
		// the mission starts there.
		var p = new Vector3(95, 0, -65);
		Find<CarSkinElement>("Car1").transform.position = p;
		LevelContainer.Instance.levelArray[0].startPoint.transform.position = p;
		Data.currentLevel = 0;
		UserInterface.Instance.changeScreen(ScreenName.Game);
		Run("click IntroClose", "wait 1.1");
		TrafficManager tm = Traffic;
		float[] d = tm.activeCars.Select(c => Vector3.Distance(p, c.transform.position)).ToArray();
		// Initial cars sit 20 to 200 from p, at least one under 100, and the closest pair is 20
		// apart to two decimals.
		Assert.All(d, x => Assert.InRange(x, 20, 200));
		Assert.Contains(d, x => x < 100);
		var gaps = tm.activeCars.SelectMany(a => tm.activeCars.Where(b => b != a).Select(b => Vector3.Distance(a.transform.position, b.transform.position)));
		Assert.Equal(20, gaps.Min(), 2);

		// With those removed, cars spawned during play, tracked frame by frame, appear 100 to 200
		// away and at least 19.8 from every other car.
		foreach (GameObject c in tm.activeCars.ToArray()) tm.RemoveCar(c);
		Hud.currentState = GameHud.ParkingState.Game;
		var seen = new HashSet<GameObject>();
		for (int f = 0; f < 50; f++)
		{
			Host.Frame();
			foreach (GameObject c in tm.activeCars.Where(c => !seen.Contains(c)).ToArray())
			{
				seen.Add(c);
				Assert.InRange(Vector3.Distance(p, c.transform.position), 100, 200);
				Assert.All(tm.activeCars.Where(o => o != c), o => Assert.True(Vector3.Distance(o.transform.position, c.transform.position) >= 19.8f));
			}
		}
		Assert.NotEmpty(seen);

		// End freezes traffic; cars 299 and 301 from p bracket the 300 removal line, so only the
		// farther one goes and is destroyed.
		Hud.currentState = GameHud.ParkingState.End;
		GameObject near = tm.activeCars[0], far = tm.activeCars[1];
		Place(near, p.z - 299, 0, p.x);
		Place(far, p.z, 0, p.x + 301);
		Run("wait 1.05");
		Assert.Contains(near, tm.activeCars);
		Assert.DoesNotContain(far, tm.activeCars);
		Assert.True(far == null);
	}

	// Chapter 1's buildings stand around the map's origin.
	[Fact]
	public void BuildingCollidersAreOnOnlyWithin220()
	{
		Play(0, 0);
		Collider[] walls = LevelContainer.Instance.mapObjects[0].transform.Find("Buildings").GetComponentsInChildren<Collider>();
		// Within 220 of the origin the building colliders are on, beyond it off, and back on once
		// the car returns; each move waits 0.4 s.
		Car.position = new Vector3(0, 0, 219);
		Run("wait 0.4");
		Assert.All(walls, w => Assert.True(w.enabled));
		Car.position = new Vector3(0, 0, 221);
		Run("wait 0.4");
		Assert.All(walls, w => Assert.False(w.enabled));
		Car.position = new Vector3(0, 0, 219);
		Run("wait 0.4");
		Assert.All(walls, w => Assert.True(w.enabled));
	}

	// Mission 2 is a delivery: the garage shows the three trucks.
	[Fact]
	public void GarageStopsAtItsEndsAndPlaysOnlyFreeOrBoughtCars()
	{
		// Mission 2 (index 1) opens the garage on the trucks; the first is free, the second must
		// be bought.
		Data.currentLevel = 1;
		UserInterface.Instance.changeScreen(ScreenName.Garage);
		Run("click IntroClose");
		string s = Show();
		Assert.DoesNotContain("[GarageLeft]", s);
		Assert.Contains("[GaragePlay]", s);
		Assert.DoesNotContain("[Buy]", s);
		s = Run("click GarageRight", "show");
		Assert.Contains("[Buy]", s);
		Assert.DoesNotContain("[GaragePlay]", s);
		// Invoking the hidden Play button directly still does not start the game with a car not
		// owned.
		Find<UnityEngine.UI.Button>("GaragePlay").onClick.Invoke();
		Assert.False(Hud.gameObject.activeInHierarchy);
		s = Run("click GarageRight", "show");
		Assert.Contains("[GarageLeft]", s);
		Assert.DoesNotContain("[GarageRight]", s);
		// After truck 3 is marked bought, stepping away and back redraws the buttons, so Play
		// replaces Buy.
		Save.boughtCars[2] = true;
		s = Run("click GarageLeft", "click GarageRight", "show");
		Assert.Contains("[GaragePlay]", s);
		Assert.DoesNotContain("[Buy]", s);
		Run("click GaragePlay");
		Assert.Equal("Truck3", Hud.playerCar.currentSkin.name);
	}

	[Fact]
	public void EmptyOrUnknownCommandsChangeNothing()
	{
		string before = Show();
		float time = Time.time;
		// Blank, whitespace or null input returns an empty string and an unknown command is named
		// by its first word; neither changes the screen or advances time.
		Assert.Equal("", Commands.Run(""));
		Assert.Equal("", Commands.Run(" \t "));
		Assert.Equal("", Commands.Run(null));
		Assert.Equal("unknown command fly", Commands.Run("fly away"));
		Assert.Equal(before, Show());
		Assert.Equal(time, Time.time);
	}
}
