/*
 * Keeps the game's player settings and screen flow in one scene component that other scripts reach
 * through static properties. The first static access finds the component, runs Init once, restores
 * each saved option from PlayerPrefs through its setter, and maps keys and joystick axes for
 * cInput. Each setter writes the flag on the shared instance, refreshes the matching
 * SwitchGameObjects toggle and saves a 0/1 value or mode number back to PlayerPrefs. Screen
 * changes go through ChangeUIState, which records the static UIstate, shows one panel, hides the
 * rest and sets the time scale. Scene loads go through LoadLevel, and OnLevelWasLoaded then
 * chooses the tutorial or the main menu.
 */
using UnityEngine;
using System;
using UnityEngine.UI;



public class SettingsManager : MonoBehaviour
{
    /// <summary>
    /// Cached component found by the Instance getter. It is null until the first access and is
    /// cleared again in OnApplicationQuit.
    /// </summary>
    private static SettingsManager instance = null;
    //Game settings.
    
	private const string INIT_SCENE = "InitScene";
	/// <summary>
	/// Scene names compared against Application.loadedLevelName in OnLevelWasLoaded and GameResume,
	/// so they must match the scene names in the build exactly.
	/// </summary>
	private const string GAME_PLAY_SCENE = "stage1";
	private const string MAIN_MENU_SCENE = "HomeScene3D";

    /// <summary>
    /// Count of earned extra-HP rewards. OnRewardVideo and OnRewardVideoConfirm raise it, and
    /// ChangeUIState clears it when it enters GamePlay with a ship present.
    /// </summary>
    private int rewardHP = 0;
  

    /// <summary>
    /// Static, so the current screen state is shared by any SettingsManager and survives scene
    /// loads. Update and OnApplicationPause branch on it.
    /// </summary>
    private static UIState UIstate = UIState.Tutorial;
    
    /// <summary>
    /// Holds Screen.sleepTimeout as it was before Init switched the screen to NeverSleep.
    /// </summary>
    private int userSleepTimeOut;
    /// <summary>
    /// These option flags are the live values behind the static properties. Init overwrites all of
    /// them from PlayerPrefs or from defaults, so the initial values here only matter before Init
    /// has run.
    /// </summary>
    bool isARActive = false;
    bool isRotateActive = false;
    bool isTouchJoystickActive = false;
    bool isMouseActive = false;
   
    bool isGamepadActive = false;
    bool isMergeVrCrtlActive = false;
    bool isAutoFireActive = false;

    bool isVRActive = true;

    /// <summary>
    /// Only SetControlMode sets this flag, and isGyro reports its negation.
    /// </summary>
    bool isViewLocked = false;
    
    bool isLowQualityActive = false;
    bool vibroActive = true;
    bool distortionActive = true;
    bool autoGyroDriftActive = false;
    bool fireOnRTouch = false;
    
    /// <summary>
    /// ChangeUIState uses GuiHolder, MainMenuPanel, GameOverPanel, LeaderboardPanel,
    /// AchievementsPanel, RewardVideoPanel and NoAdsPanel without a null check, so those must be
    /// assigned in the Inspector. The other panels are tested with if and may be left empty.
    /// </summary>
    public GameObject GuiHolder;

    //UI panels
    public GameObject TutorialPanel;
    public GameObject MainMenuPanel;
    public GameObject ChooseWeaponPanel;
    public GameObject LeaderboardPanel;
    public GameObject AchievementsPanel;
    public GameObject RewardVideoPanel;
    public GameObject NoAdsPanel;
    public GameObject MergeCtrlAlertPanel;
    public GameObject InputSettingsPanel;
    /// <summary>
    /// Setters pass the new state to these toggles. InputsActivator receives true when gamepad mode
    /// is off, and QualityToggle receives true in low quality.
    /// </summary>
    public SwitchGameObjects InputsActivator;
    public SwitchGameObjects QualityToggle;
    public SwitchGameObjects VibroToggle;
    public SwitchGameObjects DistortionToggle;
    public SwitchGameObjects AutoGyroDriftToggle;

    public SwitchGameObjects ARToggle;
    public SwitchGameObjects AutofireToggle;
    public SwitchGameObjects VRToggle;
    public SwitchGameObjects FireOnRTouchToggle;
   

    
    public GameObject GameOverPanel;
    /// <summary>
    /// Only the GameOver case of ChangeUIState sets this true. The leaderboard, achievements,
    /// no-ads and reward screens leave it unchanged, so their return handlers use it to choose
    /// GameOver or MainMenu.
    /// </summary>
    bool _gameCompleted = true;
    public Text ScoreLabel;
    public Text RecordLabel;
    public GameObject NewRecordLabel;

    public GameObject GamePausePanel;
    /// <summary>
    /// True in GamePlay, GamePause and the screenshot state. GameResume uses it to choose between
    /// GamePlay and MainMenu.
    /// </summary>
    bool _gameIsActive = false;
    public GameObject GamePlayLogo;

    public GameObject GameExitPanel;

    /// <summary>
    /// Its selection index is passed to GameManager.SetWeapon when a round starts.
    /// </summary>
    public SwitchCanvasImages weaponSwitch;

    /// <summary>
    /// Update checks IsChanging on this object and ignores Shoot presses while it returns true.
    /// </summary>
    public cGUIResetInputs cInputsCtrl;

    public GazeButton gazeButton;
    

