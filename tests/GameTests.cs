/*
 * Plays the game through TestHost from InitScene: Menu escapes from the tutorial to the main menu,
 * Round picks a weapon and starts a stage, and Click calls SettingsManager handlers by name.
 * Assertions read panel visibility by name, UI labels, PlayerPrefs, the Play Games step and score
 * tables, and the host log, where ad, store, bridge and URL calls appear as text. Tests that seed
 * PlayerPrefs before launch pass keepPrefs so the seeded values reach the scene; the store grant
 * is undone in finally.
 */
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using Soomla.Store;
using Soomla.Store.Battle360VR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests {
	/// <summary>
	/// PlayerPrefs keys in the order Prefs() reports them; the expected arrays in the tests are
	/// indexed by this order.
	/// </summary>
	static readonly string[] Keys = { "FIRE_ON_RIGHT_TOUCH", "VR_MODE", "CONTROL_MODE_2", "QUALIT_MODE_3", "VIBRO_MODE", "AUTOFIRE_MODE", "DISTORTION_MODE", "GYRO_MODE" };
	/// <summary>
	/// Log line that marks an interstitial being shown; tests count on it appearing or not
	/// appearing.
	/// </summary>
	const string Ad = "Appodeal: show interstitial";

	static SettingsManager Sm { get { return TestHost.Find<SettingsManager>("SettingsManager"); } }
	/// <summary>
	/// GameObject.Find only returns active objects, so this tells whether the named object exists
	/// and is active.
	/// </summary>
	static bool On (string name) { return GameObject.Find(name) != null; }
	static string Label (string name) { return TestHost.Find<Text>(name).text; }
	/// <summary>
	/// -9 marks a key that was never written, which none of the stored values seen here can be.
	/// </summary>
	static int[] Prefs () { return Keys.Select(k => PlayerPrefs.HasKey(k) ? PlayerPrefs.GetInt(k) : -9).ToArray(); }
	/// <summary>
	/// An achievement with no recorded steps reads as 0, because TryGetValue leaves n at its
	/// default.
	/// </summary>
	static int Steps (string id) { int n; PlayGamesPlatform.Instance.steps.TryGetValue(id, out n); return n; }
	static long Posted { get { return PlayGamesPlatform.Instance.scores["leaderboard_best_score"]; } }
	/// <summary>
	/// Reads GameManager's private static best score through reflection; tests build expected
	/// values from it, such as Best+1, and never assume a fixed number.
	/// </summary>
	static int Best { get { return (int)typeof(GameManager).GetField("_theBestScore", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); } }
	static int Enemies () { return GameObject.FindGameObjectsWithTag("Enemy").Length; }

	/// <summary>Launch, then Escape from the tutorial to the main menu.</summary>
	static TestHost Menu (bool keepPrefs = false) {
		TestHost host = new TestHost("InitScene", keepPrefs);
		host.Run("press Escape");
		return host;
	}

	/// <summary>From the main menu: Shoot with a pad, pick the weapon, start.</summary>
	static void Round (TestHost host, int weapon = 0) {
		// Connects a pad, so the round counts as a joystick round; Space then acts as Shoot on the
		// main menu and opens weapon choice, and the chosen index is selected before the stage
		// starts.
		host.Run("joystick Pad", "press Space", "click WeaponSwitch SetSellection " + weapon, "click SettingsManager OnGameStart");
	}

	static void Click (TestHost host, params string[] methods) {
		foreach (string m in methods) host.Run("click SettingsManager " + m);
	}

	/// <summary>
	/// Registers a bare object named Shot as a prefab, so ObjectCache copies are named Shot(Clone)
	/// with an index appended.
	/// </summary>
	static GameObject Prefab () {
		GameObject go = new GameObject("Shot");
		EngineHost.Prefab(go);
		return go;
	}

	[Fact]
	public void G01_LaunchRestoresDefaultsAndShowsTutorialThenMenu () {
		// Set to the system value first so the NeverSleep check proves that launch changed it.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		using (TestHost host = new TestHost("InitScene")) {
			// Defaults in Keys order: fire on touch off, VR on, control mode 0, quality 1, and
			// vibro, autofire, distortion and gyro drift on.
			Assert.Equal(new[] { 0, 1, 0, 1, 1, 1, 1, 1 }, Prefs());
			Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
			Assert.True(On("TutorialPanel"));
			host.Run("press Escape");
			Assert.True(On("MainMenuPanel"));
			Assert.False(On("TutorialPanel"));
		}
	}

	[Fact]
	public void G02_BackKeyLeadsToMainMenuAndQuitsThere () {
		using (TestHost host = Menu()) {
			// Escape from a sub-panel returns to the main menu; only Escape on the main menu
			// quits.
			Click(host, "OnLeaderboard");
			host.Run("press Escape");
			Assert.True(On("MainMenuPanel"));
			Assert.False(On("LeaderboardPanel"));
			Assert.False(EngineHost.quitting);
			host.Run("press Escape");
			Assert.True(EngineHost.quitting);
		}
	}

	[Theory]
	[InlineData(0, "achievement_flak")]
	[InlineData(1, "achievement_m45")]
	public void G03_StartRoundSetsWeaponResetsPlayAndHidesGui (int weapon, string achievement) {
		using (TestHost host = Menu()) {
			// Starting a round adds one step to the chosen weapon's achievement, sets score to 0
			// and health to 100, shows and posts the session best, hides the GUI and shrinks the
			// target panel to 0.01.
			int steps = Steps(achievement);
			Round(host, weapon);
			Assert.Equal(weapon == 0, On("Flak"));
			Assert.Equal(weapon == 1, On("M45"));
			Assert.Equal(steps + 1, Steps(achievement));
			Assert.Equal(new[] { "0", Best.ToString(), "100" }, new[] { Label("Score"), Label("BestScore"), Label("Health") });
			Assert.Equal(Best, Posted);
			Assert.False(On("GuiHolder"));
			Assert.True(On("Ship") && On("EnemySpawner") && On("HighQualityTrees"));
			Assert.False(On("GameOverBoard"));
			Assert.Equal(0.01f, GameObject.Find("TargetPanel").transform.localScale.x);
		}
	}

	[Fact]
	public void G04_SpawnerKeepsFiveEnemiesOnItsCircleFromThePool () {
		using (TestHost host = Menu()) {
			Round(host);
			// One more enemy appears within 2.1 s, and after 10 s more the spawner holds five,
			// each 500 units from the vertical axis at a height of 100 to 400. Killing one keeps
			// the count at five without a sixth clone name, so the pool reuses Enemy(Clone)0.
			int count = Enemies();
			host.Run("wait 2.1");
			Assert.Equal(count + 1, Enemies());
			host.Run("wait 10");
			Assert.Equal(5, Enemies());
			foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) {
				Vector3 p = enemy.transform.position;
				Assert.InRange(System.Math.Sqrt(p.x * p.x + p.z * p.z), 499.9, 500.1);
				Assert.InRange(p.y, 100f, 400f);
			}
			host.Run("click Enemy(Clone)0 ApplyDamage 100");
			Assert.Equal(5, Enemies());
			Assert.True(On("Enemy(Clone)0"));
			Assert.False(On("Enemy(Clone)5"));
		}
	}

	[Fact]
	public void G05_KillingAnEnemyScoresAndReturnsItToThePool () {
		using (TestHost host = Menu()) {
			Round(host);
			GameManager gm = TestHost.Find<GameManager>("GameManager");
			// 40 damage leaves the enemy alive with no score; 60 more brings the total to 100,
			// which kills it, adds 250 and returns it to the pool.
			host.Run("click Enemy(Clone)0 ApplyDamage 40");
			Assert.Equal(0, gm.Score);
			host.Run("click Enemy(Clone)0 ApplyDamage 60");
			Assert.Equal(250, gm.Score);
			Assert.Equal(1, gm.Killed);
			Assert.Equal("250", Label("Score"));
			Assert.False(On("Enemy(Clone)0"));
		}
	}

	[Fact]
	public void G06_ShipDamageUpdatesHealth () {
		using (TestHost host = Menu()) {
			Round(host);
			// 30 damage takes health from 100 to 70 without ending the round.
			host.Run("click Ship ApplyDamage 30");
			Assert.Equal("70", Label("Health"));
			Assert.True(On("Ship"));
			Assert.False(Sm.GameOverPanel.activeSelf);
		}
	}

	[Fact]
	public void G07_ShipDeathShowsGameOverWithRecordAndInterstitialWithVrOff () {
		using (TestHost host = Menu()) {
			// With VR off, a record run must show the record at once on kill, then on ship death
			// show game over with the new-record label, save and post the score, show an
			// interstitial and add steps to the non-VR and joystick achievements.
			Click(host, "SetVRModeOff");
			Round(host);
			int score = Best + 1, nonVr = Steps("achievement_non_vr_player"), pad = Steps("achievement_joystick");
			// The enemy's score value is overwritten so this single kill is worth exactly Best+1.
			TestHost.Find<EnemyDead>("Enemy(Clone)0").ScoreAdd = score;
			host.Run("click Enemy(Clone)0 ApplyDamage 100");
			Assert.Equal(score.ToString(), Label("BestScore"));
			host.Run("click Ship ApplyDamage 100");
			Assert.True(On("GameOverPanel") && On("GameOverBoard") && On("NewRecordLabel"));
			Assert.False(On("Ship"));
			Assert.Equal(score.ToString(), Sm.ScoreLabel.text);
			Assert.Equal(score.ToString(), Sm.RecordLabel.text);
			Assert.Equal(score, PlayerPrefs.GetInt("THE_BEST_SCORE"));
			Assert.Equal(score, Posted);
			Assert.Contains(Ad, host.Log);
			Assert.Equal(nonVr + 1, Steps("achievement_non_vr_player"));
			Assert.Equal(pad + 1, Steps("achievement_joystick"));
			// A restart and a second death must log another interstitial, detected by a later log
			// position, and add a second non-VR step but no VR step.
			int vr = Steps("achievement_vr_player"), ad = host.Log.IndexOf(Ad);
			Click(host, "OnGameRestart");
			host.Run("click Ship ApplyDamage 100");
			Assert.NotEqual(ad, host.Log.LastIndexOf(Ad));
			Assert.Equal(nonVr + 2, Steps("achievement_non_vr_player"));
			Assert.Equal(vr, Steps("achievement_vr_player"));
		}
	}

	[Fact]
	public void G08_RestartReloadsStageTurnsArOffAndStartsRound () {
		using (TestHost host = Menu()) {
			Round(host);
			GameManager first = TestHost.Find<GameManager>("GameManager");
			host.Run("click Ship ApplyDamage 100");
			// AR is turned on before the restart; the reload must turn it off again (fog on, AR
			// objects hidden) and start a new round with a new GameManager and full health.
			Click(host, "OnAREnable", "OnGameRestart");
			Assert.NotSame(first, TestHost.Find<GameManager>("GameManager"));
			Assert.True(RenderSettings.fog);
			Assert.False(Sm.ARToggle.onObjects[0].activeSelf);
			Assert.False(On("GuiHolder"));
			Assert.True(On("Ship"));
			Assert.Equal("100", Label("Health"));
		}
	}

	[Fact]
	public void G09_PauseScreenshotAndExit () {
		using (TestHost host = Menu()) {
			Round(host);
			// Pause shows its panel and sets time scale to 0; resume hides the GUI and sets it
			// back to 1. The screenshot shows the logo with time frozen, and exit asks for
			// confirmation: GameResumeExit returns to the main menu and GameConfirmExit quits.
			host.Run("pause");
			Assert.True(On("GamePausePanel"));
			Assert.Equal(0f, Time.timeScale);
			host.Run("resume");
			Assert.False(On("GuiHolder"));
			Assert.Equal(1f, Time.timeScale);
			Click(host, "GameScreenShot");
			Assert.True(Sm.GamePlayLogo.activeSelf);
			Assert.Equal(0f, Time.timeScale);
			Click(host, "GameExit");
			Assert.True(On("GameExitPanel"));
			Click(host, "GameResumeExit");
			Assert.True(On("MainMenuPanel"));
			Click(host, "GameConfirmExit");
			Assert.True(EngineHost.quitting);
		}
	}

	[Fact]
	public void G10_SettingsAreSavedToggledReportedAndPushedToViewer () {
		using (TestHost host = Menu()) {
			// Each toggle saves its key in Keys order, shows its indicator and clears its static
			// flag; VR off and distortion off are also pushed to GvrViewer.
			Click(host, "SetFireOnRTouchOn", "SetVRModeOff", "SetVibroOff", "DisableAutofire", "SetDistortionOff", "SetAutoGyroDriftOff");
			Assert.Equal(new[] { 1, 0, 0, 1, 0, 0, 0, 0 }, Prefs());
			Assert.All(new[] { "FireOnRTouchOn", "VROff", "VibroOff", "AutofireOff", "DistortionOff", "AutoGyroDriftOff" }, n => Assert.True(On(n), n));
			Assert.True(SettingsManager.isFireOnRTouch);
			Assert.False(SettingsManager.isVRMode || SettingsManager.isVibroActive || SettingsManager.isAutoFire || SettingsManager.isDistortionCorrection || SettingsManager.isAutoDriftCorrection);
			GvrViewer viewer = TestHost.Find<GvrViewer>("GvrViewerMain");
			Assert.False(viewer.VRModeEnabled);
			Assert.Equal(GvrViewer.DistortionCorrectionMethod.None, viewer.DistortionCorrection);
		}
	}

	[Fact]
	public void G11_ArModeSwitchesFogSkyboxAndObjects () {
		using (TestHost host = Menu()) {
			Skybox sky = TestHost.Find<Skybox>("Camera");
			// AR mode disables fog, the skybox and the terrain and shows the AR background;
			// leaving AR restores all three.
			Click(host, "OnAREnable");
			Assert.False(RenderSettings.fog || sky.enabled || On("Terrain"));
			Assert.True(On("ARBackground") && On("AROn"));
			Click(host, "OnARDisable");
			Assert.True(RenderSettings.fog && sky.enabled && On("Terrain") && On("AROff"));
			Assert.False(On("ARBackground"));
		}
	}

	[Fact]
	public void G12_LeaderboardAndAchievementsConfirmShowInterstitialThenService () {
		using (TestHost host = Menu()) {
			Click(host, "OnLeaderboard");
			Assert.True(On("LeaderboardPanel"));
			// Only log text written after the confirm is compared, line by line: the interstitial
			// must come first, the service call second, with nothing else.
			int from = host.Log.Length;
			Click(host, "OnLeaderboardConfirm");
			Assert.Equal(new[] { Ad, "PlayGamesPlatform: show leaderboards" }, host.Log.Substring(from).Trim().Split('\n').Select(l => l.Trim()));
			Click(host, "OnAchievements");
			Assert.True(On("AchievementsPanel"));
			from = host.Log.Length;
			Click(host, "OnAchievementsConfirm");
			Assert.Equal(new[] { Ad, "PlayGamesPlatform: show achievements" }, host.Log.Substring(from).Trim().Split('\n').Select(l => l.Trim()));
		}
	}

	[Fact]
	public void G13_NoAdsConfirmsAskTheStoreWhichAnswersUnpaid () {
		using (TestHost host = Menu()) {
			Click(host, "OnNoAds");
			Assert.True(On("NoAdsPanel"));
			// Each of the four confirm handlers queries a different no_ads item; none is owned, so
			// NoAdsBought stays false.
			Click(host, "OnNoAdsConfirm", "OnNoAds2Confirm", "OnNoAds3Confirm", "OnNoAds4Confirm");
			for (int i = 1; i <= 4; i++) Assert.Contains("StoreInventory: no_ads_" + i + " not paid", host.Log);
			Assert.False(StoreManager.NoAdsBought);
		}
	}

	[Fact]
	public void G14_RewardVideoConfirmShowsVrAdReturnsAndGrantsHealth () {
		using (TestHost host = Menu()) {
			// The reward confirm jumps to the interstitial; triggering the 360 button and waiting
			// 4.1 s returns to stage1's main menu, and the next round starts with 150 health
			// instead of 100.
			Click(host, "OnRewardVideoConfirm");
			Assert.Equal("InterstitialScene", Application.loadedLevelName);
			host.Run("gaze Button360 trigger", "wait 4.1");
			Assert.Equal("stage1", Application.loadedLevelName);
			Assert.True(On("MainMenuPanel"));
			Round(host);
			Assert.Equal("150", Label("Health"));
		}
	}

	[Fact]
	public void G15_InputSettingsScreenAndShootIgnoredWhileScanning () {
		using (TestHost host = Menu()) {
			Click(host, "OnInputSettings");
			Assert.True(On("InputSettingsPanel"));
			Click(host, "OnBackToMain");
			try {
				// While cInput scans for a new Shoot key, Space becomes the binding and the main
				// menu does not react. scanning is cleared in finally so a failed assertion cannot
				// leave capture on; afterwards Space opens weapon choice.
				cInput.ChangeKey("Shoot");
				host.Run("joystick Pad", "press Space");
				Assert.True(On("MainMenuPanel"));
				Assert.Contains("cInput: Shoot = Space", host.Log);
			} finally {
				cInput.scanning = false;
			}
			host.Run("press Space");
			Assert.True(On("ChooseWeaponPanel"));
		}
	}

	[Fact]
	public void G16_ShareRateAndBeta () {
		using (TestHost host = Menu()) {
			Click(host, "ShareApp", "RateApp", "OpenBeta");
			Assert.Contains("Android: new android.content.Intent()", host.Log);
			Assert.Contains("details?id=com.example.battle360vr)", host.Log);
			Assert.Contains("Android: currentActivity.startActivity(", host.Log);
			Assert.Contains("Application.OpenURL market://details?id=com.example.battle360vr", host.Log);
			Assert.Contains("Application.OpenURL https://community.example/battle360vr-beta", host.Log);
		}
	}

	[Fact]
	public void G17_FlashlightDrainsByLightMultAndIsRestoredWhenDisabled () {
		using (TestHost host = new TestHost("InitScene")) {
			Light light = TestHost.Find<Light>("Player");
			float start = light.intensity;
			host.Run("wait 1");
			// The flashlight dims by about 2 per second of waiting, and disabling the component
			// sets intensity to 4.
			Assert.InRange(start - light.intensity, 1.95f, 2.05f);
			TestHost.Find<FlashLight>("Player").enabled = false;
			Assert.Equal(4f, light.intensity);
		}
	}

	[Fact]
	public void G18_AutowalkWalksPlayerForward () {
		using (TestHost host = new TestHost("InitScene")) {
			Transform player = GameObject.Find("Player").transform;
			// Autowalk moves the player about 2 units along z in one second; after deactivation a
			// further second leaves z unchanged.
			host.Run("click Player ActivateAutoWalk", "wait 1");
			float z = player.position.z;
			Assert.InRange(z, 1.9f, 2.2f);
			host.Run("click Player DeactivateAutoWalk", "wait 1");
			Assert.Equal(z, player.position.z);
		}
	}

	[Fact]
	public void InitRestoresStoredSettingsWithVrBeforeControlMode () {
		// Prefs are cleared and seeded before a keepPrefs host so the scene reads them: fire on
		// touch 1, VR 0, control 2, quality 0, vibro -1, the rest 0. VR must be applied before the
		// control mode, because mode 2 without VR gives a gamepad and no gyro. Vibro -1 reads as
		// off and is written back as 0, the only slot that changes.
		PlayerPrefs.DeleteAll();
		int[] stored = { 1, 0, 2, 0, -1, 0, 0, 0 };
		for (int i = 0; i < Keys.Length; i++) PlayerPrefs.SetInt(Keys[i], stored[i]);
		using (TestHost host = new TestHost("InitScene", keepPrefs: true)) {
			Assert.True(SettingsManager.isFireOnRTouch && SettingsManager.isGamepad && SettingsManager.isLowQuality);
			Assert.False(SettingsManager.isVRMode || SettingsManager.isGyro || SettingsManager.isVibroActive || SettingsManager.isAutoFire || SettingsManager.isDistortionCorrection || SettingsManager.isAutoDriftCorrection);
			Assert.Equal(0, QualitySettings.GetQualityLevel());
			Assert.True(Sm.VibroToggle.offObjects[0].activeSelf);
			Assert.Equal(new[] { 1, 0, 2, 0, 0, 0, 0, 0 }, Prefs());
		}
	}

	[Theory]
	[InlineData(0, true, false, false, true)]
	[InlineData(1, true, true, false, false)]
	[InlineData(2, true, false, true, true)]
	[InlineData(2, false, false, true, false)]
	public void ControlModeSetsTouchGamepadAndGyro (int mode, bool vr, bool touch, bool pad, bool gyro) {
		using (TestHost host = Menu()) {
			// Mode 0 enables only the gyro, mode 1 only the touch joystick, and mode 2 the gamepad
			// plus the gyro only when VR is on. Input objects show whenever no gamepad is used,
			// and the mode is saved.
			Click(host, vr ? "SetVRModeOn" : "SetVRModeOff", "SetControlMode " + mode);
			Assert.Equal(new[] { touch, pad, gyro }, new[] { SettingsManager.isTouchJoystick, SettingsManager.isGamepad, SettingsManager.isGyro });
			Assert.Equal(!pad, Sm.InputsActivator.onObjects[0].activeSelf);
			Assert.Equal(mode, PlayerPrefs.GetInt("CONTROL_MODE_2"));
		}
	}

	[Fact]
	public void GamepadWithVrOffTurnsCameraByKeysUntilDisabled () {
		using (TestHost host = Menu()) {
			Transform cam = GameObject.Find("Camera").transform;
			// With VR off and the gamepad enabled, D turns the camera so forward.x grows; after
			// DisableGamepad the same key leaves it unchanged.
			host.Run("click SettingsManager SetVRModeOff", "joystick Pad", "click SettingsManager EnableGamepad", "press D");
			float turned = cam.forward.x;
			Assert.True(turned > 0.01f);
			host.Run("click SettingsManager DisableGamepad", "press D");
			Assert.Equal(turned, cam.forward.x);
		}
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ShootOnMainMenuChoosesWeaponAndGamepadOnlyWithController (bool pad) {
		using (TestHost host = Menu()) {
			// Shoot on the main menu opens weapon choice with or without a pad and never shows the
			// merge-controls alert; isGamepad follows whether a pad was connected.
			host.Run(pad ? "joystick Pad" : "joystick none", "press Space");
			Assert.True(On("ChooseWeaponPanel"));
			Assert.False(On("MainMenuPanel") || On("MergeCtrlAlertPanel"));
			Assert.Equal(pad, SettingsManager.isGamepad);
		}
	}

	[Fact]
	public void ShootOnTutorialLeadsToMainMenuOnlyWithGamepad () {
		using (TestHost host = new TestHost("InitScene")) {
			// Space is ignored on the tutorial until a pad is connected and the gamepad enabled.
			host.Run("press Space");
			Assert.True(On("TutorialPanel"));
			host.Run("joystick Pad", "click SettingsManager EnableGamepad", "press Space");
			Assert.True(On("MainMenuPanel"));
		}
	}

	[Fact]
	public void LowQualitySetsLevelCamerasAndHighQualityObjectsOnNextRound () {
		using (TestHost host = Menu()) {
			Camera cam = TestHost.Find<Camera>("Camera");
			// Low quality applies level 0 and vertex-lit rendering at once, but the high-quality
			// trees stay until the next round starts; high quality restores level 1 and the
			// player-settings path.
			Click(host, "SetLowQuality");
			Assert.Equal(0, QualitySettings.GetQualityLevel());
			Assert.Equal(RenderingPath.VertexLit, cam.renderingPath);
			Assert.True(SettingsManager.isLowQuality && On("LowQualityOn") && On("HighQualityTrees"));
			Assert.Equal(0, PlayerPrefs.GetInt("QUALIT_MODE_3"));
			Round(host);
			Assert.False(On("HighQualityTrees") || TestHost.Find<MeshRenderer>("HighQualityMesh").enabled);
			Click(host, "SetHighQuality");
			Assert.Equal(1, QualitySettings.GetQualityLevel());
			Assert.Equal(RenderingPath.UsePlayerSettings, cam.renderingPath);
		}
	}

	[Fact]
	public void UnknownQualityLevelIsOnlyLoggedToggledAndSaved () {
		using (TestHost host = Menu()) {
			Camera cam = TestHost.Find<Camera>("Camera");
			// An unknown level 7 is logged and saved as 7, while the low-quality state from the
			// first click stays applied.
			Click(host, "SetLowQuality", "SetQualityMode 7");
			Assert.Contains("SetQualityMode 7", host.Log);
			Assert.True(SettingsManager.isLowQuality && On("LowQualityOn"));
			Assert.Equal(0, QualitySettings.GetQualityLevel());
			Assert.Equal(RenderingPath.VertexLit, cam.renderingPath);
			Assert.Equal(7, PlayerPrefs.GetInt("QUALIT_MODE_3"));
		}
	}

	[Fact]
	public void GameResumeFollowsFlagsAndActsOnlyInStage () {
		using (TestHost host = Menu()) {
			// On the menu, resume returns to the main menu; after game over it returns to the
			// game-over panel. After the reward confirm, in the interstitial scene, resume must
			// not bring the GUI back.
			host.Run("click SettingsManager OnLeaderboard", "resume");
			Assert.True(On("MainMenuPanel"));
			Assert.False(On("LeaderboardPanel"));
			Round(host);
			host.Run("click Ship ApplyDamage 100", "click SettingsManager OnLeaderboard", "resume");
			Assert.True(On("GameOverPanel"));
			host.Run("click SettingsManager OnRewardVideoConfirm", "resume");
			Assert.Equal("InterstitialScene", Application.loadedLevelName);
			Assert.False(Sm.GuiHolder.activeSelf);
		}
	}

	[Theory]
	[InlineData("OnLeaderboard", "OnLeaderboardReject")]
	[InlineData("OnAchievements", "OnAchievementsReject")]
	[InlineData("OnNoAds", "OnNoAdsReject")]
	[InlineData("OnNoAds", "OnRewardVideoReject")]
	[InlineData("OnLeaderboard", "OnBackToMain")]
	public void RejectReturnsToGameOverAfterRoundElseMainMenu (string open, string reject) {
		using (TestHost host = Menu()) {
			// Rejecting a dialog goes back to where it was opened: the main menu before any round,
			// and the game-over panel once a round has ended.
			Click(host, open, reject);
			Assert.True(On("MainMenuPanel"));
			Round(host);
			host.Run("click Ship ApplyDamage 100");
			Click(host, open, reject);
			Assert.True(On("GameOverPanel"));
			Assert.False(On("MainMenuPanel"));
		}
	}

	[Fact]
	public void StoredBestAboveSessionIsKeptAndLowerScoreDoesNotOverwrite () {
		// Best is read before prefs are cleared; it is static, so DeleteAll does not reset it. The
		// stored best is set 1000 above it, so the round shows the stored value, a 250 kill does
		// not replace it, and death brings no record, no interstitial, 250 in SCORE_AT_POS0 and
		// the stored best as the posted score.
		int stored = Best + 1000;
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("THE_BEST_SCORE", stored);
		using (TestHost host = Menu(keepPrefs: true)) {
			Round(host);
			Assert.Equal(stored.ToString(), Label("BestScore"));
			host.Run("click Enemy(Clone)0 ApplyDamage 100");
			Assert.Equal(stored.ToString(), Label("BestScore"));
			host.Run("click Ship ApplyDamage 100");
			Assert.Equal(new[] { "250", stored.ToString() }, new[] { Sm.ScoreLabel.text, Sm.RecordLabel.text });
			Assert.False(Sm.NewRecordLabel.activeSelf);
			Assert.Equal(stored, PlayerPrefs.GetInt("THE_BEST_SCORE"));
			Assert.Equal(250, PlayerPrefs.GetInt("SCORE_AT_POS0"));
			Assert.Equal(stored, Posted);
			Assert.DoesNotContain(Ad, host.Log);
		}
	}

	[Fact]
	public void OwnedNoAdsPackStopsInterstitialAndAddsHealthEachRound () {
		// Owning no_ads_3 stops interstitials and gives each round 150 health, so 150 damage is
		// needed to end it. The item is taken back in finally so other tests see no owned pack.
		StoreInventory.GiveItem("no_ads_3", 1);
		try {
			using (TestHost host = Menu()) {
				Assert.True(StoreManager.NoAdsBought);
				Click(host, "SetVRModeOff");
				Round(host);
				Assert.Equal("150", Label("Health"));
				host.Run("click Ship ApplyDamage 150");
				Assert.True(On("GameOverPanel"));
				Assert.DoesNotContain(Ad, host.Log);
				Click(host, "OnGameStart");
				Assert.Equal("150", Label("Health"));
			}
		} finally {
			StoreInventory.GiveItem("no_ads_3", -1);
		}
	}

	[Fact]
	public void RewardVideoQueuesOneExtraHealthForTheNextRoundOnly () {
		using (TestHost host = Menu()) {
			// Two reward clicks still add only 50 to the next round, and the round after that
			// returns to 100.
			Click(host, "OnRewardVideo", "OnRewardVideo");
			Assert.True(On("ChooseWeaponPanel"));
			Click(host, "OnGameStart");
			Assert.Equal("150", Label("Health"));
			host.Run("click Ship ApplyDamage 150");
			Click(host, "OnGameStart");
			Assert.Equal("100", Label("Health"));
		}
	}

	[Fact]
	public void RewardAfterGameOverIsGrantedWhenTheRestartedRoundStarts () {
		using (TestHost host = Menu()) {
			// A reward earned after game over survives the interstitial round trip and is granted
			// when the restarted round begins, with no exception logged.
			Round(host);
			host.Run("click Ship ApplyDamage 100");
			Click(host, "OnRewardVideoConfirm");
			host.Run("gaze Button360 trigger", "wait 4.2");
			Click(host, "OnGameRestart");
			Assert.DoesNotContain("Exception", host.Log);
			Assert.Equal("stage1", Application.loadedLevelName);
			Assert.Equal("150", Label("Health"));
		}
	}

	[Fact]
	public void ObjectCacheReusesInactiveCopiesAndGrowsWithoutLimit () {
		using (new TestHost("HomeScene3D")) {
			// With two copies and no limit, the cache hands out inactive copies and reuses one
			// once it is deactivated; when both are active it creates a third, inactive copy named
			// Shot(Clone)2.
			ObjectCache cache = new ObjectCache(Prefab(), 2);
			cache.Initialize();
			GameObject a = cache.GetNextObjectInCache();
			a.SetActive(true);
			cache.GetNextObjectInCache().SetActive(true);
			a.SetActive(false);
			Assert.Same(a, cache.GetNextObjectInCache());
			a.SetActive(true);
			GameObject grown = cache.GetNextObjectInCache();
			Assert.Equal("Shot(Clone)2", grown.name);
			Assert.False(grown.activeSelf);
		}
	}

	[Fact]
	public void ObjectCacheWithLimitReusesABusyCopy () {
		using (new TestHost("HomeScene3D")) {
			// With limit set and both copies active, the next request reuses a busy copy (here b)
			// and deactivates it. Destroy is deferred, so a frame is stepped; after that a request
			// still yields an existing, inactive object.
			ObjectCache cache = new ObjectCache(Prefab(), 2) { limit = true };
			cache.Initialize();
			GameObject a = cache.GetNextObjectInCache(), b;
			a.SetActive(true);
			(b = cache.GetNextObjectInCache()).SetActive(true);
			GameObject reused = cache.GetNextObjectInCache();
			Assert.Same(b, reused);
			Assert.False(reused.activeSelf);
			b.SetActive(true);
			Object.Destroy(a);
			EngineHost.Frame();
			GameObject fresh = cache.GetNextObjectInCache();
			Assert.True(fresh != null && !fresh.activeSelf);
		}
	}

	[Fact]
	public void ObjectCacheDropsDestroyedCopies () {
		using (TestHost host = new TestHost("HomeScene3D")) {
			// After a handed-out copy is destroyed and a frame passes, the cache drops it and logs
			// the removal; b was never activated, so it is the copy returned next.
			ObjectCache cache = new ObjectCache(Prefab(), 2);
			cache.Initialize();
			GameObject a = cache.GetNextObjectInCache(), b = cache.GetNextObjectInCache();
			Object.Destroy(a);
			EngineHost.Frame();
			Assert.Same(b, cache.GetNextObjectInCache());
			Assert.Contains("ObjectsPool: the object is deleted from the cache", host.Log);
		}
	}
}
