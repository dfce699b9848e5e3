/*
 * Sets a cube's six panel textures and holds its active mode. Start shows the default textures and
 * requests a native ad for the parent CubeSettings unit ID; on success the ad textures replace
 * them, a mode component is chosen and the loaded event is raised, while on failure only the
 * failure event is raised. cubeMode stays null until an ad loads.
 */
using UnityEngine;

public class CubeManager : MonoBehaviour {

	public Texture defaultFrontTexture;
	public Texture defaultSideTexture;
	public Texture defaultTopTexture;

	public GameObject leftPanel;
	public GameObject rightPanel;
	public GameObject frontPanel;
	public GameObject backPanel;
	public GameObject topPanel;
	public GameObject bottomPanel;
	
	public ICubeMode cubeMode;
	public Animator myAnimator;

	// Use this for initialization
	void Start () {
		LoadDefaultCube();
		NativeAdLoader.Request(GetComponentInParent<CubeSettings>().NativeAdUnitId, HandleAdLoaded, HandleAdFailed);
	}

	void HandleAdLoaded(NativeAd ad)
	{
		ChangeAllTextures(ad.frontTexture, ad.sideTexture, ad.topTexture);
		// Any setting other than Notification, Demo included, selects VideoCubeMode.
		if(GetComponentInParent<CubeSettings>().cubeMode == CubeSettings.CubeMode.Notification)
		{
			setCubeMode(GetComponent<NotificationCubeMode>());
		}
		else
		{
			setCubeMode(GetComponent<VideoCubeMode>());
		}
		// The mode is set before this notification, so load handlers such as the one in
		// AdViewDetection find cubeMode non-null.
		GetComponent<BellemexEventSystem>().NotifyAdLoaded();
	}

	void HandleAdFailed()
	{
		GetComponent<BellemexEventSystem>().NotifyAdLoadFailed();
	}

	void Awake()
	{
		myAnimator = GetComponent<Animator>();
	}

	
	// Update is called once per frame
	void Update () {
		
	}

	/**
	 * Change the texture of a cube panel
	 */
	public void ChangeTexture(GameObject obj, Texture newTexture)
	{
		Renderer r = obj.GetComponent<Renderer>();
		r.material.mainTexture = newTexture;
	}

	/**
	 * Sets the cube panel textures to the specified sources
	 */
	public void ChangeAllTextures(Texture front, Texture side, Texture top)
	{
		// Opposite panels share one texture.
		ChangeTexture(frontPanel, front);
		ChangeTexture(backPanel, front);

		ChangeTexture(leftPanel, side);
		ChangeTexture(rightPanel, side);

		ChangeTexture(topPanel, top);
		ChangeTexture(bottomPanel, top);
	}


	/**
	 * This loads the default cube image
	 */
	public void LoadDefaultCube()
	{
		ChangeAllTextures(defaultFrontTexture, defaultSideTexture, defaultTopTexture);
	}


	public void SetCubeVisible()
	{
		
	}

	
	public void setCubeMode(ICubeMode cubeMode)
	{
		this.cubeMode = cubeMode;
		
	}


	public void ExitCubeMode()
	{
		if(cubeMode != null)
		{
			cubeMode.Exit();
		}
	}



}
