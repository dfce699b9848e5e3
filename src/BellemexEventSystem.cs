/*
 * Relays ad and gaze events from the cube components to the host app. Each Notify method raises
 * its one matching event, synchronously and in subscription order, and does nothing when that
 * event has no subscribers. CubeManager and AdViewDetection call the Notify methods, while host
 * scripts such as CallbackTest attach handlers with +=.
 */
using UnityEngine;

public class BellemexEventSystem : MonoBehaviour {

	public delegate void RewardAction();
	public delegate void AdLoadedAction();
	public delegate void PanoAdLoadedAction(string URL);
	public delegate void AdLoadFailedAction();
	public delegate void SkipAction(long firstSkipTime);
	/// <summary>
	/// AdViewDetection passes the milliseconds from its Start to the first gaze, then -1 for each
	/// later gaze start that begins while an ad is loaded and no mode is active.
	/// </summary>
	public delegate void GazeEnterAction(long firstGazeTime);
	/// <summary>
	/// Milliseconds of one gaze, measured by AdViewDetection from gaze start to gaze exit while no
	/// mode was active.
	/// </summary>
	public delegate void GazeExitAction(long gazeTime);
	public delegate void VideoAction();
	public delegate void GazeClickAction();
	public delegate void VideoAutoCloseAction();
	public delegate void InstallAction(long currentPosition, long firstInstallTime);
	public delegate void VideoEndedAction(long watchTime);

	public event RewardAction OnRewardFinished;
	public event AdLoadedAction OnAdLoaded;
	public event PanoAdLoadedAction OnPanoAdLoaded;
	public event AdLoadFailedAction OnAdFailed;
	public event SkipAction OnSkipClicked;
	public event GazeEnterAction OnCubeGazeEnter;
	public event GazeExitAction OnCubeGazeExit;
	public event VideoAction OnVideoStart;
	public event GazeClickAction OnGazeClick;
	public event VideoAutoCloseAction OnVideoAutoClose;
	public event InstallAction OnInstall;
	public event VideoEndedAction OnVideoEnded;

	// Use this for initialization
	void Start () {
			
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	public void NotifyAdLoaded()
	{
		// An event with no subscribers is null, so invoking it without this check would throw a
		// NullReferenceException; the same guard appears in every Notify method.
		if(OnAdLoaded != null)
        {
        	OnAdLoaded();
        }
	}

	public void NotifyPanoAdLoaded(string URL)
	{
		if(OnPanoAdLoaded != null)
        {
        	OnPanoAdLoaded(URL);
        }
	}

	public void NotifyVideoAutoClose()
	{
		if(OnVideoAutoClose != null)
        {
        	OnVideoAutoClose();
        }
	}

	public void NotifyGazeClick()
	{
		if(OnGazeClick != null)
        {
        	OnGazeClick();
        }
	}

	public void NotifyRewardCompleted()
	{
		if(OnRewardFinished != null)
        {
        	OnRewardFinished();
        }
	}

	public void NotifyGazeStarted(long firstGazeTime)
	{
		if(OnCubeGazeEnter != null)
        {
        	OnCubeGazeEnter(firstGazeTime);
        }
	}

	public void NotifyVideoStarted()
	{
		if(OnVideoStart != null)
        {
        	OnVideoStart();
        }
	}

	public void NotifyGazeExit(long gazeTime)
	{
		if(OnCubeGazeExit != null)
        {
        	OnCubeGazeExit(gazeTime);
        }
	}

	public void NotifySkipClicked(long firstSkipTime)
	{
		if(OnSkipClicked != null)
        {
        	OnSkipClicked(firstSkipTime);
        }
	}

	public void NotifyInstallClick(long currentPosition, long firstInstallTime)
	{
		if(OnInstall != null)
        {
        	OnInstall(currentPosition, firstInstallTime);
        }
	}

	public void NotifyVideoEnded(long watchTime)
	{
		if(OnVideoEnded != null)
        {
        	OnVideoEnded(watchTime);
        }
	}

	public void NotifyAdLoadFailed()
	{
		
		if(OnAdFailed != null)
        {
        	OnAdFailed();
        }
	}

}
