/*
 * Builds each scene's objects in code and registers every builder with EngineHost under its scene
 * name, so RegisterAll must run before a scene is loaded by name, as Program.Start does. The Make
 * helpers create named objects under an optional parent, and the scene builders wire the results
 * into the public fields of the game's scripts. Names matter: Program finds SettingsManager,
 * BellemexCube or RewardGazeButton by name, and only while they are active.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The project's scenes, built in code with the fields that the editor would set. Art is missing, so
/// textures are blank placeholders and meshes are plain renderers.
/// </summary>
public static class Scenes {

	public static void RegisterAll () {
		EngineHost.Register("InitScene", InitScene);
		EngineHost.Register("stage1", Stage1);
		// HomeScene3D is registered with an empty builder, so loading it adds no objects from
		// here.
		EngineHost.Register("HomeScene3D", delegate { });
		EngineHost.Register("InterstitialScene", InterstitialScene);
		EngineHost.Register("InterstitialDemoScene", InterstitialDemoScene);
	}

	/// <summary>
	/// A null parent leaves the object at the root, where Program's look command starts its
	/// listing.
	/// </summary>
	static GameObject Make (string name, GameObject parent) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Returns the added component rather than the object; callers reach the object through its
	/// gameObject.
	/// </summary>
	static T Make<T> (string name, GameObject parent) where T : Component {
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>A toggle: its "On" child shows for true, its "Off" child for false.</summary>
	static SwitchGameObjects Toggle (string name, GameObject parent) {
		SwitchGameObjects toggle = Make<SwitchGameObjects>(name, parent);
		// Children are named from the toggle, e.g. Vibro gives VibroOn and VibroOff;
		// ChangeState(true) activates VibroOn and deactivates VibroOff.
		toggle.onObjects = new GameObject[] { Make(name + "On", toggle.gameObject) };
		toggle.offObjects = new GameObject[] { Make(name + "Off", toggle.gameObject) };
		return toggle;
	}

	static void InitScene () {
		// Program.Start sends LoadGamePlay to the object found by this name, so it must stay
		// SettingsManager.
		SettingsManager sm = Make<SettingsManager>("SettingsManager", null);
		GameObject gui = sm.GuiHolder = Make("GuiHolder", sm.gameObject);
		sm.TutorialPanel = Make("TutorialPanel", gui);
		sm.MainMenuPanel = Make("MainMenuPanel", gui);
		sm.ChooseWeaponPanel = Make("ChooseWeaponPanel", gui);
		sm.LeaderboardPanel = Make("LeaderboardPanel", gui);
		sm.AchievementsPanel = Make("AchievementsPanel", gui);
		sm.RewardVideoPanel = Make("RewardVideoPanel", gui);
		sm.NoAdsPanel = Make("NoAdsPanel", gui);
		sm.MergeCtrlAlertPanel = Make("MergeCtrlAlertPanel", gui);
		sm.InputSettingsPanel = Make("InputSettingsPanel", gui);
		sm.GameOverPanel = Make("GameOverPanel", gui);
		sm.GamePausePanel = Make("GamePausePanel", gui);
		sm.GamePlayLogo = Make("GamePlayLogo", gui);
		sm.GameExitPanel = Make("GameExitPanel", gui);
		// The score labels sit under GameOverPanel, so Program's look prints them only while that
		// panel is active.
		sm.ScoreLabel = Make<Text>("ScoreLabel", sm.GameOverPanel);
		sm.RecordLabel = Make<Text>("RecordLabel", sm.GameOverPanel);
		sm.NewRecordLabel = Make("NewRecordLabel", sm.GameOverPanel);

		sm.InputsActivator = Make<SwitchGameObjects>("InputsActivator", sm.gameObject);
		// ChangeState(true) on the activator shows VRInputs and hides GamepadInputs; false does
		// the reverse.
		sm.InputsActivator.onObjects = new GameObject[] { Make("VRInputs", sm.InputsActivator.gameObject) };
		sm.InputsActivator.offObjects = new GameObject[] { Make("GamepadInputs", sm.InputsActivator.gameObject) };
		sm.QualityToggle = Toggle("LowQuality", sm.MainMenuPanel);
		sm.VibroToggle = Toggle("Vibro", sm.MainMenuPanel);
		sm.DistortionToggle = Toggle("Distortion", sm.MainMenuPanel);
		sm.AutoGyroDriftToggle = Toggle("AutoGyroDrift", sm.MainMenuPanel);
		sm.ARToggle = Toggle("AR", sm.MainMenuPanel);
		sm.AutofireToggle = Toggle("Autofire", sm.MainMenuPanel);
		sm.VRToggle = Toggle("VR", sm.MainMenuPanel);
		sm.FireOnRTouchToggle = Toggle("FireOnRTouch", sm.MainMenuPanel);

		sm.weaponSwitch = Make<SwitchCanvasImages>("WeaponSwitch", sm.ChooseWeaponPanel);
		// Image order matches WeaponManager.weapons in Stage1: index 0 is Flak, 1 is M45, and
		// SetSellection(i) shows only images[i].
		sm.weaponSwitch.images = new GameObject[] { Make("FlakImage", sm.weaponSwitch.gameObject), Make("M45Image", sm.weaponSwitch.gameObject) };
		sm.cInputsCtrl = Make<cGUIResetInputs>("InputsCtrl", sm.InputSettingsPanel);
		// Reachable from Program's gaze command by the name RewardGazeButton, but only while
		// RewardVideoPanel is active.
		sm.gazeButton = Make<GazeButton>("RewardGazeButton", sm.RewardVideoPanel);
		// The viewer stays across loads, like the SettingsManager that pushes the saved modes to it.
		Object.DontDestroyOnLoad(Make<GvrViewer>("GvrViewerMain", null));
	}

	static void Stage1 () {
		GameManager gm = Make<GameManager>("GameManager", null);
		gm.weaponManger = Make<WeaponManager>("WeaponManager", gm.gameObject);
		gm.weaponManger.weapons = new GameObject[] { Make("Flak", gm.weaponManger.gameObject), Make("M45", gm.weaponManger.gameObject) };
		VRGUI vrGUI = Make<VRGUI>("VRGUI", gm.gameObject);
		vrGUI.scoreLabel = Make<Text>("Score", vrGUI.gameObject);
		vrGUI.bestScoreLabel = Make<Text>("BestScore", vrGUI.gameObject);
		vrGUI.healthLabel = Make<Text>("Health", vrGUI.gameObject);

		GameObject ship = Make("Ship", null);
		// The Ship tag makes DamageManager report this object's health to GameManager and call
		// GameOver at zero HP.
		ship.tag = "Ship";
		ship.AddComponent<DamageManager>();
		GameObject enemy = Make("Enemy", null);
		// Untagged, so a kill takes ApplyDamage's other branch, which calls OnDead on a
		// FlightOnDead component instead of ending the game.
		enemy.AddComponent<DamageManager>();
		enemy.AddComponent<EnemyDead>();
		EngineHost.Prefab(enemy);
		EnemySpawner spawner = Make<EnemySpawner>("EnemySpawner", null);
		spawner.Objectman = new GameObject[] { enemy };

		gm.ObjectsForGameplay = new GameObject[] { ship, spawner.gameObject };
		gm.DisabledObjectsForGameplay = new GameObject[] { Make("GameOverBoard", null) };
		gm.HighQualityObjects = new GameObject[] { Make("HighQualityTrees", null) };
		gm.HighQualityMeshes = new MeshRenderer[] { Make<MeshRenderer>("HighQualityMesh", null) };
		gm.ChangeSizeObject = new GameObject[] { Make("TargetPanel", null) };
		gm.AugmentedRealityObjects = new GameObject[] { Make("ARBackground", null) };
		gm.AugmentedRealityObjects[0].SetActive(false);
		gm.NonAugmentedRealityObjects = new GameObject[] { Make("Terrain", null) };

		Camera cam = Make<Camera>("Camera", null);
		// Tagged CardboardMain rather than MainCamera, so Camera.main, which looks for the
		// MainCamera tag, finds no camera in this scene.
		cam.tag = "CardboardMain";
		cam.gameObject.AddComponent<Skybox>();
		// ExtraRotationEnabler turns this camera with the Horizontal axis only when
		// SettingsManager.isGyro was false at its Start or last UpdateState.
		cam.gameObject.AddComponent<ExtraRotationEnabler>();

		GameObject player = Make("Player", null);
		player.AddComponent<FPSInputControllerForNoTouchGUI>();
		player.AddComponent<GARRIREX_NonVRWalk>();
		player.AddComponent<FlashLight>();
		// No Light is added here directly; this line needs a Light to be present after adding
		// FlashLight.
		player.GetComponent<Light>().intensity = 4;
	}

	static void InterstitialScene () {
		Make<Camera>("Main Camera", null).tag = "MainCamera";
		GameObject button = Make("Button360", null);
		button.AddComponent<MeshRenderer>();
		GazeButton gaze = button.AddComponent<GazeButton>();
		gaze.loadingBar = Make<Image>("LoadingBar", button).gameObject;
		ButtonConfig360 config = button.AddComponent<ButtonConfig360>();
		// InterstitialConfig.ExitInterstitial loads InterstitialAdData.ReturnScene, which
		// ShowVRAds sets to the scene it left and which otherwise holds InterstitialDemoScene.
		config.config = button.AddComponent<InterstitialConfig>();
		config.buttonTriggeredTexture = new Texture2D(512, 256);
		config.loadingBar = gaze.loadingBar;
		config.notificationManager = Product(button);
	}

	/// <summary>
	/// Adds a NotificationManager whose Notify logs and sends this name and link.
	/// </summary>
	static NotificationManager Product (GameObject go) {
		NotificationManager product = go.AddComponent<NotificationManager>();
		product.productName = "Example Product";
		product.productUrl = "https://example.com/product";
		return product;
	}

	static void InterstitialDemoScene () {
		Make<Camera>("Main Camera", null).tag = "MainCamera";
		Make<InterstitialVideoTest>("Button", null);
		Make<MeshRenderer>("PlayBadge", null).enabled = false;
		// Program's debug command finds this holder by the name BellemexCube to read its
		// CubeSettings.
		GameObject cube = AdCube("BellemexCube", "Cube", new Vector3(0, 0, 5), false);
		// AutoStartRewarded goes on the returned child cube, not on the holder.
		AdCube("RewardedCube", "RewardCube", new Vector3(5, 0, 5), true).AddComponent<AutoStartRewarded>();
		Make<CallbackTest>("CallbackTest", null).myCube = cube.GetComponent<BellemexEventSystem>();
		GameObject prefab = Make("SpawnedCube", null);
		prefab.AddComponent<MeshRenderer>();
		EngineHost.Prefab(prefab);
		Make<SpawnCubes>("SpawnCubes", null).cube = prefab;
	}

	/// <summary>The ad cube: settings on the holder, the cube's scripts on its child, which is returned.</summary>
	static GameObject AdCube (string name, string cubeName, Vector3 position, bool reward) {
		// VideoCubeMode finds CubeSettings with GetComponentInParent, so the cube must stay under
		// this holder.
		CubeSettings settings = Make<CubeSettings>(name, null);
		settings.transform.position = position;
		settings.googleAnalytics = settings.gameObject.AddComponent<GoogleAnalyticsV4>();
		settings.NativeAdUnitId = "/6499/example/native";
		// A reward cube gets Video mode and isReward, so VideoCubeMode.Exit reports the reward and
		// destroys the child cube.
		settings.cubeMode = reward ? CubeSettings.CubeMode.Video : CubeSettings.CubeMode.Notification;
		settings.isReward = reward;
		settings.videoPositionOffset = new Vector3(0, 0, -2);
		// Scenery and music are made at the root, so VideoCubeMode.Enter can hide and pause them
		// without touching the cube.
		settings.objectsToHide = new List<GameObject> { Make(name + "Scenery", null) };
		settings.audioSources = new List<AudioSource> { Make<AudioSource>(name + "Music", null) };

		GameObject cube = Make(cubeName, settings.gameObject);
		cube.AddComponent<AdViewDetection>();
		CubeManager manager = cube.AddComponent<CubeManager>();
		manager.leftPanel = Panel("Left", cube);
		manager.rightPanel = Panel("Right", cube);
		manager.frontPanel = Panel("Front", cube);
		manager.backPanel = Panel("Back", cube);
		manager.topPanel = Panel("Top", cube);
		manager.bottomPanel = Panel("Bottom", cube);
		manager.defaultFrontTexture = new Texture2D(256, 128);
		manager.defaultSideTexture = new Texture2D(128, 128);
		manager.defaultTopTexture = new Texture2D(128, 64);
		// VideoCubeMode gets BellemexEventSystem, RotateAd, GazeButton and PlayVideo from its own
		// object, so they must all stay on this cube.
		cube.AddComponent<BellemexEventSystem>();
		cube.AddComponent<GazeButton>().loadingBar = Make<Image>("LoadingBar", cube).gameObject;
		cube.AddComponent<RotateAd>();
		cube.AddComponent<NotificationCubeMode>();
		cube.AddComponent<VideoCubeMode>();
		cube.AddComponent<PlayVideo>().otherTopPanel = Panel("OtherTop", cube);
		cube.AddComponent<GvrVideoPlayerTexture>();
		Product(cube);
		cube.AddComponent<Animator>();
		return cube;
	}

	/// <summary>
	/// A panel is a MeshRenderer child, returned as its object for the CubeManager fields.
	/// </summary>
	static GameObject Panel (string name, GameObject cube) {
		return Make<MeshRenderer>(name, cube).gameObject;
	}
}
