/*
 * Runs the game session: Start puts the scene in its game-over layout, RestartLevel switches to
 * gameplay with a zero score, and GameOver switches back and stores the result. AddScore raises
 * score and kill count and UpdateHealth stores health, both shown on a VRGUI child once
 * RestartLevel has found it. The best score lives in a static field and in PlayerPrefs, and the
 * larger wins on restart. SetARMode toggles fog, skyboxes and object sets on its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/**
 * Main class for game manage.
 */
public class GameManager : MonoBehaviour {
    public WeaponManager weaponManger;
    public int Score = 0;
    private int hpInfo = 0;
    public int Killed = 0;
    private VRGUI vrGUI;
    /// <summary>
    /// Static, so the value outlives this instance and scene reloads; GetTheBestScore compares it
    /// with the stored one.
    /// </summary>
    private static int _theBestScore = 0;
	private const string THE_BEST_SCORE = "THE_BEST_SCORE";
	private const string SCORE_AT_POS = "SCORE_AT_POS";
     /// <summary>
     /// Number of ranked slots; keys are SCORE_AT_POS plus the index, so with 1 only SCORE_AT_POS0
     /// is used.
     /// </summary>
     const int SCORE_COUNT = 1;

     public GameObject[] ObjectsForGameplay;
     public GameObject[] DisabledObjectsForGameplay;

 //stuffs for enable/disable
    public GameObject[] HighQualityObjects;
    public MeshRenderer[] HighQualityMeshes;

	//Stuffs for AR mode

	//Set a gameobject size to new start size.
    public GameObject[] ChangeSizeObject;
    //Gameobjects to enable when AugmentedReality mode is ON.
	public GameObject[] AugmentedRealityObjects;
    //Gameobjects to enable when AugmentedReality mode is OFF.
	public GameObject[] NonAugmentedRealityObjects;
    //this is to access the skybox to toggle enable/disable when AR mode is Active
	Skybox[] AugmentedRealitySkybox;

	void Start () {
		//get Skybox to toggle on/off in AR mode
		AugmentedRealitySkybox =  (Skybox[])FindObjectsOfType(typeof(Skybox));
        // The scene opens in the game-over layout; gameplay begins only when RestartLevel is
        // called.
        SetGameOverObjects();

        SettingsManager.ReadyToStartGamePlay();
	}

	//AR at this moment will disable fog and skybox.
	public void SetARMode(bool enable) {
		RenderSettings.fog = !enable;
		for (int i = 0; i < AugmentedRealitySkybox.Length; i++) {
			AugmentedRealitySkybox [i].enabled = !enable;
		}
		for (int i = 0; i < AugmentedRealityObjects.Length; i++) {
			AugmentedRealityObjects [i].SetActive (enable);
		}
		for (int i = 0; i < NonAugmentedRealityObjects.Length; i++) {
			NonAugmentedRealityObjects [i].SetActive (!enable);
		}
	}



	public void SetWeapon(int nr ) {
        weaponManger.SetWeapon(nr);
    }

	public void RestartLevel() {
        Debug.Log("GameManager:RestartLevel");
        Score = 0;
        Killed = 0;

		// Takes the larger of stored and static values, e.g. stored 900 and static 1200 gives
		// 1200.
		_theBestScore = GetTheBestScore();

		PlayServicesManager.PostScore(_theBestScore);
        //high quality setting enabler
        switchHighQuality(!SettingsManager.isLowQuality);

        // Deactivating then reactivating makes Unity rerun OnDisable and OnEnable, resetting
        // objects even if already active.
        for (int i = 0; i < ObjectsForGameplay.Length; i++) {
			ObjectsForGameplay [i].SetActive(false);
			ObjectsForGameplay [i].SetActive(true);
		}
        for (int i = 0; i < DisabledObjectsForGameplay.Length; i++)
        {
            DisabledObjectsForGameplay[i].SetActive(false);
        }

	//You need to set this if you want to use the a resizeable target panel like i did.
		for (int i = 0; i < ChangeSizeObject.Length; i++) {
			 // Gameplay shrinks these to 1% in x and y; SetGameOverObjects restores full scale.
			 ChangeSizeObject[i].transform.localScale = new Vector3(0.01f , 0.01f,1);
		}


		// Only the selected weapon is shown again, since SetGameOverObjects hid every weapon.
		weaponManger.GetActiveWeapon().SetActive(true);
        // The VRGUI is found here, so AddScore and UpdateHealth update no display before the first
        // restart.
        vrGUI = gameObject.GetComponentInChildren<VRGUI>();
        if (vrGUI)
        {
            vrGUI.UpdateScore(Score);
            vrGUI.UpdateBestScore(_theBestScore);
            vrGUI.UpdateHealth(hpInfo);
        }
	}

