/*
 * Starts and stops the attached video texture, hiding another top panel while it plays and showing
 * it again when stopped. The player is only fetched and driven on Android; elsewhere only the
 * panel changes.
 */
using UnityEngine;

public class PlayVideo : MonoBehaviour {
    public GameObject otherTopPanel;
    public bool videoInitiated;
    private GvrVideoPlayerTexture playerControls;
    void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        playerControls = GetComponent<GvrVideoPlayerTexture>();
    }
	// Use this for initialization
    void Start()
    {
      
    }
	// Update is called once per frame
	void Update () {
	
	}

    public  void StartVideo()
    {
        if (Application.platform == RuntimePlatform.Android)
        playerControls.Play();
        otherTopPanel.SetActive(false);
    }
    public  void StopVideo()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
                playerControls.Pause();
                // Rewinding to zero after pausing makes the next StartVideo begin from the start.
                playerControls.CurrentPosition = 0;
        }
        otherTopPanel.SetActive(true);
    }
}
