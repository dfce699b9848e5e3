/*
 * Example host script that logs one line for each of six events on the assigned myCube; the time
 * arguments are received but ignored.
 */
using UnityEngine;

public class CallbackTest : MonoBehaviour {

	public BellemexEventSystem myCube;

	// Use this for initialization
	void Start () {
		
		// myCube must be assigned before Start, otherwise this first += throws a
		// NullReferenceException and no handler is attached.
		myCube.OnSkipClicked += SkipCallback;
		myCube.OnRewardFinished += RewardCallback;
		myCube.OnCubeGazeEnter += GazeEnterCallback;
		myCube.OnCubeGazeExit += GazeExitCallback;
		myCube.OnVideoStart += VideoStartCallback;
		myCube.OnAdLoaded += AdLoadedCallback;
			

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void AdLoadedCallback()
	{
		Debug.Log("Callback: Ad loaded");

	}

	void SkipCallback(long firstSkipTime)
	{
		Debug.Log("Callback: Skip clicked");
	}

	void RewardCallback()
	{
		Debug.Log("Callback: Reward user");
	}

	void GazeEnterCallback(long firstGazeTime)
	{
		Debug.Log("Callback: Gaze started");
	}

	void GazeExitCallback(long gazeTime)
	{
		Debug.Log("Callback: Gaze ended");
	}

	void VideoStartCallback()
	{
		Debug.Log("Callback: Video started");
	}

}