    /// <summary>
    /// Lazy lookup. On the first access with no cached component, it searches the scene with
    /// FindObjectOfType and, if a component is found, runs Init on it. The field is assigned before
    /// Init runs, so setters called from Init that read Instance get the same object back instead
    /// of starting Init again. It returns null when no SettingsManager exists, and the static flag
    /// properties treat that as false.
    /// </summary>
    private static SettingsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(SettingsManager)) as SettingsManager;
                if (instance != null)
                {
                    instance.Init();
                }
            }

            return instance;
        }
    }

    /// <summary>
    /// Reports only whether the cache is set. Unlike Instance, it never searches the scene or runs
    /// Init, so it stays false until something has read Instance.
    /// </summary>
    public static bool hasInstance
    {
        get
        {
            if (instance == null)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// True when Unity reports at least one joystick name. EnableGamepad uses it to choose between
    /// joystick mode and the merge-controller alert.
    /// </summary>
    public static bool IsControllerConnected
    {
        get
        {
            if (Input.GetJoystickNames().Length>0)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Each static flag property from here on returns false when no SettingsManager exists and
    /// otherwise returns the live flag on the instance. Reading one can trigger the first lookup
    /// and Init.
    /// </summary>
    public static bool isRotateFollow
    {
        get
        {
            if (Instance == null)
            {
                return false;
            }
            return Instance.isRotateActive;
        }
    }
    public static bool isTouchJoystick
    {
        get
        {
            if (Instance == null)
            {
                return false;
            }
            return Instance.isTouchJoystickActive;
        }
    }

    public static bool isMouse
    {
        get
        {
            if (Instance == null)
            {
                return false;
            }
            return Instance.isMouseActive;
        }
    }

    public static bool isFireOnRTouch
    {
        get
        {
            if (Instance == null)
            {
                return false;
            }
            return Instance.fireOnRTouch;
        }
    }
    
    public static bool isGamepad
    {
        get
        {
            if (Instance == null)
            {
                return false;
            }
            return Instance.isGamepadActive;
        }
    }

    public static bool isMergeVrCtrl
    {
        get
        {
            if (Instance == null)
            {
                return false;
            }
            return Instance.isMergeVrCrtlActive;
        }
    }

    public static bool isVRMode
    {
        get
        {
            if (Instance == null)
            {
                return false;
            }
            return Instance.isVRActive;
        }
    }

    public static bool isAutoFire
    {
        get
        {
            if (Instance == null)
            {
                return false;
            }
            return Instance.isAutoFireActive;
        }
    }

    /// <summary>
    /// The gyro view is on whenever the view is not locked. See SetControlMode for which control
    /// modes lock it.
    /// </summary>
    public static bool isGyro
    {
        get
        {
            if (Instance == null)
            {
                return false;
            }
            return !Instance.isViewLocked;
        }
    }

    public static bool isLowQuality
    {
        get
        {
            if (Instance == null)
            {
                return false;
            }
            return Instance.isLowQualityActive;
        }
    }

    public static bool isVibroActive
    {
        get
        {

            if (Instance == null)
            {
                return false;
            }
            return Instance.vibroActive;
        }
    }

    public static bool isDistortionCorrection
    {
        get
        {
            if (Instance == null)
            {
                return false;
            }
            return Instance.distortionActive;
        }
    }

    public static bool isAutoDriftCorrection
    {
        get
        {
            if (Instance == null)
            {
                return false;
            }
            return Instance.autoGyroDriftActive;
        }
    }

    /// <summary>
    /// Read once, in Init. When true, the component's GameObject survives scene loads, so settings
    /// and UI state persist across them.
    /// </summary>
    public bool dontDestroyOnLoad = true;

    /// <summary>
    /// Clears the cache, so hasInstance becomes false and any later Instance access searches the
    /// scene again.
    /// </summary>
    void OnApplicationQuit()
    {
        instance = null;
    }

    /// <summary>
    /// On pause, only the GamePlay state reacts, through GamePause, which shows either the pause
    /// screen or GameOver. Every resume calls GameResume, which only acts inside the gameplay
    /// scene.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            switch (UIstate)
            {
                case UIState.GamePlay:
                    GamePause();
                    break;
            }
        }
        else
        {
            GameResume();
        }
    }

    /// <summary>
    /// Reading Instance here makes sure Init has run on the found component before this component
    /// caches the current scene's GameManager.
    /// </summary>
    void Start()
    {
        if (Instance != null)
        {
            gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
            
        }
        
    }

    /// <summary>
    /// Runs once, from the Instance getter. Each option is read from PlayerPrefs and passed to its
    /// setter, where a stored int above 0 means on. A missing key falls back to a default setter
    /// call, and since the setters also save, every key is set after this runs. The defaults are
    /// right-touch fire off, VR on, MERGE_VR controls, high quality, vibration on, autofire on,
    /// distortion correction on and gyro drift correction on.
    /// </summary>
    void Init()
    {

        if (dontDestroyOnLoad) DontDestroyOnLoad(base.gameObject);

        // The previous timeout is kept here before the screen is held awake for the whole session.
        userSleepTimeOut = Screen.sleepTimeout;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        InitCInput();

        if (PlayerPrefs.HasKey(FIRE_ON_RIGHT_TOUCH))
        {
            int fireOnRTouchVal = PlayerPrefs.GetInt(FIRE_ON_RIGHT_TOUCH);
            bool fireOnRTouchState = false;
            if (fireOnRTouchVal > 0)
            {
                fireOnRTouchState = true;
            }

            SetFireOnRTouch(fireOnRTouchState);
        }
        else
        {
            SetFireOnRTouchOff();
        }
        
       
        //vr mode
        if (PlayerPrefs.HasKey(VR_MODE))
        {
            int vrModeVal = PlayerPrefs.GetInt(VR_MODE);
            bool vrState = false;
            if (vrModeVal > 0)
            {
                vrState = true;
            }

            SetVRMode(vrState);
        }
        else
        {
            SetVRModeOn();
        }

        //control mode
        if (PlayerPrefs.HasKey(CONTROL_MODE))
        {
            // VR mode must be restored before this point, because SetControlMode reads isVRActive
            // to decide whether joystick mode locks the view. For example, a stored 2 (JOYSTICK)
            // with VR off gives isViewLocked true, and with VR on gives false.
            int controlStateInt = PlayerPrefs.GetInt(CONTROL_MODE);

            SetControlMode(controlStateInt);
        }
        else
        {
            // With no saved mode, DisableGamepad selects MERGE_VR and saves it.
            DisableGamepad();
        }

        //quality mode
        if (PlayerPrefs.HasKey(QUALITY_MODE))
        {
            int qualityStateInt = PlayerPrefs.GetInt(QUALITY_MODE);
            // A stored 0 selects the low profile and a stored 1 the high one (see SetQualityMode).
            SetQualityMode(qualityStateInt);
        }
        else
        {
            SetHighQuality();
        }

        //vibro mode
        if (PlayerPrefs.HasKey(VIBRO_MODE))
        {
            int vibroStateInt = PlayerPrefs.GetInt(VIBRO_MODE);
            bool vibroState = false;
            if (vibroStateInt > 0)
            {
                vibroState = true;
            }
            SetVibroMode(vibroState);
        }
        else
        {
            SetVibroOn();
        }

        //Autofire mode
        if (PlayerPrefs.HasKey(AUTOFIRE_MODE))
        {
            int autoFireModeInt = PlayerPrefs.GetInt(AUTOFIRE_MODE);
            bool autofireModeState = false;
            if (autoFireModeInt > 0)
            {
                autofireModeState = true;
            }

            SetAutofireMode(autofireModeState);
        }
        else
        {
            EnableAutofire();
        }

        //distortion mode
        if (PlayerPrefs.HasKey(DISTORTION_MODE))
        {
            int distortionStateInt = PlayerPrefs.GetInt(DISTORTION_MODE);
            bool distortionState = false;
            if (distortionStateInt > 0)
            {
                distortionState = true;
            }
            SetDistortionMode(distortionState);
        }
        else
        {
            SetDistortionOn();
        }

        //gyro corection mode
        if (PlayerPrefs.HasKey(GYRO_MODE))
        {
            int gyroStateInt = PlayerPrefs.GetInt(GYRO_MODE);
            bool gyroState = false;
            if (gyroStateInt > 0)
            {
                gyroState = true;
            }

            SetAutoGyroDriftMode(gyroState);
        }
        else
        {
            SetAutoGyroDriftOn();
        }
        
    }

    /// <summary>
    /// Sets up cInput. It registers shift, alt and control on both sides as modifiers and binds
    /// Left/Right/Up/Down to A/D/W/S, with joystick 1 axes as the second input. Shoot is bound to
    /// Space or joystick button 0 and Jump to C or button 1. Horizontal and Vertical axes are then
    /// built from those key names.
    /// </summary>
    void InitCInput()
    {
        cInput.Init();

        // Caps the size of the cGUI window used for the input screens.
        cGUI.windowMaxSize = new Vector2(2048, 1200);

        cInput.AddModifier(KeyCode.LeftShift);
        cInput.AddModifier(KeyCode.RightShift);
        cInput.AddModifier(KeyCode.LeftAlt);

        cInput.AddModifier(KeyCode.RightAlt);
        cInput.AddModifier(KeyCode.LeftControl);
        cInput.AddModifier(KeyCode.RightControl);

        cInput.SetKey("Left", "A", "Joy1 Axis 1-");
        cInput.SetKey("Right", "D", "Joy1 Axis 1+");
        cInput.SetKey("Up", "W", "Joy1 Axis 2+");
        cInput.SetKey("Down", "S", "Joy1 Axis 2-");

        cInput.SetKey("Shoot", "Space", "Joystick1Button0");
        cInput.SetKey("Jump", "C", "Joystick1Button1");

        cInput.SetAxis("Horizontal", "Left", "Right");
        cInput.SetAxis("Vertical", "Up", "Down");
    }

    // Update is called once per frame
    void Update()
    {
        // Escape, which is also the Android back key in Unity, quits from the main menu. From any
        // other state it goes through OnLoadMainMenu, which reloads the gameplay scene.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            switch (UIstate)
            {   
                case UIState.MainMenu:
                    Application.Quit();
                    break;
                default:
                    OnLoadMainMenu();
                    break;
            }
        }

        // Per-state polling. In the tutorial, a Shoot press leaves only when gamepad mode is
        // already on. In the main menu, a Shoot press switches to gamepad mode and opens weapon
        // choice.
        switch (UIstate)
        {
            case UIState.Tutorial:
                if (Instance.isGamepadActive)
                {
                    if (!cInputsCtrl.IsChanging() && cInput.GetButtonDown("Shoot"))
                    {
                        OnLoadMainMenu();
                    }
                }
                break;
            case UIState.MainMenu: 
                if (!cInputsCtrl.IsChanging()&&cInput.GetButtonDown("Shoot"))
                { 
                    EnableGamepad();
                    ChangeUIState(UIState.ChooseWeapon);
                }
                break;
        }

    }
    #region game flow

    /// <summary>
    /// Called when a round ends; it shows the score screen and then records play-style
    /// achievements. A non-VR round (a GvrViewer exists with VR off) also shows an interstitial,
    /// and every other case, including no GvrViewer at all, counts as a VR round. Gamepad mode
    /// counts the joystick achievement and any other mode counts the autofire one, whatever the
    /// autofire setting. AR on adds the AR achievement.
    /// </summary>
    public static void GameCompleted(int score,int record, bool isRecord)
    {
        if (Instance == null)
        {
            return;
        }
        Instance.GameOver(score, record, isRecord);

        

        if (GvrViewer.Instance && !GvrViewer.Instance.VRModeEnabled)
        {
            AppodealAdsController.ShowIterstitial(false,false,false);
			
            PlayServicesManager.AchNonVRPlayerInc();
        }
        else
        {
            PlayServicesManager.AchVRPlayerInc();
        }

        // This reads isGamepadActive, not isAutoFireActive, so a player with autofire off but no
        // gamepad still counts toward the autofire achievement.
        if (Instance.isGamepadActive)
        {
            PlayServicesManager.AchJoystickInc();
        }
        else
        {
            PlayServicesManager.AchAutofireInc();
        }

        if (Instance.isARActive)
        {
            PlayServicesManager.AchARPlayer();
        }

    }

    /// <summary>
    /// True only after the GameOver state has set it. It is false when no instance exists.
    /// </summary>
    public static bool IsGameCompleted
    {
        get
        {
                if (Instance == null)
                {
                    return false;
                }
                return Instance._gameCompleted;
        }
    }

    /// <summary>
    /// Starts a round only if OnGameRestart queued one. The flag is cleared before the start, so
    /// repeated calls after one load start the round once.
    /// </summary>
    public static void ReadyToStartGamePlay()
    {
        if (Instance == null)
        {
            return;
        }
        Instance.readyToStartGamePlay();

    }

    void readyToStartGamePlay()
    {
        if (startGameOnLoad)
        {
            startGameOnLoad = false;
            OnGameStart();
        }

    }
    

    public void OnChooseWeapon()
    {
        ChangeUIState(UIState.ChooseWeapon);
    }

    /// <summary>
    /// Static entry point that forwards to OnGameStart on the shared instance.
    /// </summary>
    public static void GameStart()
    {
        if (Instance == null)
        {
            return;
        }
        Instance.OnGameStart();
    }

    /// <summary>
    /// Finds the GameManager if none is cached, passes it the weapon index from weaponSwitch,
    /// counts one achievement for index 0 and the other for any other index, and restarts the
    /// level. The state still changes to GamePlay when no GameManager is found, with only a warning
    /// logged.
    /// </summary>
    public void OnGameStart()
    {
        if (!gameManager)
        {
            gameManager = (GameManager)FindObjectOfType(typeof(GameManager));            
        }

        if (gameManager)
        {
            int selectWpn = weaponSwitch.GetSellection();
            gameManager.SetWeapon(selectWpn);
            
            //record weapon stats
            if (selectWpn == 0)
            {
                PlayServicesManager.AchFlakInc();
            }
            else
            {
                PlayServicesManager.AchM45Inc();
            }
            gameManager.RestartLevel();
        }
        else
        {
            Debug.LogWarning("GameSettings:OnGameStart - missing GameManger");
        }  
        ChangeUIState(UIState.GamePlay);




    }

    public void OnMainMenuBtn()
    {
        OnLoadMainMenu();
    }

    /// <summary>
    /// Turns AR off, sets GamePlay and reloads the gameplay scene. After the load, OnLevelWasLoaded
    /// replaces GamePlay with MainMenu, or with Tutorial on the first load.
    /// </summary>
    public void OnLoadMainMenu()
    {

        //disable AR when leaving game
        OnARDisable();

        ChangeUIState(UIState.GamePlay);
        LoadGamePlay();
    }

    /// <summary>
    /// The same reload as OnLoadMainMenu, but it also sets startGameOnLoad, so the next
    /// ReadyToStartGamePlay call after the load starts a round directly.
    /// </summary>
    public void OnGameRestart()
    {
        //disable AR when leaving game
        OnARDisable();

        startGameOnLoad = true;
        
        ChangeUIState(UIState.GamePlay);
        LoadGamePlay();
    }

    public void OnLeaderboard()
    {
        ChangeUIState(UIState.Leaderboard);
    }

    /// <summary>
    /// The three booleans passed to ShowIterstitial differ by caller: GameCompleted passes all
    /// false, the leaderboard sets the second and achievements set the third.
    /// </summary>
    public void OnLeaderboardConfirm()
    {
        AppodealAdsController.ShowIterstitial(false, true, false);      
    }

    /// <summary>
    /// The leaderboard, achievements, no-ads and reward screens do not touch _gameCompleted. This
    /// handler and the matching ones below therefore return to GameOver when the screen was opened
    /// from the score screen, and to MainMenu otherwise.
    /// </summary>
    public void OnLeaderboardReject()
    {
        if (_gameCompleted)
        {
            ChangeUIState(UIState.GameOver);
        }
        else
        {
            ChangeUIState(UIState.MainMenu);
        }
    }

    public void OnAchievements()
    {
        ChangeUIState(UIState.Achievements);
    }

    public void OnAchievementsConfirm()
    {
        AppodealAdsController.ShowIterstitial(false, false, true);
    }

    public void OnAchievementsReject()
    {
        if (_gameCompleted)
        {
            ChangeUIState(UIState.GameOver);
        }
        else
        {
            ChangeUIState(UIState.MainMenu);
        }
    }

    public void OnInputSettings()
    {
        ChangeUIState(UIState.InputSettings);
    }

    public void OnNoAds()
    {
        ChangeUIState(UIState.NoAds);
    }

    /// <summary>
    /// Buys no-ads pack 1, and the next three methods pass 2, 3 and 4. Once NoAdsBought is true,
    /// each entry into GamePlay with a ship present grants extra HP.
    /// </summary>
    public void OnNoAdsConfirm()
    {
		Soomla.Store.Battle360VR.StoreManager.BuyNoAds (1);
    }

    public void OnNoAds2Confirm()
    {
        Soomla.Store.Battle360VR.StoreManager.BuyNoAds(2);
    }
    public void OnNoAds3Confirm()
    {
        Soomla.Store.Battle360VR.StoreManager.BuyNoAds(3);
    }
    public void OnNoAds4Confirm()
    {
        Soomla.Store.Battle360VR.StoreManager.BuyNoAds(4);
    }

    public void OnNoAdsReject()
    {
        if (_gameCompleted)
        {
            ChangeUIState(UIState.GameOver);
        }

        else
        {
            ChangeUIState(UIState.MainMenu);
        }
    }

    public void On360Video()
    {
        
    }

    /// <summary>
    /// Queues one extra-HP reward, triggers the gaze button and moves to weapon choice.
    /// </summary>
    public void OnRewardVideo()
    {   
        rewardHP++;

        gazeButton.OnGazeTrigger();


        OnChooseWeapon();
    }



    /// <summary>
    /// Queues one reward and sets the return state from _gameCompleted, then moves straight on to
    /// VR_ADS. VR_ADS starts the VR ad and clears _gameCompleted.
    /// </summary>
    public void OnRewardVideoConfirm()
    {
        rewardHP++;

        OnRewardVideoReject();

        ChangeUIState(UIState.VR_ADS);

    }

    public void OnRewardVideoReject()
    {
        if (_gameCompleted)
        {
            ChangeUIState(UIState.GameOver);
        }

        else
        {
            ChangeUIState(UIState.MainMenu);
        }
        
    }

    /// <summary>
    /// Uses the same return rule as the reject handlers: GameOver after a finished round, MainMenu
    /// otherwise.
    /// </summary>
    public void OnBackToMain()
    {
        if (_gameCompleted)
        {
            ChangeUIState(UIState.GameOver);
        }

        else
        {
            ChangeUIState(UIState.MainMenu);
        }
        
    }

    /// <summary>
    /// After a finished round this shows the score screen instead of pausing. Otherwise it stops
    /// time under the pause panel.
    /// </summary>
    public void GamePause()
    {
        if (_gameCompleted)
        {
            ChangeUIState(UIState.GameOver);
        }
        else
        {
            ChangeUIState(UIState.GamePause);
        }
    }

    /// <summary>
    /// Only acts while the gameplay scene is loaded. A finished round shows GameOver, and an active
    /// round (playing, paused or screenshot) goes back to GamePlay with time running. Anything else
    /// returns to MainMenu.
    /// </summary>
    public void GameResume()
    {
        if (Application.loadedLevelName == GAME_PLAY_SCENE)
        {
            if (_gameCompleted)
            {
                ChangeUIState(UIState.GameOver);
            }
            else
		    {
                if (_gameIsActive)
                {
                    ChangeUIState(UIState.GamePlay);
                }
                else
                {
                    
                    ChangeUIState(UIState.MainMenu);
                }
            }
        }
    }

    public void GameExit()
    {
        ChangeUIState(UIState.GameExit);
    }

    /// <summary>
    /// Stops time and shows only the logo, leaving _gameCompleted as it was.
    /// </summary>
    public void GameScreenShot()
    {
        ChangeUIState(UIState.GamePlayScreenShot);
    }

    /// <summary>
    /// Fills the score labels before switching to GameOver, so the panel shows the new numbers as
    /// soon as it appears.
    /// </summary>
    public void GameOver(int score,int record,bool isRecord)
    {
        ScoreLabel.text = score.ToString();
        RecordLabel.text = record.ToString();
        NewRecordLabel.SetActive(isRecord);

        ChangeUIState(UIState.GameOver);
    }
    
    /// <summary>
    /// Leaves the exit prompt for the main menu without quitting.
    /// </summary>
    public void GameResumeExit()
    {
        ChangeUIState(UIState.MainMenu);
    }

    public void GameConfirmExit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Opens the app's store page through Application.OpenURL.
    /// </summary>
    public void RateApp()
    {
        Application.OpenURL("market://details?id=com.example.battle360vr");
    }

    public void OpenBeta()
    {
        Application.OpenURL("https://community.example/battle360vr-beta");
    }

    /// <summary>
    /// Loads the gameplay scene. Callers set the UI state before calling this.
    /// </summary>
    public void LoadGamePlay()
	{
        LoadLevel(GAME_PLAY_SCENE);
	}
	
	public void LoadMainMenu()
	{
        LoadLevel(MAIN_MENU_SCENE);
	}
	
	/// <summary>
	/// Build-index neighbours: this method goes one index up from the current scene and
	/// LoadPrevLevel one index down, so from index 2 they load 3 or 1. ReloadLevel loads the same
	/// index again.
	/// </summary>
	void LoadNextLevel()
	{
		LoadLevel(Application.loadedLevel+1);
	}
	
	
	void LoadPrevLevel()
	{
        LoadLevel(Application.loadedLevel - 1);
    }

    void ReloadLevel()
    {
        LoadLevel(Application.loadedLevel);
    }
	
	/// <summary>
	/// Both overloads log, return early when no SettingsManager exists, set loading and then start
	/// the load. OnLevelWasLoaded clears loading again.
	/// </summary>
	void LoadLevel(int levelNr)
	{
        Debug.Log("Game settings LoadLevel " + levelNr);
        if (Instance == null)
        {
            Debug.Log("Game settings not loaded");
            return;
        }

        loading = true;


        Application.LoadLevel(levelNr);
    }

    void LoadLevel(String levelName)
    {
        Debug.Log("Game settings LoadLevel " + levelName);
        if (Instance == null)
        {
            Debug.Log("Game settings not loaded");
            return;
        }

        loading = true;


        Application.LoadLevel(levelName);
    }

	/// <summary>
	/// Runs after each scene load on this component. The init scene changes nothing. The gameplay
	/// and main-menu scenes show the tutorial on the first load this component handles and the main
	/// menu after that. Any other scene leaves the UI state unchanged.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{

        Debug.Log("Game settings OnLevelWasLoaded " + level + " Application.loadedLevelName=" + Application.loadedLevelName);
        loading = false;

        switch (Application.loadedLevelName)
		{
            case INIT_SCENE:
                break;
                
            case GAME_PLAY_SCENE:
            case MAIN_MENU_SCENE:
                if (isTutorialShown)
                {
                    ChangeUIState(UIState.MainMenu);
                }
                else
                {
                    ChangeUIState(UIState.Tutorial);
                    isTutorialShown = true;
                }    
                break;
		}
	}

    /// <summary>
    /// Central state switch. It stores newState in UIstate first, then sets the two round flags,
    /// the time scale and which panels show. Cases differ in what they leave alone: Leaderboard,
    /// Achievements, RewardVideo and NoAds keep the round flags, time scale and GuiHolder as they
    /// were, while GameOver and GameExit keep the time scale.
    /// </summary>
    private void ChangeUIState(UIState newState)
    {
        UIstate = newState;

        switch (newState)
        {
            case UIState.Tutorial:
                _gameCompleted = false;
                _gameIsActive = false;

                Time.timeScale = 1.0f;

                MainMenuPanel.SetActive(false);
                GameOverPanel.SetActive(false);
                LeaderboardPanel.SetActive(false);
                AchievementsPanel.SetActive(false);
                RewardVideoPanel.SetActive(false);
                NoAdsPanel.SetActive(false);


                if (GamePausePanel) GamePausePanel.SetActive(false);
                if (GamePlayLogo) GamePlayLogo.SetActive(false);
                if (GameExitPanel) GameExitPanel.SetActive(false);
                if (TutorialPanel) TutorialPanel.SetActive(true);
                if (ChooseWeaponPanel) ChooseWeaponPanel.SetActive(false);
                if (MergeCtrlAlertPanel) MergeCtrlAlertPanel.SetActive(false);
                if (InputSettingsPanel) InputSettingsPanel.SetActive(false);
                
                GuiHolder.SetActive(true);
                break;

            case UIState.MainMenu:
                _gameCompleted = false;
                _gameIsActive = false;

                Time.timeScale = 1.0f;

                MainMenuPanel.SetActive(true);
                GameOverPanel.SetActive(false);
                LeaderboardPanel.SetActive(false);
                AchievementsPanel.SetActive(false);
                RewardVideoPanel.SetActive(false);
                NoAdsPanel.SetActive(false);

                if (GamePausePanel) GamePausePanel.SetActive(false);
                if (GamePlayLogo) GamePlayLogo.SetActive(false);
                if (GameExitPanel) GameExitPanel.SetActive(false);
                if (TutorialPanel) TutorialPanel.SetActive(false);
                if (ChooseWeaponPanel) ChooseWeaponPanel.SetActive(false);
                if (MergeCtrlAlertPanel) MergeCtrlAlertPanel.SetActive(false);
                if (InputSettingsPanel) InputSettingsPanel.SetActive(false);
                GuiHolder.SetActive(true);
                break;
            
            case UIState.ChooseWeapon:
                _gameCompleted = false;
                _gameIsActive = false;

                Time.timeScale = 1.0f;

                MainMenuPanel.SetActive(false);
                GameOverPanel.SetActive(false);
                LeaderboardPanel.SetActive(false);
                AchievementsPanel.SetActive(false);
                RewardVideoPanel.SetActive(false);
                NoAdsPanel.SetActive(false);

                if (GamePausePanel) GamePausePanel.SetActive(false);
                if (GamePlayLogo) GamePlayLogo.SetActive(false);
                if (GameExitPanel) GameExitPanel.SetActive(false);
                if (TutorialPanel) TutorialPanel.SetActive(false);
                if (ChooseWeaponPanel) ChooseWeaponPanel.SetActive(true);
                if (MergeCtrlAlertPanel) MergeCtrlAlertPanel.SetActive(false);
                if (InputSettingsPanel) InputSettingsPanel.SetActive(false);
                GuiHolder.SetActive(true);
                break;

            case UIState.GameOver:
                _gameCompleted = true;
                _gameIsActive = false;

                MainMenuPanel.SetActive(false);
                GameOverPanel.SetActive(true);
                LeaderboardPanel.SetActive(false);
                AchievementsPanel.SetActive(false);
                RewardVideoPanel.SetActive(false);
                NoAdsPanel.SetActive(false);

                if (GamePausePanel) GamePausePanel.SetActive(false);
                if (GamePlayLogo) GamePlayLogo.SetActive(false);
                if (GameExitPanel) GameExitPanel.SetActive(false);
                if (TutorialPanel) TutorialPanel.SetActive(false);
                if (ChooseWeaponPanel) ChooseWeaponPanel.SetActive(false);
                if (MergeCtrlAlertPanel) MergeCtrlAlertPanel.SetActive(false);
                if (InputSettingsPanel) InputSettingsPanel.SetActive(false);
                GuiHolder.SetActive(true);
                break;

            case UIState.GamePlay:
                // Any queued reward or a bought no-ads pack grants extra HP once on entering
                // GamePlay. The count is not the amount: rewardHP 2 still gives a single
                // addExtraHP call, and then it is reset to 0. While no active "Ship" is found
                // (GamePlay set before a scene load), the reward stays queued for the round.
                GameObject ship = GameObject.FindGameObjectWithTag("Ship");
                if (ship && (Soomla.Store.Battle360VR.StoreManager.NoAdsBought || rewardHP > 0))
                {
                    rewardHP = 0;

                    // Assumes the object tagged Ship carries a DamageManager.
                    DamageManager shipDmg = ship.GetComponent<DamageManager>();
                    shipDmg.addExtraHP();
                }
                _gameCompleted = false;
                _gameIsActive = true;

                Time.timeScale = 1.0f;
                // GuiHolder is hidden during play, so no menu canvas covers the game view.
                GuiHolder.SetActive(false);
                MainMenuPanel.SetActive(false);
                GameOverPanel.SetActive(false);
                LeaderboardPanel.SetActive(false);
                AchievementsPanel.SetActive(false);
                RewardVideoPanel.SetActive(false);
                NoAdsPanel.SetActive(false);

                if (GamePausePanel) GamePausePanel.SetActive(false);
                if (GamePlayLogo) GamePlayLogo.SetActive(false);
                if (GameExitPanel) GameExitPanel.SetActive(false);
                if (TutorialPanel) TutorialPanel.SetActive(false);
                if (ChooseWeaponPanel) ChooseWeaponPanel.SetActive(false);
                if (MergeCtrlAlertPanel) MergeCtrlAlertPanel.SetActive(false);
                if (InputSettingsPanel) InputSettingsPanel.SetActive(false);
                break;

            // Time stays stopped until a later state sets it to 1. _gameIsActive stays true so
            // that GameResume can bring the round back.
            case UIState.GamePause:
                _gameCompleted = false;
                _gameIsActive = true;

                Time.timeScale = 0.0f;

                MainMenuPanel.SetActive(false);
                GameOverPanel.SetActive(false);
                LeaderboardPanel.SetActive(false);
                AchievementsPanel.SetActive(false);
                RewardVideoPanel.SetActive(false);
                NoAdsPanel.SetActive(false);

                if (GamePausePanel) GamePausePanel.SetActive(true);
                if (GamePlayLogo) GamePlayLogo.SetActive(false);
                if (TutorialPanel) TutorialPanel.SetActive(false);
                if (ChooseWeaponPanel) ChooseWeaponPanel.SetActive(false);
                if (MergeCtrlAlertPanel) MergeCtrlAlertPanel.SetActive(false);
                if (InputSettingsPanel) InputSettingsPanel.SetActive(false);
                GuiHolder.SetActive(true);
                break;

            // Stops the round with all UI hidden except GamePlayLogo.
            case UIState.GamePlayScreenShot:
                _gameIsActive = true;

                Time.timeScale = 0.0f;

                GuiHolder.SetActive(false);
                MainMenuPanel.SetActive(false);
                GameOverPanel.SetActive(false);
                LeaderboardPanel.SetActive(false);
                AchievementsPanel.SetActive(false);
                RewardVideoPanel.SetActive(false);
                NoAdsPanel.SetActive(false);

                if (GamePausePanel) GamePausePanel.SetActive(false);
                if (GamePlayLogo) GamePlayLogo.SetActive(true);
                if (GameExitPanel) GameExitPanel.SetActive(false);
                if (TutorialPanel) TutorialPanel.SetActive(false);
                if (ChooseWeaponPanel) ChooseWeaponPanel.SetActive(false);
                if (MergeCtrlAlertPanel) MergeCtrlAlertPanel.SetActive(false);
                if (InputSettingsPanel) InputSettingsPanel.SetActive(false);
                break;

            case UIState.GameExit:
                _gameIsActive = false;

                MainMenuPanel.SetActive(false);
                GameOverPanel.SetActive(false);
                LeaderboardPanel.SetActive(false);
                AchievementsPanel.SetActive(false);
                RewardVideoPanel.SetActive(false);
                NoAdsPanel.SetActive(false);

                if (GamePausePanel) GamePausePanel.SetActive(false);
                if (GamePlayLogo) GamePlayLogo.SetActive(false);
                if (GameExitPanel) GameExitPanel.SetActive(true);
                if (TutorialPanel) TutorialPanel.SetActive(false);
                if (ChooseWeaponPanel) ChooseWeaponPanel.SetActive(false);
                if (MergeCtrlAlertPanel) MergeCtrlAlertPanel.SetActive(false);
                if (InputSettingsPanel) InputSettingsPanel.SetActive(false);
                GuiHolder.SetActive(true);
                break;


            case UIState.Leaderboard:
                MainMenuPanel.SetActive(false);
                GameOverPanel.SetActive(false);
                LeaderboardPanel.SetActive(true);
                AchievementsPanel.SetActive(false);
                RewardVideoPanel.SetActive(false);
                NoAdsPanel.SetActive(false);

                if (GamePausePanel) GamePausePanel.SetActive(false);
                if (GamePlayLogo) GamePlayLogo.SetActive(false);
                if (GameExitPanel) GameExitPanel.SetActive(false);
                if (TutorialPanel) TutorialPanel.SetActive(false);
                if (ChooseWeaponPanel) ChooseWeaponPanel.SetActive(false);
                if (MergeCtrlAlertPanel) MergeCtrlAlertPanel.SetActive(false);
                if (InputSettingsPanel) InputSettingsPanel.SetActive(false);
                break;
            case UIState.Achievements:
                MainMenuPanel.SetActive(false);
                GameOverPanel.SetActive(false);
                LeaderboardPanel.SetActive(false);
                AchievementsPanel.SetActive(true);
                RewardVideoPanel.SetActive(false);
                NoAdsPanel.SetActive(false);

                if (GamePausePanel) GamePausePanel.SetActive(false);
                if (GamePlayLogo) GamePlayLogo.SetActive(false);
                if (GameExitPanel) GameExitPanel.SetActive(false);
                if (TutorialPanel) TutorialPanel.SetActive(false);
                if (ChooseWeaponPanel) ChooseWeaponPanel.SetActive(false);
                if (MergeCtrlAlertPanel) MergeCtrlAlertPanel.SetActive(false);
                if (InputSettingsPanel) InputSettingsPanel.SetActive(false);
                break;

            case UIState.RewardVideo:
                MainMenuPanel.SetActive(false);
                GameOverPanel.SetActive(false);
                LeaderboardPanel.SetActive(false);
                AchievementsPanel.SetActive(false);
                RewardVideoPanel.SetActive(true);
                NoAdsPanel.SetActive(false);

                if (GamePausePanel) GamePausePanel.SetActive(false);
                if (GamePlayLogo) GamePlayLogo.SetActive(false);
                if (GameExitPanel) GameExitPanel.SetActive(false);
                if (TutorialPanel) TutorialPanel.SetActive(false);
                if (ChooseWeaponPanel) ChooseWeaponPanel.SetActive(false);
                if (MergeCtrlAlertPanel) MergeCtrlAlertPanel.SetActive(false);
                if (InputSettingsPanel) InputSettingsPanel.SetActive(false);
                break;

            case UIState.NoAds:
                MainMenuPanel.SetActive(false);
                GameOverPanel.SetActive(false);
                LeaderboardPanel.SetActive(false);
                AchievementsPanel.SetActive(false);
                RewardVideoPanel.SetActive(false);
                NoAdsPanel.SetActive(true);

                if (GamePausePanel) GamePausePanel.SetActive(false);
                if (GamePlayLogo) GamePlayLogo.SetActive(false);
                if (GameExitPanel) GameExitPanel.SetActive(false);
                if (TutorialPanel) TutorialPanel.SetActive(false);
                if (ChooseWeaponPanel) ChooseWeaponPanel.SetActive(false);
                if (MergeCtrlAlertPanel) MergeCtrlAlertPanel.SetActive(false);
                if (InputSettingsPanel) InputSettingsPanel.SetActive(false);
                break;

            // EnableGamepad switches to this state when no controller is connected.
            case UIState.MergeCtrlAlert:
                _gameCompleted = false;
                _gameIsActive = false;

                Time.timeScale = 1.0f;

                MainMenuPanel.SetActive(false);
                GameOverPanel.SetActive(false);
                LeaderboardPanel.SetActive(false);
                AchievementsPanel.SetActive(false);
                RewardVideoPanel.SetActive(false);
                NoAdsPanel.SetActive(false);

                if (GamePausePanel) GamePausePanel.SetActive(false);
                if (GamePlayLogo) GamePlayLogo.SetActive(false);
                if (GameExitPanel) GameExitPanel.SetActive(false);
                if (TutorialPanel) TutorialPanel.SetActive(false);
                if (ChooseWeaponPanel) ChooseWeaponPanel.SetActive(false);
                if (MergeCtrlAlertPanel) MergeCtrlAlertPanel.SetActive(true);
                if (InputSettingsPanel) InputSettingsPanel.SetActive(false);
                GuiHolder.SetActive(true);
                break;

            case UIState.InputSettings:
                _gameCompleted = false;
                _gameIsActive = false;

                Time.timeScale = 1.0f;

                MainMenuPanel.SetActive(false);
                GameOverPanel.SetActive(false);
                LeaderboardPanel.SetActive(false);
                AchievementsPanel.SetActive(false);
                RewardVideoPanel.SetActive(false);
                NoAdsPanel.SetActive(false);

                if (GamePausePanel) GamePausePanel.SetActive(false);
                if (GamePlayLogo) GamePlayLogo.SetActive(false);
                if (GameExitPanel) GameExitPanel.SetActive(false);
                if (TutorialPanel) TutorialPanel.SetActive(false);
                if (ChooseWeaponPanel) ChooseWeaponPanel.SetActive(false);
                if (MergeCtrlAlertPanel) MergeCtrlAlertPanel.SetActive(false);
                if (InputSettingsPanel) InputSettingsPanel.SetActive(true);
                GuiHolder.SetActive(true);
                break;

            // Hides all UI and hands over to the VR ad. The state stays VR_ADS until something
            // calls ChangeUIState again.
            case UIState.VR_ADS:
                _gameCompleted = false;
                _gameIsActive = false;

                Time.timeScale = 1.0f;
                
                GuiHolder.SetActive(false);
                MainMenuPanel.SetActive(false);
                GameOverPanel.SetActive(false);
                LeaderboardPanel.SetActive(false);
                AchievementsPanel.SetActive(false);
                RewardVideoPanel.SetActive(false);
                NoAdsPanel.SetActive(false);

                if (GamePausePanel) GamePausePanel.SetActive(false);
                if (GamePlayLogo) GamePlayLogo.SetActive(false);
                if (GameExitPanel) GameExitPanel.SetActive(false);
                if (TutorialPanel) TutorialPanel.SetActive(false);
                if (ChooseWeaponPanel) ChooseWeaponPanel.SetActive(false);
                if (MergeCtrlAlertPanel) MergeCtrlAlertPanel.SetActive(false);
                if (InputSettingsPanel) InputSettingsPanel.SetActive(false);

                AppodealAdsController.ShowVRAds();

                break;
        }
    }
    #endregion

    

    /// <summary>
    /// Switches to JOYSTICK mode only when a controller is connected. It then refreshes the
    /// ExtraRotationEnabler on the first object tagged DiveCamera and on the first tagged
    /// CardboardMain, if they exist, so such objects must carry that component. Without a
    /// controller it shows the merge-controller alert instead.
    /// </summary>
    public void EnableGamepad()
    {
        if (IsControllerConnected)
        {
            SetControlMode((int)CONTROL_TYPES.JOYSTICK);

            GameObject[] objs = GameObject.FindGameObjectsWithTag("DiveCamera");
            if (objs.Length > 0) objs[0].GetComponent<ExtraRotationEnabler>().UpdateState();

            objs = GameObject.FindGameObjectsWithTag("CardboardMain");
            if (objs.Length > 0) objs[0].GetComponent<ExtraRotationEnabler>().UpdateState();
        }
        else
        {
            ChangeUIState(UIState.MergeCtrlAlert);
        }
    }

    /// <summary>
    /// Always selects MERGE_VR and refreshes the same two rotation enablers as EnableGamepad.
    /// </summary>
    public void DisableGamepad()
    {
        SetControlMode((int)CONTROL_TYPES.MERGE_VR);
        GameObject[] objs = GameObject.FindGameObjectsWithTag("DiveCamera");
        if (objs.Length > 0) objs[0].GetComponent<ExtraRotationEnabler>().UpdateState();

        objs = GameObject.FindGameObjectsWithTag("CardboardMain");
        if (objs.Length > 0) objs[0].GetComponent<ExtraRotationEnabler>().UpdateState();
    }

    /// <summary>
    /// Sets the four control flags from a CONTROL_TYPES value. MERGE_VR clears all four,
    /// LOCKED_VIEW_JOYSTICK turns on the touch joystick with a locked view, and JOYSTICK turns on
    /// the gamepad and locks the view only when VR is off. An unknown value changes no flag but
    /// still updates InputsActivator and is saved.
    /// </summary>
    public void SetControlMode(int controlState)
    {
        if (Instance == null)
        {
            Debug.Log("Game settings not loaded");
            return;
        }

        switch (controlState)
        {
            case (int) CONTROL_TYPES.MERGE_VR:
                Instance.isTouchJoystickActive = false;
                Instance.isGamepadActive = false;
                Instance.isMergeVrCrtlActive = false;
                Instance.isViewLocked = false;
                break;
            case (int)CONTROL_TYPES.LOCKED_VIEW_JOYSTICK:
                Instance.isTouchJoystickActive = true;
                Instance.isGamepadActive = false;
                Instance.isMergeVrCrtlActive = false;
                Instance.isViewLocked = true;
                break;
            case (int) CONTROL_TYPES.JOYSTICK:
                Instance.isTouchJoystickActive = false;
                Instance.isGamepadActive = true;
                Instance.isMergeVrCrtlActive = false;
                if (Instance.isVRActive)
                {
                    Instance.isViewLocked = false;
                }
                else
                {
                    Instance.isViewLocked = true;
                }
                break;
        }

        // InputsActivator gets true whenever gamepad mode is off.
        InputsActivator.ChangeState(!Instance.isGamepadActive);
                
        //save it on file
        PlayerPrefs.SetInt(CONTROL_MODE, controlState);

    }

    public void SetLowQuality()
    {
        SetQualityMode(0);
    }

    public void SetHighQuality()
    {
        SetQualityMode(1);
    }

    /// <summary>
    /// A value of 0 selects the project's low quality level by name and vertex-lit rendering on
    /// each enabled camera. A value of 1 selects the high level and the player's rendering path.
    /// Both pass true to SetQualityLevel so the costly settings are applied too. Levels are looked
    /// up by name, so renaming them in the quality settings changes what IndexOf returns. Any other
    /// value sets no level but is still saved.
    /// </summary>
    public void SetQualityMode(int qualityLevel)
    {
        if (Instance == null)
        {
            Debug.Log("Game settings not loaded");
            return;
        }
        int qualityPosInArray=0;
        switch (qualityLevel)
        {
            case 0:  //low quality
                Instance.isLowQualityActive = true;
                qualityPosInArray = Array.IndexOf(QualitySettings.names, "low_battle360vr");
                QualitySettings.SetQualityLevel(qualityPosInArray, true);
                setCamerasRenderingPath(RenderingPath.VertexLit);
                break;

            case 1:  //hight quality
                Instance.isLowQualityActive = false;
                qualityPosInArray = Array.IndexOf(QualitySettings.names, "high_battle360vr");
                QualitySettings.SetQualityLevel(qualityPosInArray, true);
                setCamerasRenderingPath(RenderingPath.UsePlayerSettings);
                break;

          

        }
        Debug.Log("SetQualityMode " + qualityLevel + " pos=" + qualityPosInArray + " cur=" + QualitySettings.GetQualityLevel());

        QualityToggle.ChangeState(Instance.isLowQualityActive);

        // Get changes to save
        PlayerPrefs.SetInt(QUALITY_MODE, qualityLevel);
    }

    public void EnableAutofire()
    {
        SetAutofireMode(true);
    }

    public void DisableAutofire()
    {
        SetAutofireMode(false);
    }

    /// <summary>
    /// Saves 1 for on and 0 for off. AutofireToggle is tested before use, unlike the toggles the
    /// other setters update.
    /// </summary>
    public void SetAutofireMode(bool status)
    {
        if (Instance == null)
        {
            Debug.Log("Game settings not loaded");
            return;
        }
        Debug.Log("SetAutofireMode "+ status);
        Instance.isAutoFireActive = status;

        int autofireVal = 0;
        if (Instance.isAutoFireActive)
        {
            autofireVal = 1;
        }

        if (AutofireToggle)
        {
            AutofireToggle.ChangeState(Instance.isAutoFireActive);
        }
        
        
        PlayerPrefs.SetInt(AUTOFIRE_MODE, autofireVal);
    }

    /// <summary>
    /// Camera.allCameras covers only cameras enabled at call time, so cameras from a later scene
    /// keep their own rendering path.
    /// </summary>
    void setCamerasRenderingPath(RenderingPath rp)
    {
        foreach (Camera cam in Camera.allCameras)
        {
            cam.renderingPath = rp;
        }
    }




    public void SetVibroOn()
    {
        SetVibroMode(true);
    }

    public void SetVibroOff()
    {
        SetVibroMode(false);
    }

    /// <summary>
    /// Follows the pattern of the other boolean setters: the flag is set on the instance, the
    /// toggle is updated and 0 or 1 is saved.
    /// </summary>
    public void SetVibroMode(bool vibroStatus)
    {
        if (Instance == null)
        {
            Debug.Log("Game settings not loaded");
            return;
        }
        Instance.vibroActive = vibroStatus;

        int vibroVal = 0;
        if (Instance.vibroActive)
        {
            vibroVal = 1;
        }

        VibroToggle.ChangeState(Instance.vibroActive);

        // Get changes to save
        PlayerPrefs.SetInt(VIBRO_MODE, vibroVal);
    }

    public void SetDistortionOn()
    {
        SetDistortionMode(true);
    }

    public void SetDistortionOff()
    {
        SetDistortionMode(false);
    }

    /// <summary>
    /// Besides saving, this applies the choice to GvrViewer when one exists: Unity-side correction
    /// when on, none when off. With no GvrViewer, the setting is only stored and read back through
    /// isDistortionCorrection.
    /// </summary>
    public void SetDistortionMode(bool distortionStatus)
    {
        if (Instance == null)
        {
            Debug.Log("Game settings not loaded");
            return;
        }
        Instance.distortionActive = distortionStatus;

        int distortionVal = 0;
        if (Instance.distortionActive)
        {
            distortionVal = 1;
        }

        DistortionToggle.ChangeState(Instance.distortionActive);
        
        PlayerPrefs.SetInt(DISTORTION_MODE, distortionVal);


        if (GvrViewer.Instance)
        {
            if (Instance.distortionActive)
            {
                GvrViewer.Instance.DistortionCorrection = GvrViewer.DistortionCorrectionMethod.Unity;
            }
            else
            {
                GvrViewer.Instance.DistortionCorrection = GvrViewer.DistortionCorrectionMethod.None;
            }
        }
    }
    #region controls


    public void SetFireOnRTouchOn()
    {
        SetFireOnRTouch(true);
    }

    public void SetFireOnRTouchOff()
    {
        SetFireOnRTouch(false);
    }

    /// <summary>
    /// Stores whether right-touch fire is on, updates its toggle and saves 1 or 0 under
    /// FIRE_ON_RIGHT_TOUCH.
    /// </summary>
    public void SetFireOnRTouch(bool fireOnRTouchVal)
    {
        if (Instance == null)
        {
            Debug.Log("Game settings not loaded");
            return;
        }

        Instance.fireOnRTouch = fireOnRTouchVal;
        int fireOnRTouchInt = 0;
        
        if (Instance.fireOnRTouch)
        {
            fireOnRTouchInt = 1; //fire on right touch enabled
        }
        
        FireOnRTouchToggle.ChangeState(Instance.fireOnRTouch);


        PlayerPrefs.SetInt(FIRE_ON_RIGHT_TOUCH, fireOnRTouchInt);
        
    }
   
    public void SetVRModeOn()
    {
        SetVRMode(true);
    }

    public void SetVRModeOff()
    {
        SetVRMode(false);
    }

    /// <summary>
    /// Also switches GvrViewer's VR mode when a viewer exists. This does not recompute
    /// isViewLocked, so a view lock chosen under JOYSTICK stays as it was until SetControlMode runs
    /// again.
    /// </summary>
    public void SetVRMode(bool vrActive)
    {
        if (Instance == null)
        {
            Debug.Log("Game settings not loaded");
            return;
        }
        Instance.isVRActive = vrActive;

        int vrModeInt = 0;
        if (Instance.isVRActive)
        {
            vrModeInt = 1; //vr enabled
        }

        VRToggle.ChangeState(Instance.isVRActive);

        PlayerPrefs.SetInt(VR_MODE, vrModeInt);

        if (GvrViewer.Instance)
        {
            GvrViewer.Instance.VRModeEnabled = Instance.isVRActive;
            
        }



    }


    #endregion


    public void SetAutoGyroDriftOn()
    {
        SetAutoGyroDriftMode(true);
    }

    public void SetAutoGyroDriftOff()
    {
        SetAutoGyroDriftMode(false);
    }

    /// <summary>
    /// Only stores the flag, updates the toggle and saves it. Readers go through
    /// isAutoDriftCorrection.
    /// </summary>
    public void SetAutoGyroDriftMode(bool status)
    {
        if (Instance == null)
        {
            Debug.Log("Game settings not loaded");
            return;
        }
        Instance.autoGyroDriftActive = status;

        int autoGyroDriftCorrectionInt = 0;
        if (Instance.autoGyroDriftActive)
        {
            autoGyroDriftCorrectionInt = 1;
        }

        AutoGyroDriftToggle.ChangeState(Instance.autoGyroDriftActive);

        PlayerPrefs.SetInt(GYRO_MODE, autoGyroDriftCorrectionInt);

    }


    #region ar
    public void OnAREnable()
    {
        switchARMode(true);
    }

    public void OnARDisable()
    {
        switchARMode(false);
    }

    /// <summary>
    /// AR state is not saved in PlayerPrefs, and OnLoadMainMenu and OnGameRestart turn it off
    /// before each reload. The GameManager is found lazily as in OnGameStart, and without one only
    /// the flag and the toggle change.
    /// </summary>
    void switchARMode(bool status)
    {
        if (Instance == null)
        {
            Debug.Log("Game settings not loaded");
            return;
        }
        Instance.isARActive = status;

        ARToggle.ChangeState(status);


        if (!gameManager)
        {
            gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
        }

        if (gameManager)
        {
            gameManager.SetARMode(status);
        }
        else
        {
            Debug.LogWarning("GameSettings:switchARMode - missing GameManger");
        }

    }
    #endregion

    #region user actions

    /// <summary>
    /// Builds an Android ACTION_SEND intent carrying a subject and the app's store link as plain
    /// text, and starts it from Unity's current activity. AndroidJavaClass only works in an Android
    /// player.
    /// </summary>
    public void ShareApp()
    {
        if (Instance == null)
        {
            Debug.Log("Game settings not loaded");
            return;
        }

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction",intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "ANDROID VR GAME");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "https://play.google.com/store/apps/details?id=com.example.battle360vr");
        intentObject.Call<AndroidJavaObject>("setType","text/plain");
        AndroidJavaClass unity=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity=unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity",intentObject);
       
    }




    #endregion

    #region game logic
    /// <summary>
    /// PlayerPrefs keys for the saved settings. Changing one of these strings makes Init miss the
    /// old value and fall back to the default, which it then saves under the new key.
    /// </summary>
    private const string FIRE_ON_RIGHT_TOUCH = "FIRE_ON_RIGHT_TOUCH";
    private const string CONTROL_MODE = "CONTROL_MODE_2";
    private const string VR_MODE = "VR_MODE";
    private const string QUALITY_MODE = "QUALIT_MODE_3";
    private const string VIBRO_MODE = "VIBRO_MODE";
    private const string AUTOFIRE_MODE = "AUTOFIRE_MODE";
    private const string DISTORTION_MODE = "DISTORTION_MODE";
    private const string GYRO_MODE = "GYRO_MODE";
    #endregion


    #region loading

    /// <summary>
    /// Kept in memory only, so the tutorial appears again on the first gameplay or menu scene load
    /// of each app session.
    /// </summary>
    private bool isTutorialShown = false;

    /// <summary>
    /// Set by OnGameRestart and consumed by ReadyToStartGamePlay.
    /// </summary>
    private bool startGameOnLoad=false;

    /// <summary>
    /// Set by LoadLevel and cleared by OnLevelWasLoaded.
    /// </summary>
    private bool loading = true;

    /// <summary>
    /// Filled lazily by Start, OnGameStart and switchARMode. After a scene load, a destroyed
    /// GameManager tests as false in Unity, so the next use searches the scene again.
    /// </summary>
    private GameManager gameManager;
    #endregion
}

/// <summary>
/// Control modes are saved in PlayerPrefs as their int values (0, 1, 2), so reordering these
/// members changes what a stored mode means.
/// </summary>
public enum CONTROL_TYPES
{
    MERGE_VR,
    LOCKED_VIEW_JOYSTICK,
    JOYSTICK
}
