/*
 * Builds the whole game scene in code while every root is still inactive, then switches the listed
 * roots on in the order they were created. Each component's Awake and OnEnable therefore run only
 * after its fields and button listeners are set. Root records roots in the shared switchOn list
 * and AiCar parents its templates under the shared prefabs root, so Build must set both fields
 * before those helpers run. Roots left out of switchOn (templates, garage scenery, game world)
 * stay off for game code to enable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The scene Unity would load, built in code: objects, components, public fields and button wiring only.
// Blank Material/Mesh/Sprite/AudioClip objects stand for the art.
public static class Scene
{
	/// <summary>
	/// Sizes of the car and truck groups built for each PlayerCar.
	/// </summary>
	public const int CarCount = 7, TruckCount = 3;
	/// <summary>
	/// Roots to activate at the end of Build, in creation order; Root(name, false) leaves a root
	/// out.
	/// </summary>
	static List<GameObject> switchOn;
	/// <summary>
	/// Inactive root holding templates; AiCar parents under it, so it must exist before the AiCar
	/// calls.
	/// </summary>
	static GameObject prefabs;

	// Empties the world, builds the scene, switches it on and runs two frames: the title screen is open.
	// Set Application.persistentDataPath first (the save file is read on switching on).
	public static void Build()
	{
		Host.Reset();
		Commands.Ended = false;
		// A fresh list, so a rebuild never reactivates roots from an earlier build.
		switchOn = new List<GameObject>();

		// Manager roots come first in switchOn, so they wake before the UI and game roots at
		// activation time.
		Root("DataManager").AddComponent<DataManager>();
		Root("LocalDataManager").AddComponent<LocalDataManager>();
		GameObject sound = Root("SoundManager");
		SoundManager sm = sound.AddComponent<SoundManager>();
		sm.music = Audio(sound, "Music");
		sm.music.loop = true;
		sm.music.Play();
		// The three providers are children of GlobalAdManager, which looks up its providers among
		// its own children; RevMobCustomManager is a separate root outside that search.
		GameObject ads = Root("GlobalAdManager");
		ads.AddComponent<GlobalAdManager>();
		Go("ChartboostCustomManager", ads).AddComponent<ChartboostCustomManager>();
		Go("AppLovinCustomManager", ads).AddComponent<AppLovinCustomManager>();
		Go("InMobiCustomManager", ads).AddComponent<InMobiCustomManager>();
		Root("RevMobCustomManager").AddComponent<RevMobCustomManager>();
		Root("AnalyticsManager").AddComponent<AnalyticsManager>();
		UserInterface ui = Root("UserInterface").AddComponent<UserInterface>();

		// Never switched on here, so the templates under it never wake in place.
		prefabs = Root("Prefabs", false);
		// Paint is shared by most renderers; the three colors are the skin choices, and colors[2]
		// doubles as the wheel and crate material.
		Material paint = Mat("Paint"), fade = Mat("Fade");
		Material[] colors = { Mat("Red"), Mat("Blue"), Mat("Black") };
		GameObject arrow = Go("Arrow", prefabs);
		Rend(arrow, paint);
		Mesh[] meshes = { new Mesh { name = "Sedan" }, new Mesh { name = "Van" } };
		// Both traffic templates draw from the same two meshes.
		GameObject[] aiCars = { AiCar("TrafficCarA", meshes, fade, paint), AiCar("TrafficCarB", meshes, fade, paint) };
		GameObject[] models = { Go("TrafficModelA", prefabs), Go("TrafficModelB", prefabs) };
		foreach (GameObject m in models) Rend(m, paint);
		GameObject highway = Go("HighwayCar", prefabs);
		HighwayAnim ha = highway.AddComponent<HighwayAnim>();
		ha.audioSource = Audio(highway, "Engine");
		ha.masterVolume = 1;
		ha.speed = 30;
		// The garage highway car is given the two plain traffic models as garageTraffic.
		ha.garageTraffic = models;

		Transform canvas = Root("Canvas").transform;
		GameObject title = Go("TitleScreen", canvas, false), garageScreen = Go("GarageScreen", canvas, false), game = Go("GameScreen", canvas, false);
		GameObject intro = Go("IntroPanel", canvas, false), store = Go("StorePanel", canvas, false);
		GameHud hud = game.AddComponent<GameHud>();
		// Screen order is title, garage, game.
		ui.screens = new[] { title, garageScreen, game };
		ui.introPanel = intro;
		ui.storePanel = store;
		IntroPanel ip = intro.AddComponent<IntroPanel>();
		ip.titleLabel = Txt("IntroTitle", intro);
		ip.textLabel = Txt("IntroText", intro);
		// Method groups such as ui.closePanel convert to UnityAction, so they must be
		// parameterless void methods.
		Btn("IntroClose", intro, ui.closePanel);
		Btn("StoreClose", store, ui.closePanel);
		Sprite[] icons = { new Sprite { name = "Money" }, new Sprite { name = "Package" }, new Sprite { name = "Chase" } };
		// The store item gets no click listener here, only its labels, icon and text objects.
		ItemButtonStore item = Btn("StoreItem", store, null).AddComponent<ItemButtonStore>();
		item.currencyLabel = Txt("StoreItemCurrency", item.gameObject);
		item.localPriceLabel = Txt("StoreItemPrice", item.gameObject);
		item.icon = Img("StoreItemIcon", item.gameObject).gameObject.AddComponent<ImageArray>();
		item.icon.sprites = icons;
		item.bottomText = Go("StoreItemBottom", item.gameObject);
		// The video text starts hidden while the bottom text starts shown.
		item.videoText = Go("StoreItemVideo", item.gameObject, false);

		// Title screen: menu and level select.
		GameObject menu = Go("MenuPanel", title), levels = Go("LevelSelect", title, false);
		ui.levelSelect = levels;
		// Play opens the level-select panel through goToPanel rather than starting a level.
		Btn("Play", menu, () => ui.goToPanel(levels));
		Btn("Store", menu, () => ui.goToPanel(store));
		Btn("ResetProgress", menu, hud.resetProgress);
		CurrencyPanel cp = Go("CurrencyPanel", menu).AddComponent<CurrencyPanel>();
		cp.coinsLabel = Txt("Coins", cp.gameObject);
		LevelSelect ls = levels.AddComponent<LevelSelect>();
		ls.packLabel = Txt("PackLabel", levels);
		ls.panelPrev = Btn("LevelPrev", levels, null).AddComponent<BaseUIButtonScript>();
		ls.panelNext = Btn("LevelNext", levels, null).AddComponent<BaseUIButtonScript>();
		ls.levelsObject = Go("LevelGrid", levels);
		ls.levelsTable = ls.levelsObject.AddComponent<UIDynamicTable>();
		// One button per level of a pack; LevelSelect reuses the same buttons for every pack.
		for (int i = 1; i <= DataManager.levelsPerPack; i++)
		{
			GameObject b = Btn("Level" + i, ls.levelsObject, null);
			LevelButton lb = b.AddComponent<LevelButton>();
			lb.title = Txt("Level" + i + "Title", b);
			Text lockLabel = Txt("Locked" + i, b);
			lockLabel.text = "locked";
			lb.locked = new[] { lockLabel.gameObject };
			lb.free = new[] { Go("Free" + i, b) };
			lb.stars = Go("Stars" + i, b).AddComponent<UIDynamicTable>();
			// Three stars per level: each toggle's on object is a "*" text and its off object an
			// empty child, and CustomToggleElements.value switches between them.
			for (int s = 1; s <= 3; s++)
			{
				CustomToggleElements t = Go("Star" + i + "_" + s, lb.stars.gameObject).AddComponent<CustomToggleElements>();
				t.onObject = Star("Level" + i + "Star" + s, t.gameObject);
				t.offObject = Go("Off", t.gameObject);
				lb.stars.elementsList.Add(t.gameObject);
			}
			// For-loop variables are shared across iterations, so the lambda captures this
			// per-iteration copy instead; Level3's unlock button calls clickLevel(2).
			int index = i - 1;
			// The unlock button is a child of the lock label, so hiding the label hides it too; it
			// also starts inactive.
			lb.unlockButton = Btn("Unlock" + i, lockLabel.gameObject, () => ls.clickLevel(index));
			lb.unlockButton.SetActive(false);
			lb.levelType = Img("Type" + i, b).gameObject.AddComponent<ImageArray>();
			lb.levelType.sprites = icons;
			ls.levelsTable.elementsList.Add(b);
		}
		Btn("LevelsClose", levels, ui.closePanel);

		// Garage screen (its own buttons are wired by Garage itself).
		Garage garage = garageScreen.AddComponent<Garage>();
		// Garage's buttons are built with no listener.
		GameObject gm = garage.menuPanel = Go("GarageMenu", garageScreen);
		garage.leftButton = Btn("GarageLeft", gm, null);
		garage.rightButton = Btn("GarageRight", gm, null);
		garage.buyButton = Btn("Buy", gm, null);
		garage.buyLabel = Txt("BuyLabel", garage.buyButton);
		garage.playButton = Btn("GaragePlay", gm, null);
		garage.speedFill = Img("SpeedFill", gm);
		garage.nosFill = Img("NosFill", gm);
		garage.handlingFill = Img("HandlingFill", gm);
		garage.specialHudLife = Go("LifeBonus", gm);
		garage.specialTextLife = Txt("LifeBonusText", garage.specialHudLife).gameObject;
		garage.specialHudTime = Go("TimeBonus", gm);
		garage.specialTextTime = Txt("TimeBonusText", garage.specialHudTime).gameObject;

		// Game screen: GameHud's children are its panels.
		GameObject hp = hud.hudPanel = Go("HudPanel", game);
		hud.heartLabel = Txt("Hearts", hp);
		hud.timeLabel = Txt("Time", hp);
		hud.starsObjects = new[] { Star("HudStar1", hp), Star("HudStar2", hp), Star("HudStar3", hp) };
		Btn("Abandon", hp, hud.clickAbandonLevel);
		Go("Minimap", hp).AddComponent<MinimapPanel>();
		GameController gc = hp.AddComponent<GameController>();
		// Each side has a steer set and a tilt set; only the steer sets ([0]) get press buttons
		// below.
		gc.leftControls = new[] { Go("LeftSteer", hp), Go("LeftTilt", hp) };
		gc.rightControls = new[] { Go("RightSteer", hp), Go("RightTilt", hp) };
		var lefts = new List<IsPressedButton>();
		var rights = new List<IsPressedButton>();
		var arrows = new List<GameObject>();
		// Arrays come out as lefts = [LeftSteer/Left, RightSteer/Left], rights likewise, and
		// arrows = [LeftSteer ArrowLeft, LeftSteer ArrowRight, RightSteer ArrowLeft, RightSteer
		// ArrowRight].
		foreach (GameObject set in new[] { gc.leftControls[0], gc.rightControls[0] })
		{
			// Both sets use the names Left and Right, so a name lookup by command reaches the
			// first visible one in hierarchy order.
			lefts.Add(Press("Left", set));
			rights.Add(Press("Right", set));
			// The last list element is the button just added.
			arrows.Add(Go("ArrowLeft", lefts[lefts.Count - 1].gameObject));
			arrows.Add(Go("ArrowRight", rights[rights.Count - 1].gameObject));
		}
		gc.leftSteerButtons = lefts.ToArray();
		gc.rightSteerButtons = rights.ToArray();
		gc.arrowGameObjects = arrows.ToArray();
		GameObject pedals = Go("Pedals", hp);
		gc.throttleButtons = new[] { Press("Gas", pedals) };
		gc.brakeButtons = new[] { Press("Brake", pedals) };

		GameObject fp = hud.failPanel = Go("FailPanel", game);
		FailPanel fail = fp.AddComponent<FailPanel>();
		fail.titleLabel = Txt("FailTitle", fp);
		fail.timeTargetLabel = Txt("FailTarget", fp);
		// Continue calls the free continue; the Skip button is also HitContinuePanel's adsButton
		// and calls clickContinueFromFail.
		fail.continueButton = Btn("Continue", fp, hud.clickContinueForFree);
		fp.AddComponent<HitContinuePanel>().adsButton = Btn("Skip", fp, hud.clickContinueFromFail);
		Btn("Restart", fp, hud.restartClick);
		Btn("Menu", fp, hud.menuClick);
		Btn("Levels", fp, hud.levelClick);
		Btn("Garage", fp, hud.garageClick);

		GameObject win = hud.completePanel = Go("CompletePanel", game);
		CompletePanel cpl = win.AddComponent<CompletePanel>();
		cpl.timeTargetLabel = Txt("WinTarget", win);
		cpl.timeMissionLabel = Txt("WinTime", win);
		cpl.rewardObject = Go("Reward", win);
		cpl.rewardLabel = Txt("RewardLabel", cpl.rewardObject);
		cpl.tweenStars = new[] { Star("WinStar1", win), Star("WinStar2", win), Star("WinStar3", win) };
		cpl.continueButton = Btn("WinContinue", win, hud.clickContinueFromWin);
		Btn("WinRestart", win, hud.restartClick);
		Btn("WinMenu", win, hud.menuClick);
		Btn("WinLevels", win, hud.levelClick);

		ParkingBar bar = hud.parkingBar = Go("ParkingBar", game).AddComponent<ParkingBar>();
		// The Slider sits on the ParkingBar object itself, so show prints its value under the name
		// ParkingBar.
		bar.progressBar = bar.gameObject.AddComponent<Slider>();
		bar.countDownObject = Go("CountDown", bar.gameObject);
		bar.timerLabel = Txt("ParkingTimer", bar.countDownObject);
		hud.tutorialPanel = Go("TutorialPanel", game);

		// Garage scenery: camera, turntable with the display car, highway traffic.
		GameObject scenery = garage.garageObject = Root("GarageScenery", false);
		// The camera at (0, 3, -8) looks at the origin, where the turntable sits.
		Cam("GarageCamera", scenery, 0, 3, -8).transform.LookAt(Vector3.zero);
		GameObject table = Go("Turntable", scenery);
		table.AddComponent<ContRotation>();
		Rend(table, paint);
		CarSkinMaterial floor = table.AddComponent<CarSkinMaterial>();
		// The turntable's own renderer takes the skin colors.
		floor.objects = new[] { new CarSkinMaterial.GameObjectMaterial { gameObject = table, materials = colors } };
		floor.spotLight = Go("SpotLight", table, false);
		// The "Garage" prefix names its cars GarageCar1..7, GarageTruck1..3 and GarageCrate1..3,
		// apart from the game car's Car1.. names, so find can tell them apart.
		garage.playerCar = Player("GaragePlayerCar", table, "Garage", colors);
		// The Cars group of the garage car gets a CarSkinContainer holding the same car skins as
		// its group.
		garage.playerCar.groups[0].gObject.AddComponent<CarSkinContainer>().cars = garage.playerCar.groups[0].cars;
		GameObject spawner = Go("HighwaySpawner", scenery, true, -50, 0, 20);
		// Yaw 90 points the spawner along +X from (-50, 0, 20).
		spawner.transform.eulerAngles = new Vector3(0, 90, 0);
		CarSpawner cs = spawner.AddComponent<CarSpawner>();
		cs.Cars = new[] { highway };
		cs.spawnFrequency = 0.5f;
		GameObject props = Go("Props", scenery);
		// The lamps start inactive under an ActiveChildren component.
		props.AddComponent<ActiveChildren>();
		Go("Lamp1", props, false);
		Go("Lamp2", props, false);

		// The game world, switched on by GameHud.
		GameObject world = hud.gameContainer = Root("GameContainer", false);
		// An empty prefix gives the game car Car1..Car7, Truck1..Truck3 and Crate1..Crate3.
		PlayerCar player = hud.playerCar = Player("PlayerCar", world, "", colors);
		LevelContainer lc = Go("LevelContainer", world).AddComponent<LevelContainer>();
		// Map stores mission m of chapter c at c * levelsPerPack + m, so totalLevels must cover
		// maxPacks * levelsPerPack.
		lc.mapObjects = new GameObject[DataManager.maxPacks];
		lc.levelArray = new LevelClass[DataManager.totalLevels];
		for (int c = 0; c < DataManager.maxPacks; c++)
			lc.mapObjects[c] = Map(c, lc, player, aiCars, paint);
		Go("ParkingManager", world).AddComponent<ParkingManager>().arrowCarPrefab = arrow;
		GameObject cams = Go("Cameras", world);
		CameraManager cm = cams.AddComponent<CameraManager>();
		// The free camera sits 40 up and 20 back, looking at (0, 0, 40).
		GameObject free = Cam("FreeCamera", cams, 0, 40, -20);
		free.transform.LookAt(new Vector3(0, 0, 40));
		cm.freeCamera = free.transform;
		cm.touchLookCam = free.AddComponent<TouchLookCam>();
		GameObject locked = Cam("LockCamera", cams, 0, 5, -10);
		cm.lockCamera = locked.transform;
		cm.autoCam = locked.AddComponent<AutoCam>();
		// Only the game car's skins are tagged Player; the garage car's skins are not.
		foreach (PlayerCar.CarGroup g in player.groups)
			foreach (CarSkinElement e in g.cars) e.tag = "Player";
		cm.animCamera = Cam("AnimCamera", cams, 0, 5, -10).transform;

		// Activation in list order is where each component's Awake and OnEnable first run.
		foreach (GameObject g in switchOn) g.SetActive(true);
		Host.Frame();
		Host.Frame();
	}

	// One map per chapter: its 8 missions under "Levels", traffic, lights, a slow-down zone, buildings.
	static GameObject Map(int c, LevelContainer lc, PlayerCar player, GameObject[] aiCars, Material paint)
	{
		// Maps start inactive and their Levels child active, so showing a map shows its mission
		// holder.
		GameObject map = Go("Map" + (c + 1), lc.gameObject, false), levels = Go("Levels", map);
		for (int m = 0; m < DataManager.levelsPerPack; m++)
		{
			// Each mission starts inactive.
			LevelClass lv = Go("Mission" + (m + 1), levels, false).AddComponent<LevelClass>();
			// Types cycle through the first three LevelType values: missions 1, 4 and 7 get value
			// 0, missions 2, 5 and 8 get value 1.
			lv.levelType = (LevelClass.LevelType)(m % 3);
			// The time limit grows by 8 per mission: mission 1 gets 60 and mission 8 gets 116.
			lv.timeLevelValue = 60 + 8 * m;
			lv.startPoint = Go("StartPoint", lv.gameObject);
			// Spots lie on the mission's local Z axis at 40, 80 and (for Package missions) 120.
			Spot("CheckPoint", lv, 40, ParkingSpot.ParkingSpotType.CheckPoint);
			Spot("ParkingPlace", lv, 80, ParkingSpot.ParkingSpotType.ParkingPlace);
			if (lv.levelType == LevelClass.LevelType.Package)
				Spot("ParkingPlace2", lv, 120, ParkingSpot.ParkingSpotType.ParkingPlace);
			if (lv.levelType == LevelClass.LevelType.Chase)
			{
				GameObject police = Go("Police", lv.gameObject);
				police.AddComponent<PoliceCarContainer>();
				Police(police, 1, 30, 60, paint);
				Police(police, 2, 40, -20, paint);
				Police(police, 3, 35, 110, paint);
			}
			lc.levelArray[c * DataManager.levelsPerPack + m] = lv;
		}

		// A one-way loop east of the road, 100-230 from it, with a branch across at z=40.
		TrafficManager tm = Go("Traffic", map).AddComponent<TrafficManager>();
		tm.playerCar = player;
		tm.aiCarPool = aiCars;
		var pts = new List<Vector3>();
		// West side x=100 going north gives WP1..WP10 from z=-60 to 120. The north side z=140
		// gives WP11..WP14, the east side x=180 going south WP15..WP24, and the south side z=-60
		// going west WP25..WP28. The cross branch at z=40 gives WP29..WP31, 31 points in all.
		for (int z = -60; z < 140; z += 20) pts.Add(new Vector3(100, 0, z));
		for (int x = 100; x < 180; x += 20) pts.Add(new Vector3(x, 0, 140));
		for (int z = 140; z > -60; z -= 20) pts.Add(new Vector3(180, 0, z));
		for (int x = 180; x > 100; x -= 20) pts.Add(new Vector3(x, 0, -60));
		for (int x = 120; x < 180; x += 20) pts.Add(new Vector3(x, 0, 40));
		var wps = new List<WaypointScript>();
		for (int i = 0; i < pts.Count; i++)
			wps.Add(Go("WP" + (i + 1), tm.gameObject, true, pts[i].x, 0, pts[i].z).AddComponent<WaypointScript>());
		// loop = 28 marks where the branch starts; fork 5 is WP6 at (100, 40) and join 19 is WP20
		// at (180, 40).
		int loop = pts.Count - 3, fork = 5, join = 19;
		for (int i = 0; i < pts.Count; i++)
		{
			// Loop points wrap, so WP28 (120, -60) leads to WP1; branch points chain on, and the
			// last one, WP31 (160, 40), leads to WP20.
			int next = i < loop ? (i + 1) % loop : i + 1 < pts.Count ? i + 1 : join;
			// WP6 gets two choices: WP7 along the loop or WP29 (120, 40) onto the branch.
			wps[i].nextWaypoints = i == fork ? new[] { wps[next].gameObject, wps[loop].gameObject } : new[] { wps[next].gameObject };
			// Each waypoint faces its first next point, so the fork faces along the loop.
			wps[i].transform.LookAt(wps[next].transform);
		}

		SemGroup lights = Go("TrafficLights", map).AddComponent<SemGroup>();
		// Each light gets its own container: one on the west side at z=30, one on the east side at
		// z=70.
		lights.sContArray = new[] {
			new SemGroup.SemaphorContainer { semBaseArray = new[] { Sem(lights.gameObject, 1, 100, 30) } },
			new SemGroup.SemaphorContainer { semBaseArray = new[] { Sem(lights.gameObject, 2, 180, 70) } } };

		// Beside the loop's west side: only the wide "slowAntenna" of an AI car reaches it.
		GameObject slow = Go("SlowZone", map, true, 104.5f, 0.75f, -20);
		// The 1-wide box spans x 104 to 105 and z -35 to -5. An AI car at x=100 reaches x=106 with
		// slowAntenna (radius 6) but only x=102 with antenna (radius 2).
		Box(slow, new Vector3(1, 2, 30)).isTrigger = true;

		GameObject buildings = Go("Buildings", map);
		buildings.AddComponent<ColliderActivator>();
		for (int k = 0; k < 14; k++)
		{
			// Seven 10-unit cubes at x=-25 and seven at x=-40, at z 0, 20, …, 120; y=5 puts their
			// bases on the ground.
			GameObject b = Go("Building" + (k + 1), buildings, true, k < 7 ? -25 : -40, 5, (k % 7) * 20);
			Box(b, new Vector3(10, 10, 10));
			Rend(b, paint);
		}
		return map;
	}

	static void Spot(string name, LevelClass lv, float z, ParkingSpot.ParkingSpotType type)
	{
		ParkingSpot s = Go(name, lv.gameObject, true, 0, 0, z).AddComponent<ParkingSpot>();
		s.type = type;
		// Each spot gets Focus and Disabled children for ParkingSpot to switch.
		s.focusGameObject = Go("Focus", s.gameObject);
		s.disabledGameObject = Go("Disabled", s.gameObject);
	}

	static void Police(GameObject container, int n, float x, float z, Material paint)
	{
		GameObject car = Go("PoliceCar" + n, container, true, x, 0, z);
		car.AddComponent<PoliceCar>();
		Rend(car, paint);
		// The light bar rides 1.6 above the car and pulses twice as fast as the ground circle.
		PoliceLights pl = Go("Lights", car, true, 0, 1.6f, 0).AddComponent<PoliceLights>();
		pl.LightCurve = Wave(0.5f);
		pl.redFlare = Go("RedFlare", pl.gameObject).AddComponent<LensFlare>();
		pl.blueFlare = Go("BlueFlare", pl.gameObject).AddComponent<LensFlare>();
		GameObject circle = Go("Circle", car);
		Rend(circle, paint);
		circle.AddComponent<PoliceCircle>().animCurve = Wave(1);
	}

	// A repeating 0-1-0 curve.
	static AnimationCurve Wave(float period)
	{
		// The peak is at half the period: Wave(0.5) is 1 at 0.25 and back to 0 at 0.5, then loops.
		return new AnimationCurve(new Keyframe(0, 0), new Keyframe(period / 2, 1), new Keyframe(period, 0)) { postWrapMode = WrapMode.Loop };
	}

	static SemBase Sem(GameObject group, int n, float x, float z)
	{
		SemBase s = Go("Semaphore" + n, group, true, x, 0, z).AddComponent<SemBase>();
		s.green = Go("Green", s.gameObject);
		s.yellow = Go("Yellow", s.gameObject);
		s.red = Go("Red", s.gameObject);
		// The 6-wide trigger is centered 0.75 up, so its 2 height spans y -0.25 to 1.75 at the
		// stop line.
		GameObject line = Go("StopLine", s.gameObject, true, 0, 0.75f, 0);
		s.mCollider = line.AddComponent<ActiveCollider>();
		Box(line, new Vector3(6, 2, 1)).isTrigger = true;
		return s;
	}

	// Groups [0] cars and [1] trucks, each a CarSkinElement; the crates ride in boxContainer.
	static PlayerCar Player(string name, GameObject parent, string prefix, Material[] colors)
	{
		PlayerCar pc = Go(name, parent).AddComponent<PlayerCar>();
		// Groups start inactive, so no car shows until game code activates a group and a skin.
		pc.groups = new PlayerCar.CarGroup[2];
		for (int g = 0; g < 2; g++)
		{
			GameObject group = Go(g == 0 ? "Cars" : "Trucks", pc.gameObject, false);
			var cars = new CarSkinElement[g == 0 ? CarCount : TruckCount];
			for (int i = 0; i < cars.Length; i++)
				cars[i] = Car(prefix + (g == 0 ? "Car" : "Truck") + (i + 1), group, g == 1, colors);
			pc.groups[g] = new PlayerCar.CarGroup { gObject = group, cars = cars };
		}
		// The crates start hidden with the inactive box container.
		pc.boxContainer = Go("BoxContainer", pc.gameObject, false);
		for (int i = 0; i < 3; i++)
		{
			// Three 20-mass crates at height 1.9, at z -2, -0.8 and 0.4 along the car.
			GameObject crate = Go(prefix + "Crate" + (i + 1), pc.boxContainer, true, 0, 1.9f, -2 + 1.2f * i);
			crate.AddComponent<Rigidbody>().mass = 20;
			Box(crate, new Vector3(0.8f, 0.8f, 0.8f));
			Rend(crate, colors[2]);
			crate.AddComponent<FrailPackage>();
			crate.AddComponent<ObjectResetPos>();
		}
		return pc;
	}

	static CarSkinElement Car(string name, GameObject group, bool truck, Material[] colors)
	{
		// Every car starts inactive inside its group.
		GameObject car = Go(name, group, false);
		// Trucks are heavier and 6 long instead of 4.
		car.AddComponent<Rigidbody>().mass = truck ? 1500 : 1000;
		Box(car, new Vector3(2, 1.5f, truck ? 6 : 4));
		Renderer body = Rend(Go("Body", car), colors[0]);
		car.AddComponent<EVP.VehicleController>();
		car.AddComponent<EVP.VehicleAudio>();
		car.AddComponent<EVP.RigidbodyPause>();
		car.AddComponent<CarCollider>();
		car.AddComponent<CarSelfRighting>();
		car.AddComponent<LightsScript>();
		for (int w = 0; w < 4; w++)
		{
			// Wheels 0 and 1 are at the front (z=1.3) and 2 and 3 at the back; even ones are on
			// the left (x=-0.9). Radius 0.4 at height 0.4 puts them on the ground.
			GameObject wheel = Go("Wheel" + (w + 1), car, true, w % 2 == 0 ? -0.9f : 0.9f, 0.4f, w < 2 ? 1.3f : -1.3f);
			wheel.AddComponent<WheelCollider>().radius = 0.4f;
			GameObject mesh = Go("WheelMesh", wheel);
			mesh.AddComponent<CopyRotation>().otherWheel = wheel.transform;
			Rend(mesh, colors[2]);
		}
		CarSkinElement skin = car.AddComponent<CarSkinElement>();
		skin.colorMaterial = colors;
		skin.carMesh = new[] { body };
		return skin;
	}

	static GameObject AiCar(string name, Mesh[] meshes, Material fade, Material paint)
	{
		GameObject car = Go(name, prefabs);
		Rigidbody rb = car.AddComponent<Rigidbody>();
		// Kinematic and without gravity, the traffic car is not moved by forces.
		rb.isKinematic = true;
		rb.useGravity = false;
		Box(car, new Vector3(2, 1.5f, 4));
		// The MeshFilter starts with no mesh, and RandomMesh is given the shared meshes.
		car.AddComponent<MeshFilter>();
		Rend(car, paint);
		car.AddComponent<RandomMesh>().meshes = meshes;
		GameObject shadow = Go("Shadow", car);
		shadow.tag = "CarShadow";
		Rend(shadow, paint);
		FadeInController fi = car.AddComponent<FadeInController>();
		fi.fadeMaterial = fade;
		fi.originalMaterial = paint;
		fi.carShadowMaterial = paint;
		fi.fadeTime = 1;
		car.AddComponent<TrafficCarCollider>();
		CarAI ai = car.AddComponent<CarAI>();
		ai.wheelsRotate = true;
		ai.lowSpeed = 2;
		ai.highSpeed = 6;
		ai.cornerSpeed = 3;
		ai.wheels = new GameObject[4];
		for (int w = 0; w < 4; w++)
			Rend(ai.wheels[w] = Go("Wheel" + (w + 1), car, true, w % 2 == 0 ? -0.9f : 0.9f, 0.4f, w < 2 ? 1.3f : -1.3f), paint);
		// "antenna" stops the car for what is just ahead; "slowAntenna" slows it for what is near.
		Antenna(car, "antenna", false, 4.5f, 2);
		// The slow antenna reaches farther ahead (centered 8, radius 6) than the stop antenna
		// (centered 4.5, radius 2).
		Antenna(car, "slowAntenna", true, 8, 6);
		return car;
	}

	static void Antenna(GameObject car, string name, bool slowDownOnly, float z, float radius)
	{
		GameObject a = Go(name, car, true, 0, 0.75f, z);
		a.AddComponent<CarAntenna>().slowDownOnly = slowDownOnly;
		SphereCollider sc = a.AddComponent<SphereCollider>();
		sc.isTrigger = true;
		sc.radius = radius;
	}

	static GameObject Root(string name, bool switchedOn = true)
	{
		var go = new GameObject(name);
		// Roots start inactive so no component wakes while it is being built; Build activates the
		// listed ones at the end.
		go.SetActive(false);
		if (switchedOn) switchOn.Add(go);
		return go;
	}

	static GameObject Go(string name, GameObject parent, bool active = true, float x = 0, float y = 0, float z = 0)
	{
		return Go(name, parent.transform, active, x, y, z);
	}

	static GameObject Go(string name, Transform parent, bool active = true, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		// With worldPositionStays false the child takes the parent's space, and then the local
		// position is set.
		go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		// Children are active by default, but under an inactive root they stay inactive in the
		// hierarchy.
		if (!active) go.SetActive(false);
		return go;
	}

	static GameObject Btn(string name, GameObject parent, UnityAction onClick)
	{
		// Buttons carry an Image for their graphic; the listener is added only when one is given.
		GameObject go = Img(name, parent).gameObject;
		Button b = go.AddComponent<Button>();
		if (onClick != null) b.onClick.AddListener(onClick);
		return go;
	}

	static Text Txt(string name, GameObject parent)
	{
		return Go(name, parent).AddComponent<Text>();
	}

	static GameObject Star(string name, GameObject parent)
	{
		Text t = Txt(name, parent);
		t.text = "*";
		return t.gameObject;
	}

	static Image Img(string name, GameObject parent)
	{
		return Go(name, parent).AddComponent<Image>();
	}

	static IsPressedButton Press(string name, GameObject parent)
	{
		return Img(name, parent).gameObject.AddComponent<IsPressedButton>();
	}

	static GameObject Cam(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = Go(name, parent, true, x, y, z);
		go.AddComponent<Camera>();
		// Every camera built here is tagged MainCamera.
		go.tag = "MainCamera";
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 size)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = size;
		return b;
	}

	static Renderer Rend(GameObject go, Material m)
	{
		MeshRenderer r = go.AddComponent<MeshRenderer>();
		r.sharedMaterial = m;
		return r;
	}

	static Material Mat(string name)
	{
		return new Material { name = name };
	}

	static AudioSource Audio(GameObject go, string clip)
	{
		AudioSource a = go.AddComponent<AudioSource>();
		// Each clip is 2 seconds long: 88200 samples, one channel at 44100 Hz, not streamed.
		a.clip = AudioClip.Create(clip, 44100 * 2, 1, 44100, false);
		return a;
	}
}
