/*
 * Stores the demo scene as the return target, then switches to the interstitial scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InterstitialVideoTest : MonoBehaviour {

    public void LoadVideoAd()
    {
        InterstitialAdData.ReturnScene = "InterstitialDemoScene";
        SceneManager.LoadScene("InterstitialScene");
    }
}
