using UnityEngine;
using System.Timers;

/// <summary>
/// Forwards gaze events from the cube to the host through BellemexEventSystem and times how long the
/// cube is looked at; expects CubeManager, BellemexEventSystem, GazeButton and RotateAd on the same
/// object and CubeSettings on a parent.
/// </summary>
public class AdViewDetection : MonoBehaviour, IGvrGazeResponder {

	CubeSettings cubeSettings;
	CubeManager cubeManager;
	BellemexEventSystem eventSystem;

	bool isGazingAt = false;
	bool isAdLoaded = false;

	System.Diagnostics.Stopwatch cubeGazeStopWatch;
	System.Diagnostics.Stopwatch cubeFirstViewStopWatch;

	Quaternion originalRotation;


	// Use this for initialization
	void Start () {

		cubeGazeStopWatch = new System.Diagnostics.Stopwatch();
		cubeFirstViewStopWatch = new System.Diagnostics.Stopwatch();
		// Runs from start until the first gaze, so the first OnGazeEnter reports the delay before
		// the cube was first seen.
		cubeFirstViewStopWatch.Start();

		FaceUser();

		// A rewarded cube does not wait for a gaze click; it enters its mode as soon as the ad has
		// loaded.
		if(!cubeSettings.isReward)
		{
			GetComponent<GazeButton>().SetClickCallback(HandleGazeClick);	
		}
		else
		{
			eventSystem.OnAdLoaded += HandleGazeClick ;
		}

		if(cubeSettings.googleAnalytics == null)
		{
			Debug.Log("VR Ads: Analytics not configured correctly.");
		}

		eventSystem.OnAdLoaded += delegate { isAdLoaded = true; };


	}

	/// <summary>
	/// Awake fills these references before any Start runs, so Start and the gaze handlers can use
	/// them.
	/// </summary>
	void Awake()
	{
		cubeSettings = GetComponentInParent<CubeSettings>();
		cubeManager = GetComponent<CubeManager>();

		Debug.Log("Starting VR Ads SDK v5.5b");
			
		eventSystem = GetComponent<BellemexEventSystem>();
	}



	// Update is called once per frame
	void Update () {
		// Until a mode has been set there is nothing to show, so gaze handling in Update waits.
		if(cubeManager.cubeMode == null)
		{
			return;
		}


		// Once the ad loads while the viewer is already looking, this replays the gaze entry that
		// was ignored before the load; it repeats every frame until the gaze ends or the mode
		// becomes active.
		if(!cubeManager.cubeMode.IsActive() && !cubeSettings.isReward && isAdLoaded && isGazingAt)
		{
			
			ResetRotation();
		}


	}


	void HandleGazeClick()
	{
		if(!cubeManager.cubeMode.IsActive())
		{
			cubeManager.cubeMode.Enter();
			eventSystem.NotifyGazeClick();
		}
	}

	void ResetRotation()
	{
		GetComponent<GazeButton>().OnGazeEnter();
		GetComponent<RotateAd>().stopRotation();
		GetComponent<GazeButton>().SetLoadingBar(true);
	}


	public void FaceUser()
	{
			//always face the user
		transform.parent.LookAt(Camera.main.transform.position);
		// LookAt points the parent's forward axis at the camera, so a half turn is needed for the
		// ad face to point at the viewer.
		transform.parent.Rotate(Vector3.up, 180);
		transform.localRotation = Quaternion.identity;


	}

	public void OnGazeEnter()
	{
		isGazingAt = true;
		
		// Only the first gaze reports the first-view time; after Reset the watch stays stopped for
		// good.
		if(cubeFirstViewStopWatch.IsRunning)
		{
			cubeFirstViewStopWatch.Stop();
			eventSystem.NotifyGazeStarted(cubeFirstViewStopWatch.ElapsedMilliseconds);
			cubeFirstViewStopWatch.Reset();
		}

		// -1 marks a later gaze, as opposed to the first gaze, which carries the milliseconds
		// until first view.
		if(isAdLoaded && !cubeManager.cubeMode.IsActive())
		{
			
			GetComponent<BellemexEventSystem>().NotifyGazeStarted(-1);
			cubeGazeStopWatch.Start();
		}

		if(cubeManager.cubeMode == null)
		{
			Debug.Log("VR Ads: Configuration error. Please check your Native Ad Unit ID.");
		}

	}

	public void OnGazeExit()
	{
		isGazingAt = false;

		// Before a mode is set, or while it is active, the cube's own gaze state and rotation are
		// left alone.
		if(cubeManager.cubeMode != null && !cubeManager.cubeMode.IsActive())
		{
			//banner ad mode
			GetComponent<GazeButton>().ResetLoadingBar();
			GetComponent<GazeButton>().OnGazeExit();
			cubeGazeStopWatch.Stop();		
			// For example, a 2.5 second look sends 2500; the watch is reset so the next look
			// starts from zero.
			eventSystem.NotifyGazeExit(cubeGazeStopWatch.ElapsedMilliseconds);
			cubeGazeStopWatch.Reset();
			GetComponent<RotateAd>().startRotation();
			GetComponent<GazeButton>().SetLoadingBar(false);
		}
	}

	public void OnGazeTrigger()
	{
		if(cubeManager.cubeMode != null && !cubeManager.cubeMode.IsActive())
		{
			//check if reward based video is on
			bool isRewardBased = cubeSettings.isReward;

			//allow gazing if reward based video isn't on
			if(!isRewardBased)
			{
				GetComponent<GazeButton>().OnGazeTrigger();
			}
		}
	}
		
}
