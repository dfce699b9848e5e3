/*
 * Puts a cube into a notification state: it shows a badge, stops the spin, fires the notification
 * animation and notifies. Exit restores the spin and hides the badge. In demo mode, Enter and Exit
 * hand the CubeManager's active mode between this component and the video mode. Awake caches
 * sibling and parent components, and Start replaces any inspector value of the badge with the
 * scene object named PlayBadge.
 */
using UnityEngine;

public class NotificationCubeMode : MonoBehaviour, ICubeMode {
    public GameObject notification;
    /// <summary>
    /// Hashing the trigger name once avoids a string lookup on each SetTrigger call.
    /// </summary>
    private int notificationHash = Animator.StringToHash("notificationTrigger");

    private bool isCubeNotifModeActive;

    private CubeSettings cubeSettings;
    private CubeManager cubeManager;
    private BellemexEventSystem eventSystem;


    void Awake()
    {
        cubeSettings = GetComponentInParent<CubeSettings>();
        cubeManager = GetComponent<CubeManager>();
        eventSystem = GetComponent<BellemexEventSystem>();
    }
	void Start () {
        notification = GameObject.Find("PlayBadge");
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void InitDemoMode()
    {

    }
    public void Enter()
    {

        if (cubeSettings.cubeMode == CubeSettings.CubeMode.Demo)
            cubeManager.cubeMode = this;
        isCubeNotifModeActive = true;
        notification.GetComponent<MeshRenderer>().enabled = true;
        GetComponent<RotateAd>().stopRotation();
        GetComponent<Animator>().SetTrigger(notificationHash);
        GetComponent<GazeButton>().SetLoadingBar(false);
        GetComponent<NotificationManager>().Notify();
    }

    public void Exit()
    {
        isCubeNotifModeActive = false;
        notification.GetComponent<MeshRenderer>().enabled = false;
        GetComponent<RotateAd>().startRotation();
        GetComponent<GazeButton>().SetLoadingBar(false);
        // In demo mode, leaving hands the cube back to its video mode.
        if (cubeSettings.cubeMode == CubeSettings.CubeMode.Demo)
            cubeManager.cubeMode = GetComponent<VideoCubeMode>();
        // A reward cube reports completion and then destroys its own game object.
        if (cubeSettings.isReward)
        {
            eventSystem.NotifyRewardCompleted();
            Destroy(gameObject);
        }
    }

    public bool IsActive()
    {
        return isCubeNotifModeActive;
    }
}
