using UnityEngine;

/// <summary>
/// The scene the interstitial returns to.
/// </summary>
public static class InterstitialAdData {
	public static string ReturnScene = "InterstitialDemoScene";
}
