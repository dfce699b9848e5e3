// Stand-in for the Appodeal ad SDK: logs the ad it would show.
using UnityEngine;

public class Appodeal {
	public const int INTERSTITIAL = 3;
	public const int SKIPPABLE_VIDEO = 2;

	public static bool show (int adTypes) {
		Debug.Log(adTypes == SKIPPABLE_VIDEO ? "Appodeal: show skippable video" : "Appodeal: show interstitial");
		return true;
	}
}
