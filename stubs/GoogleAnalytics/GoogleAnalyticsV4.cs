// Stand-in for the Google Analytics SDK: only the fields a scene sets.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {
	public string productName;
	public string bundleIdentifier;
}
