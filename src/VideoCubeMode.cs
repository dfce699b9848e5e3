/*
 * Enter and Exit work as a pair: Enter saves the cube's position and restarts a stopwatch, Exit
 * restores the position and reports the time watched. Awake takes CubeSettings from a parent and
 * BellemexEventSystem from this object, while RotateAd, GazeButton and PlayVideo are fetched from
 * this object on each call.
 */
using UnityEngine;

/// <summary>
/// Cube mode that moves the cube to the video position, hides the scene objects, pauses the
/// audio and plays the video until exited.
/// </summary>
public class VideoCubeMode : MonoBehaviour, ICubeMode {

	private bool isVideoModeActive;
	private Vector3 oldPosition;
	private System.Diagnostics.Stopwatch watchStopWatch = new System.Diagnostics.Stopwatch();

	private CubeSettings cubeSettings;
	private BellemexEventSystem eventSystem;

	void Awake()
	{
		cubeSettings = GetComponentInParent<CubeSettings>();
		eventSystem = GetComponent<BellemexEventSystem>();
	}

	public void Enter()
	{
		isVideoModeActive = true;
		// Exit moves the cube back here, so Enter must not run twice without an Exit between, or
		// this would save the video position.
		oldPosition = transform.position;
		transform.position = cubeSettings.GetTargetVideoPosition();
		foreach (GameObject obj in cubeSettings.objectsToHide)
		{
			obj.SetActive(false);
		}
		foreach (AudioSource source in cubeSettings.audioSources)
		{
			source.Pause();
		}
		GetComponent<RotateAd>().stopRotation();
		GetComponent<GazeButton>().SetLoadingBar(false);
		GetComponent<PlayVideo>().StartVideo();
		eventSystem.NotifyVideoStarted();
		watchStopWatch.Reset();
		watchStopWatch.Start();
	}

	public void Exit()
	{
		isVideoModeActive = false;
		transform.position = oldPosition;
		foreach (GameObject obj in cubeSettings.objectsToHide)
		{
			obj.SetActive(true);
		}
		foreach (AudioSource source in cubeSettings.audioSources)
		{
			source.UnPause();
		}
		GetComponent<RotateAd>().startRotation();
		GetComponent<PlayVideo>().StopVideo();
		watchStopWatch.Stop();
		// Milliseconds since Enter's Reset and Start, e.g. 12000 after a 12-second view.
		eventSystem.NotifyVideoEnded(watchStopWatch.ElapsedMilliseconds);
		// A reward cube reports completion and destroys this child object, so its video runs only
		// once.
		if (cubeSettings.isReward)
		{
			eventSystem.NotifyRewardCompleted();
			Destroy(gameObject);
		}
	}

	public bool IsActive()
	{
		return isVideoModeActive;
	}
}
