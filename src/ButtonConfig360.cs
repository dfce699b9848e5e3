/*
 * When the GazeButton finishes its gaze, hides the loading bar, notifies, shows the triggered
 * texture and exits the interstitial four seconds later.
 */
using UnityEngine;

public class ButtonConfig360 : MonoBehaviour {

	public InterstitialConfig config;
	public Texture buttonTriggeredTexture;

	public NotificationManager notificationManager;
	public GameObject loadingBar;
	// Use this for initialization
	void Start () {
		
		this.GetComponent<GazeButton>().OnGazeFinished += On360ButtonPressed;
	}

	void On360ButtonPressed()
	{
		loadingBar.SetActive(false);
		notificationManager.Notify();
		this.GetComponent<Renderer>().material.mainTexture = buttonTriggeredTexture;

		// The 1f factors force float division: a 512 by 256 texture gives 2, so width becomes
		// twice height.
		float ratio = (this.buttonTriggeredTexture.width*1f) / (this.buttonTriggeredTexture.height*1f);

		Vector3 currScale = transform.localScale;
		currScale.x = currScale.y*ratio;

		transform.localScale = currScale;

		this.Invoke("PostButtonPressed", 4f);

	}

	void PostButtonPressed()
	{
		config.ExitInterstitial();
	}

}
