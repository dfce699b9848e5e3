/*
 * Leaves the interstitial by loading whatever scene InterstitialAdData.ReturnScene names.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InterstitialConfig : MonoBehaviour {

	public void ExitInterstitial()
	{
		SceneManager.LoadScene(InterstitialAdData.ReturnScene);
	}
}
