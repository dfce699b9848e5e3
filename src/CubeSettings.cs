/*
 * Holds inspector settings for an ad cube and gives a cached lookup of the first instance in the
 * scene. Awake copies the app bundle identifier into the analytics component when one is set,
 * OnDrawGizmos marks the target video position in the editor, and DebugAdsVR fills debugString
 * with a report built from the ad unit ID's format and a scan of the Android plugins folder.
 */
using UnityEngine;
using System.Collections.Generic;

public class CubeSettings : MonoBehaviour
{
	public CubeMode cubeMode;

	public bool isReward;
	public bool isDemo;

	public enum CubeMode {
		Video,
		Notification,
		Demo,
	}

	static CubeSettings csInstance = null;


	public GoogleAnalyticsV4 googleAnalytics;
	public List<GameObject> objectsToHide = new List<GameObject>();
	public List<AudioSource> audioSources = new List<AudioSource>();

	public Vector3 videoPositionOffset;

	public string NativeAdUnitId;

	//not used anymore after Native ads 2.1
	public string TemplateId;

	public Color barColor = Color.red;

	public static CubeSettings Get()
	{
		
		// The scene is searched only while nothing is cached; if no instance exists, null is
		// returned and the next call searches again.
		if (csInstance == null)
		{
			csInstance = (CubeSettings) FindObjectOfType(typeof (CubeSettings));
		}

		return csInstance;
	}

	public void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(GetTargetVideoPosition(), 0.05f);
		Gizmos.DrawLine(transform.position, GetTargetVideoPosition());
	}

	void Awake()
	{
		// Without googleAnalytics, AdViewDetection.Start logs the configuration warning.
		if(googleAnalytics == null)
		{
			return;
		}
		googleAnalytics.productName = Application.bundleIdentifier;
		googleAnalytics.bundleIdentifier = Application.bundleIdentifier;

	}

	public Vector3 GetTargetVideoPosition()
	{
		// The offset is added in world space, ignoring rotation: a position of (1,0,0) with offset
		// (0,2,0) gives (1,2,0).
		return transform.position + videoPositionOffset;
	}
		
	//debug: do some housekeeping with plugins!
	public string debugString = "Click Start Debugging to diagnose common issues.";
	public void DebugAdsVR()
	{
		debugString = string.Empty;

		// Matches a slash, digits, then one or more slash-prefixed word segments anywhere in the
		// string, since IsMatch does not require a full match.
		System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"\/\d+(\/\w+)+");

		System.Text.StringBuilder aarString = new System.Text.StringBuilder();

		// Reads the ID from the object named BellemexCube, or from this instance when there is none.
		GameObject skyPanel = GameObject.Find("BellemexCube");

		string adUnitString = (skyPanel ? skyPanel.GetComponent<CubeSettings>() : this).NativeAdUnitId;

		if(!rx.IsMatch(adUnitString))
		{
			debugString += "✖\uFE0F Warning: You have not set your Native Ad Unit ID properly.\n";
		}


		int count_aar_files = 0;
		int support_v4_count = 0;
		int play_services_count = 0;

		foreach (var file in System.IO.Directory.GetFiles("Assets/Plugins/Android/"))
		{
			// GetFiles lists only the folder's top-level files; any name containing .meta is
			// skipped and not counted.
			if(file.Contains(".meta"))
			{
				continue;
			}

			count_aar_files++;

			string fileName = System.IO.Path.GetFileName(file);
			if(fileName == "exoplayer-r.1.5.8.aar" || fileName == @"notificationservice-debug.aar")
			{
				debugString += "✖\uFE0F Warning: Please delete: " + file + "\n";
			}

			if(file.Contains("support-v4"))
			{
				support_v4_count++;
			}

			if(file.Contains("play-services"))
			{
				play_services_count++;
			}

			aarString.Append(file);

		}

		if(support_v4_count > 1)
		{
			debugString += "✖\uFE0F Warning: Multiple support-v4 files might be present. Please delete older versions \n";
		}

		// The warning needs more than ten matches; exactly ten passes silently.
		if(play_services_count > 10)
		{
			debugString += "✖\uFE0F Warning: You may have duplicate play-services files. Please check your Plugins/Android folder. \n";
		}

	
		debugString += "\n#### Extra info for debugging. Please send back for additional help. #### \n";
		debugString += "AAR files:" + count_aar_files + "\n";
		debugString += "Play services files: " + play_services_count + "\n";
		debugString += aarString;



	}




}
