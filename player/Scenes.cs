/*
 * Builds every scene's objects in code. Register binds each scene name to Build wrapped around one
 * builder method. Build starts a fresh roots list, runs the builder and then activates every root
 * together. The builders create parentless objects through Obj, which keeps them inactive and
 * records them in roots, so each component's fields are set before it first runs. Asset objects
 * stay out of roots and serve as prefabs for Instantiate and the pool. testMode is stored by
 * Register and later handed to MainosManager in Title.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of loading a scene: builds each scene's objects in code, sets their fields and
/// wires the buttons, as the Unity editor's scenes would. Art and sound are blank placeholders.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Obj appends every parentless object here. Before the first Build it is null, so helpers that
	/// make root objects may only run inside a builder.
	/// </summary>
	static List<GameObject> roots;
	static bool testMode;

	public static void Register(bool test) {
		testMode = test;
		Engine.AddScene("title", () => Build(Title));
		Engine.AddScene("select", () => Build(Select));
		Engine.AddScene("game", () => Build(Game));
		Engine.AddScene("powerups", () => Build(Powerups));
		Engine.AddScene("exit", () => Build(Exit));
		Engine.AddScene("mainos", () => Build(Mainos));
		Engine.AddScene("debug", () => Build(Debug));
	}

	/// <summary>Objects are made inactive and turned on together once their fields are set.</summary>
	static void Build(Action build) {
		// A new list per build ensures the previous scene's roots are not activated a second time.
		roots = new List<GameObject>();
		build();
		foreach(GameObject root in roots) {
			// Activating a root shows its children, but a child switched off by itself stays off,
			// like the player's Shield in Game.
			root.SetActive(true);
		}
	}

	/// <summary>
	/// A child is parented with worldPositionStays false, so position is an offset from the parent.
	/// For a root it is the world position.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, Vector3 position = default) {
		GameObject go = new GameObject(name);
		if(parent == null) {
			go.SetActive(false);
			roots.Add(go);
		} else {
			go.transform.SetParent(parent.transform, false);
		}
		go.transform.localPosition = position;
		return go;
	}

	/// <summary>
	/// Layer 9 is used for enemies and layer 11 for the "standard" bullet, which DestroyAllBullets
	/// and EnemySeeker's mask rely on.
	/// </summary>
	static GameObject Asset(string name, int layer = 0) {
		GameObject go = Engine.MakeAsset(new GameObject(name));
		go.layer = layer;
		return go;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	static Button Btn(string name, GameObject parent, Action click) {
		Button button = Add<Button>(name, parent);
		button.onClick.AddListener(click);
		return button;
	}

	static Renderer Rend(GameObject go, string material) {
		Renderer rend = go.AddComponent<Renderer>();
		rend.material = new Material(material);
		return rend;
	}

	static ButtonHelper Helper(GameObject parent) {
		return Add<ButtonHelper>("ButtonHelper", parent);
	}

	static GameObject Canvas() {
		GameObject canvas = Obj("Canvas");
		canvas.AddComponent<Canvas>();
		return canvas;
	}

	static void Title() {
		GeneralManager general = Add<GeneralManager>("GeneralManager");
		// There are four heli names and five stage names, matching the four meshes built in Select
		// and the five stages built by Stages.
		general.heliNames = new[] { "SPARROW", "HORNET", "RAVEN", "TITAN" };
		general.stageNames = new[] { "TUTORIAL", "HARBOR", "DESERT", "FORTRESS", "ENDLESS" };
		GameObject cleanse = Asset("Cleanse");
		cleanse.AddComponent<CleanseSettings>();
		GameObject electro = Asset("Electro");
		// The beam starts disabled. Salama holds it, and ElectroShock holds the Salama.
		LineRenderer beam = electro.AddComponent<LineRenderer>();
		beam.enabled = false;
		Salama salama = electro.AddComponent<Salama>();
		salama.beam = beam;
		electro.AddComponent<ElectroShock>().teslaBeam = salama;
		GameObject godmode = Asset("Godmode");
		godmode.AddComponent<GodmodeWhenActive>();
		// GameManager.StartPowerup compares these names with the stored start powerup. Powerup
		// also reuses each name for its sprite and clip.
		general.powerupData = new[] { Powerup("CLEANSE", cleanse), Powerup("ELECTRO", electro), Powerup("GODMODE", godmode) };

		GameObject sound = Obj("SoundManager");
		SoundManager sounds = sound.AddComponent<SoundManager>();
		// All three AudioSources sit on one object; only the ambient one loops.
		sounds.effects = sound.AddComponent<AudioSource>();
		sounds.music = sound.AddComponent<AudioSource>();
		sounds.ambient = sound.AddComponent<AudioSource>();
		sounds.ambient.clip = new AudioClip("ambient");
		sounds.ambient.loop = true;
		sounds.menuClick = new AudioClip("click");
		sounds.playerHurt = new AudioClip("hurt");
		sounds.stageClear = new AudioClip("stage clear");
		sounds.tracks = new[] { new AudioClip("track 1"), new AudioClip("track 2") };

		// The notice is a prefab with its Text on the root and its icon as the child "NoticeIcon".
		// JoystickControl receives it as notifierPrefab.
		GameObject notifier = Engine.MakeAsset(new GameObject("Notice", typeof(RectTransform)));
		Notifier notice = notifier.AddComponent<Notifier>();
		notice.myText = notifier.AddComponent<Text>();
		notice.myImage = Add<Image>("NoticeIcon", notifier);
		Add<JoystickControl>("JoystickControl").notifierPrefab = notifier;
		GameObject black = Obj("CameraBlack");
		black.AddComponent<CameraBlack>().myCam = black.AddComponent<Camera>();
		// This carries the --test flag from Register into the ad manager.
		Add<MainosManager>("MainosManager").testMode = testMode;
		Add<GPManager>("GPManager");
		Add<FirstBootSettings>("FirstBootSettings");

		GameObject canvas = Canvas();
		ButtonHelper helper = Helper(canvas);
		Btn("start", canvas, helper.TitleScreenStartButton);
		Btn("signin", canvas, helper.SignIn);
		Btn("signout", canvas, helper.SignOut);
		Btn("leaderboards", canvas, helper.ShowLeaderboards);
		// The rate button is kept so HasPlayerRatedApp can be given its object further down.
		Button rate = Btn("rate", canvas, helper.Rate);
		Btn("mute", canvas, helper.Mute);
		Btn("powerups", canvas, () => helper.GoTo("powerups"));
		Btn("exit", canvas, () => helper.GoTo("exit"));
		Btn("debug", canvas, () => helper.GoTo("debug"));
		Btn("unlockpowerups", canvas, helper.UnlockPowerups);
		Btn("resetunlocks", canvas, helper.ResetUnlocks);
		Btn("reseteverything", canvas, helper.ResetEverything);
		ButtonVFX vfx = Add<ButtonVFX>("vfx", canvas);
		vfx.myImage = vfx.gameObject.AddComponent<Image>();
		vfx.mySprites = new[] { new Sprite("fx low"), new Sprite("fx medium"), new Sprite("fx high") };
		GetLevelProgress progress = Add<GetLevelProgress>("progress", canvas);
		progress.myText = progress.gameObject.AddComponent<Text>();
		GetRank rank = Add<GetRank>("rank", canvas);
		rank.myText = rank.gameObject.AddComponent<Text>();
		Add<Text>("records", canvas).gameObject.AddComponent<TextRecordData>();
		Add<Text>("unlocks", canvas).gameObject.AddComponent<TextPowerupPool>();
		DebugStartItem startItem = Add<DebugStartItem>("DebugStartItem", canvas);
		startItem.buttonText = startItem.gameObject.AddComponent<Text>();
		Btn("startitem", canvas, startItem.Next);
		Btn("unlockstages", canvas, startItem.UnlockStages);
		Btn("unlockhelis", canvas, startItem.UnlockHelis);
		// The DebugUnlocker is created and its Click wired as the button's listener in one
		// expression.
		Btn("unlocker", canvas, Add<DebugUnlocker>("DebugUnlocker", canvas).Click);
		Add<HasPlayerRatedApp>("HasPlayerRatedApp", canvas).rateButton = rate.gameObject;

		RatePanels panels = Add<RatePanels>("RatePanels", canvas);
		panels.buttonHelper = helper;
		panels.agreementPanel = Obj("agreement", canvas);
		// Each panel's joystick component points back to the RatePanels that owns it, and the
		// panel's buttons are children of the panel.
		panels.agreementPanel.AddComponent<JoyAgreement>().ratePanels = panels;
		Btn("accept", panels.agreementPanel, panels.AcceptAgreement);
		Btn("privacy", panels.agreementPanel, () => panels.Goto("http://studio.example/privacy-policy/"));
		Btn("decline", panels.agreementPanel, panels.Quit);
		panels.ratePanel = Obj("ratepanel", canvas);
		panels.ratePanel.AddComponent<JoyRate>().ratePanels = panels;
		Btn("ratenow", panels.ratePanel, panels.RateApp);
		Btn("notnow", panels.ratePanel, panels.NotNow);
	}

	static PowerupData Powerup(string name, GameObject prefab) {
		// The one name serves as the powerup's name, sprite and sound.
		return new PowerupData { name = name, icon = new Sprite(name), audio = new AudioClip(name), prefab = prefab };
	}

	static void Select() {
		Canvas();
		GameObject menu = Obj("SelectionSubMenu");
		SelectionSubMenu subMenu = menu.AddComponent<SelectionSubMenu>();
		GameObject main = Obj("main", menu);
		GameObject helis = Obj("helis", menu);
		GameObject stages = Obj("stages", menu);
		// The array is ordered main, stages, helis, although the children were created main,
		// helis, stages.
		subMenu.panels = new[] { main, stages, helis };
		// The main panel's helper also serves the stage panel's JoyStageSelect. The heli panel
		// gets its own helper with the meshes and material.
		ButtonHelper helper = Helper(main);
		Btn("choosestage", main, () => subMenu.SwitchMenuTo(1));
		Btn("back", main, () => helper.GoTo("title"));

		ButtonHelper heliHelper = Helper(helis);
		heliHelper.unavailMat = new Material("unavailable");
		heliHelper.heliName = Add<Text>("heliname", helis);
		heliHelper.meshes = new GameObject[4];
		for(int i = 0; i < 4; i++) {
			heliHelper.meshes[i] = Obj("heli" + i, helis);
			// Each heli mesh has a "body" child whose material is "heli0" to "heli3".
			Rend(Obj("body", heliHelper.meshes[i]), "heli" + i);
		}
		Add<DebugShowWhenLocked>("DebugShowWhenLocked", helis).obj = Obj("locked", helis);
		JoyHeliSelect joyHeli = Add<JoyHeliSelect>("JoyHeliSelect", helis);
		joyHeli.buttonHelper = heliHelper;
		joyHeli.subMenu = subMenu;
		Btn("prevheli", helis, () => heliHelper.BrowseHeli(-1));
		Btn("nextheli", helis, () => heliHelper.BrowseHeli(1));
		Btn("play", helis, heliHelper.StartGame);
		Btn("helisback", helis, () => subMenu.SwitchMenuTo(1));

		StageLibrary library = Add<StageLibrary>("StageLibrary", stages);
		// This library has no stage objects, only the name Text. The game scene's library comes
		// from Stages.
		library.stages = new GameObject[0];
		library.stageName = Add<Text>("stagename", stages);
		JoyStageSelect joyStage = Add<JoyStageSelect>("JoyStageSelect", stages);
		joyStage.buttonHelper = helper;
		joyStage.subMenu = subMenu;
		joyStage.stageLib = library;
		Btn("prevstage", stages, () => library.Browse(-1));
		Btn("nextstage", stages, () => library.Browse(1));
		Btn("chooseheli", stages, () => subMenu.SwitchMenu(1));
		Btn("stagesback", stages, () => subMenu.SwitchMenuTo(0));
	}

	static GameObject Manager(params GameObject[] pooled) {
		GameObject manager = Obj("GameManager");
		// GameManager keeps itself across loads. When an earlier one still exists, the new one's
		// Awake destroys this whole object, PoolManager included.
		manager.AddComponent<GameManager>().damageMat = new Material("damage");
		manager.AddComponent<PoolManager>().prefabs = pooled;
		return manager;
	}

	/// <summary>
	/// Pooled prefabs carry a renderer and a collider. The "standard" bullet goes on layer 11.
	/// </summary>
	static GameObject Pooled(string name, int layer = 0) {
		GameObject go = Asset(name, layer);
		Rend(go, name);
		go.AddComponent<Collider>();
		return go;
	}

	/// <summary>An enemy on layer 9 that is removed when it has been out of view for a while.</summary>
	static GameObject Enemy(string name, int hp, float kamikaze = 0) {
		GameObject enemy = Asset(name, 9);
		Hitpoints hitpoints = enemy.AddComponent<Hitpoints>();
		hitpoints.hp = hp;
		hitpoints.kamikaze = kamikaze;
		Rend(enemy, name);
		enemy.AddComponent<Collider>();
		// removeNotVisible turns on the out-of-view removal described above.
		enemy.AddComponent<CurrentVisibility>().removeNotVisible = true;
		return enemy;
	}

	static GameObject Boss() {
		// The boss root has no Hitpoints and stays on layer 0. Its three parts are the ones
		// spawned as targets and moved as one root.
		GameObject boss = Asset("Boss");
		HitpointsMaster master = boss.AddComponent<HitpointsMaster>();
		// The debris prefab carries its own Hitpoints with kamikaze 3 and is not a child of the
		// boss.
		master.debris = Asset("BossDebris");
		master.debris.AddComponent<Hitpoints>().kamikaze = 3;
		master.debris.AddComponent<Debris>();
		master.slaveHP = new Hitpoints[3];
		master.rend = new Renderer[3];
		string[] parts = { "Core", "LeftTurret", "RightTurret" };
		for(int i = 0; i < 3; i++) {
			// Parts sit at x = i*12 - 12, giving -12, 0 and 12 for Core, LeftTurret and
			// RightTurret.
			GameObject part = Obj(parts[i], boss, new Vector3(i * 12 - 12, 0, 0));
			// Obj sets no layer, so each part is put on the enemy layer here.
			part.layer = 9;
			master.slaveHP[i] = part.AddComponent<Hitpoints>();
			master.slaveHP[i].isBoss = true;
			master.rend[i] = Rend(part, parts[i]);
		}
		// The plates are children of Core without Hitpoints, so they do not become separate
		// targets.
		master.slaveHP[0].subObjects = new[] { Plate(master.slaveHP[0], 1), Plate(master.slaveHP[0], 2) };
		return boss;
	}

	static SubGO Plate(Hitpoints part, int health) {
		GameObject plate = Obj("Plate" + health, part.gameObject);
		Rend(plate, "plate");
		return new SubGO { obj = plate, health = health };
	}

	/// <summary>The five stages; stage 0, the tutorial, circles its own origo ahead of the player.</summary>
	static StageLibrary Stages(GameObject label) {
		GameObject fighter = Enemy("Fighter", 1);
		GameObject gunship = Enemy("Gunship", 3);
		GameObject kamikaze = Enemy("Kamikaze", 1, 6);
		GameObject boss = Boss();
		// A height of 74 matches GameManager.flightHeight and the player's start height.
		Vector3 flight = new Vector3(0, 74, 0);
		StageLibrary library = Add<StageLibrary>("StageLibrary");
		// The stage name Text is placed under the passed label object, the canvas in both callers.
		library.stageName = Add<Text>("stagename", label);
		// The array order is the stage index GameManager uses. A null wave in Desert spawns
		// nothing, so the empty target list lets that wave clear on the next frame. The null
		// inside the third Desert wave is skipped when spawning.
		library.stages = new[] {
			Stage("Tutorial", new Vector3(0, 74, 68), false, new[] { fighter, fighter, fighter, fighter, fighter, fighter }),
			Stage("Harbor", flight, false, new[] { fighter, fighter, gunship }, new[] { gunship, kamikaze, fighter }),
			Stage("Desert", flight, false, new[] { fighter, kamikaze, fighter }, null, new[] { gunship, null, gunship }),
			Stage("Fortress", flight, false, new[] { gunship, fighter }, new[] { boss }),
			Stage("Endless", flight, true, new[] { fighter, fighter }, new[] { gunship, kamikaze })
		};
		return library;
	}

	/// <summary>
	/// Each params argument is one wave. All WaveList components sit on the one stage object, and a
	/// null wave leaves its slot null.
	/// </summary>
	static GameObject Stage(string name, Vector3 origo, bool endless, params GameObject[][] waves) {
		// Build activates all five stage roots; FindScene then leaves only the chosen index
		// active.
		GameObject stage = Obj(name, null, origo);
		SpawnWavesMaster master = stage.AddComponent<SpawnWavesMaster>();
		master.endless = endless;
		master.waves = new WaveList[waves.Length];
		for(int i = 0; i < waves.Length; i++) {
			if(waves[i] != null) {
				master.waves[i] = stage.AddComponent<WaveList>();
				master.waves[i].enemyPrefab = waves[i];
			}
		}
		return stage;
	}

	static void Game() {
		// "standard" goes on layer 11, the layer DestroyAllBullets clears.
		Manager(Pooled("debris"), Pooled("explosion"), Pooled("bigOne"), Pooled("standard", 11));
		// GameManager.FindScene finds the scene by this exact name.
		GameObject player = Obj("Player", null, new Vector3(0, 74, 0));
		Hitpoints hitpoints = player.AddComponent<Hitpoints>();
		hitpoints.isPlayer = true;
		PlayerShieldTimer shield = player.AddComponent<PlayerShieldTimer>();
		// This is the same collider GameManager reads. While the shield has it disabled, crashes
		// still kill enemies but do not hurt the player.
		shield.myCollider = player.AddComponent<Collider>();
		shield.shield = Obj("Shield", player);
		// Set off before Build activates the player, so the shield stays hidden.
		shield.shield.SetActive(false);
		PlayerSteer steer = player.AddComponent<PlayerSteer>();
		steer.mesh = Obj("Mesh", player).transform;
		Rend(steer.mesh.gameObject, "heli");
		ChargingParticle charge = Add<ChargingParticle>("Charge", player);
		charge.myParticles = charge.gameObject.AddComponent<ParticleSystem>();

		GameObject canvas = Canvas();
		// The returned library is not kept here; GameManager finds it with FindObjectOfType.
		Stages(canvas);
		// SpawnWave moves this object to each spawn point, and GuideArrow points at it.
		GameObject circle = Obj("CirclePos");
		circle.AddComponent<CirclePos>();
		GameObject rig = Obj("CameraRig");
		Camera cam = rig.AddComponent<Camera>();
		rig.AddComponent<FollowPlayer>().heightLayer = 300;
		rig.AddComponent<CameraZoom>().cameras = new[] { cam };
		GameObject shadow = Obj("Shadow");
		// The shadow follows at height layer 0, with rotation and velocity, while the camera rig
		// follows at 300.
		FollowPlayer follow = shadow.AddComponent<FollowPlayer>();
		follow.heightLayer = 0;
		follow.followRotation = true;
		follow.followVelocity = true;
		follow.rb = shadow.AddComponent<Rigidbody>();
		GuideArrow arrow = Add<GuideArrow>("GuideArrow");
		arrow.followPosition = player.transform;
		arrow.LookAtPosition = circle.transform;
		Add<DroneCtrl>("Drone");
		GameObject beacon = Obj("Beacon", null, new Vector3(0, 74, 400));
		Rend(beacon, "beacon");
		// The marker's Hide reads this visibility component of the beacon at z 400.
		CurrentVisibility visibility = beacon.AddComponent<CurrentVisibility>();
		visibility.doDebug = true;
		GameObject marker = Obj("BeaconMarker");
		Hide hide = marker.AddComponent<Hide>();
		hide.rend = Rend(marker, "marker");
		hide.other = visibility;

		ButtonMissiles missiles = Add<ButtonMissiles>("missiles", canvas);
		missiles.myImage = missiles.gameObject.AddComponent<Image>();
		missiles.myButton = missiles.gameObject.AddComponent<Button>();
		ButtonHelper helper = Helper(canvas);
		Btn("retry", canvas, helper.Retry);
		Btn("continue", canvas, helper.RewardedAd);
		// Instance is read when the button is clicked, so the manager surviving from an earlier
		// load is the one paused.
		Btn("pause", canvas, () => GameManager.Instance.PauseToggle());
		Btn("enemyfollow", canvas, helper.ToggleEnemyFollow);
		Btn("menu", canvas, () => {
			// RemoveGameManager runs before the scene change to the title.
			helper.RemoveGameManager();
			helper.GoTo("title");
		});
	}

	static void Powerups() {
		GameObject canvas = Canvas();
		// The icon is made directly, not through Obj. It is not in roots and is active under the
		// canvas from the start.
		GameObject icon = new GameObject("icon", typeof(RectTransform));
		icon.transform.SetParent(canvas.transform, false);
		((RectTransform)icon.transform).sizeDelta = new Vector2(76, 76);
		// With raycastTarget off, Program's Clickable rejects this button, so "click icon" answers
		// "no button".
		icon.AddComponent<Image>().raycastTarget = false;
		icon.AddComponent<Button>();
		icon.AddComponent<PowerupMenuButton>();
		IconsLayout layout = Add<IconsLayout>("IconsLayout", canvas);
		layout.myCanvas = canvas.GetComponent<Canvas>();
		layout.startIcon = icon;
		DebugPowerupUI browser = Add<DebugPowerupUI>("DebugPowerupUI", canvas);
		browser.teksti = Add<Text>("powerupname", canvas);
		browser.ikoni = Add<Image>("powerupicon", canvas);
		browser.audio = browser.gameObject.AddComponent<AudioSource>();
		Btn("prevpowerup", canvas, () => browser.Browse(-1));
		Btn("nextpowerup", canvas, () => browser.Browse(1));
		Btn("announce", canvas, browser.PlayAudio);
		ButtonHelper helper = Helper(canvas);
		Btn("back", canvas, () => helper.GoTo("title"));
	}

	static void Exit() {
		GameObject canvas = Canvas();
		ConfirmExit confirm = Add<ConfirmExit>("ConfirmExit", canvas);
		Btn("quit", canvas, confirm.Quit);
		Btn("cancel", canvas, confirm.Cancel);
	}

	static void Mainos() {
		GameObject canvas = Canvas();
		Btn("close", canvas, Add<DebugMainosScene>("DebugMainosScene", canvas).CloseAd);
	}

	static void Debug() {
		// One bullet prefab fills the pool and all three of DebugPlayerGun's slots.
		GameObject standard = Pooled("standard", 11);
		Manager(standard);
		GameObject player = Obj("Player", null, new Vector3(0, 74, 0));
		player.AddComponent<DebugPlayerGun>().bulletPrefabs = new[] { standard, standard, standard };
		DevJoy joy = player.AddComponent<DevJoy>();
		joy.player = player.transform;
		// The gun is its own root at the player's start point, not a child of the player.
		joy.gun = Obj("Gun", null, new Vector3(0, 74, 0)).transform;
		Add<DebugInputRotate>("Spinner");
		for(int i = 0; i < 3; i++) {
			// The dummies sit at x 0, 30 and 60, z 60, on layer 9, the layer EnemySeeker's mask
			// selects.
			GameObject dummy = Obj("Dummy" + i, null, new Vector3(i * 30, 74, 60));
			dummy.layer = 9;
			Rend(dummy, "dummy");
		}
		Add<DebugEnemyPool>("DebugEnemyPool");
		Add<DebugAvgPos>("DebugAvgPos");
		GameObject canvas = Canvas();
		DebugWaveExtractor extractor = Add<DebugWaveExtractor>("DebugWaveExtractor");
		// Stages runs again here, building a separate set of enemy prefabs and a second library
		// for the extractor.
		extractor.myStageLibrary = Stages(canvas);
		extractor.mySpawnWavesMaster = extractor.gameObject.AddComponent<SpawnWavesMaster>();
		Add<FPSDisplay>("FPSDisplay");
		Add<DontDestroy>("DontDestroy");
		// 1 << 9 is 512, a mask holding only the enemy layer.
		Add<EnemySeeker>("EnemySeeker").mask = new LayerMask { value = 1 << 9 };
		Add<Jaljestaja>("Jaljestaja").marker = Obj("Marker");
		Add<DebugGetPowerup>("DebugGetPowerup");
		Add<DebugGetPowerup1>("DebugGetPowerup1");
		ButtonHelper helper = Helper(canvas);
		Btn("back", canvas, () => {
			helper.RemoveGameManager();
			helper.GoTo("title");
		});
	}
}
