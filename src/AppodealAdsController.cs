/*
 * Shows an Appodeal skippable video or interstitial unless any no-ads pack is owned, then
 * optionally the Play Games leaderboard or achievements; ShowVRAds records the current scene and
 * loads the 360 interstitial scene.
 */
using UnityEngine;

public class AppodealAdsController : MonoBehaviour {
	public static void ShowIterstitial (bool isVideo, bool showLeaderboard, bool showAchievements) {
		if (!Soomla.Store.Battle360VR.StoreManager.NoAdsBought) {
			if (isVideo) {
				Appodeal.show(Appodeal.SKIPPABLE_VIDEO);
			} else {
				Appodeal.show(Appodeal.INTERSTITIAL);
			}
		}
		if (showLeaderboard) PlayServicesManager.ShowLeaderboard();
		if (showAchievements) PlayServicesManager.ShowAchievements();
	}

	// The 360 interstitial scene comes back here when done.
	public static void ShowVRAds () {
		InterstitialAdData.ReturnScene = Application.loadedLevelName;
		Application.LoadLevel("InterstitialScene");
	}
}