    public void SetGameOverObjects()
    {
        for (int i = 0; i < ObjectsForGameplay.Length; i++)
        {
            ObjectsForGameplay[i].SetActive(false);
        }
        for (int i = 0; i < DisabledObjectsForGameplay.Length; i++)
        {
            DisabledObjectsForGameplay[i].SetActive(false);
            DisabledObjectsForGameplay[i].SetActive(true);
        }

        for (int i = 0; i < ChangeSizeObject.Length; i++)
        {
            ChangeSizeObject[i].transform.localScale = new Vector3(1, 1, 1);
        }

        for (int i = 0; i < weaponManger.GetWeapons().Length; i++)
        {
            weaponManger.GetWeapon(i).SetActive(false);
        }

    }

    
    public void AddScore(int score) {
        Score += score;
        Killed++;
        if (vrGUI)
        {
            vrGUI.UpdateScore(Score);
            // Only the displayed best changes; _theBestScore itself is raised in SaveScore at game
            // over.
            if(Score > _theBestScore)
            {
                vrGUI.UpdateBestScore(Score);
            }
        }
    }

    public void UpdateHealth(int hp)
    {
        hpInfo = hp;
        if (vrGUI)
        {
            vrGUI.UpdateHealth(hpInfo);
        }
    }

 public void GameOver() {
        Debug.Log("GameManager:GameOver");
        SetGameOverObjects();
        // Decided before SaveScore, which may raise _theBestScore to Score and make this
        // comparison false.
        bool theBest;
        if (Score > _theBestScore)
        {
            theBest = true;
        }
        else
        {
            theBest = false;
        }
        SaveScore();
        // Called after SaveScore, so on a new record the best passed equals Score.
        SettingsManager.GameCompleted(Score, _theBestScore, theBest);
        PlayServicesManager.PostScore(_theBestScore);
    }

    void SaveScore()
	{
	    for (int i = 0; i < SCORE_COUNT; i++)
	    {
	        int scoreAtPos = GetScoreAtPos(i);
            Debug.Log("GameManager:SaveScore scoreAtPos[" + i + "]=" + scoreAtPos + " Score=" + Score);
	        // A slot is overwritten only by a strictly greater score; an equal one leaves it
	        // unchanged.
	        if (Score > scoreAtPos)
	        {
				PlayerPrefs.SetInt(SCORE_AT_POS + i, Score);
	        }
	    }
        Debug.Log("GameManager:SaveScore _theBestScore=" + _theBestScore + " Score=" + Score);
        if (Score > _theBestScore)
        {
            _theBestScore = Score;
			PlayerPrefs.SetInt(THE_BEST_SCORE, Score);
			PlayServicesManager.PostScore(Score);
        }
    }

    private int[] GetScores()
	{
	    int[] scores = new int[SCORE_COUNT];
	    for (int i = 0; i < SCORE_COUNT; i++)
	    {
	        scores[i] = GetScoreAtPos(i);
	    }
	    return scores;
	}

    private int GetScoreAtPos(int pos)
	{
		int scoreAtPos = 0;
		// A missing key reads as 0, so any positive score beats an empty slot.
		if (PlayerPrefs.HasKey(SCORE_AT_POS + pos))
		{
			scoreAtPos = PlayerPrefs.GetInt(SCORE_AT_POS + pos);
	    }
	    return scoreAtPos;
	}

    private int GetTheBestScore()
    {
		int theBestScore = 0;
		if (PlayerPrefs.HasKey(THE_BEST_SCORE)) {
			theBestScore = PlayerPrefs.GetInt(THE_BEST_SCORE);
		}
        Debug.Log("GameManager:GetTheBestScore theBestScore=" + theBestScore + " _theBestScore="+ _theBestScore);
        // On a tie the static value is returned, which is the same number.
        if (theBestScore > _theBestScore)
        {
            return theBestScore;
        } else {
            return _theBestScore;
        }
    }

    //high quality setting enabler
    void switchHighQuality(bool status)
    {
        foreach (GameObject gameObject in HighQualityObjects)
        {
            gameObject.SetActive(status);
        }

        foreach (MeshRenderer meshRenderer in HighQualityMeshes)
        {
            meshRenderer.enabled = status;
        }
    }
}
