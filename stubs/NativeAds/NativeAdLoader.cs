// Stand-in for the native-ad network SDK: answers a request on a later frame, as the plugin
// calls back on the main thread. Well-formed unit ids get blank placeholder textures.
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class NativeAdLoader : MonoBehaviour {
	private string adUnitId;
	private Action<NativeAd> onLoaded;
	private Action onFailed;
	private bool answered;

	public static void Request (string adUnitId, Action<NativeAd> onLoaded, Action onFailed) {
		Debug.Log("NativeAdLoader: request " + adUnitId);
		NativeAdLoader loader = new GameObject("NativeAdLoader").AddComponent<NativeAdLoader>();
		loader.adUnitId = adUnitId;
		loader.onLoaded = onLoaded;
		loader.onFailed = onFailed;
	}

	void Update () {
		if (answered) return;
		answered = true;
		Destroy(gameObject);
		if (adUnitId != null && Regex.IsMatch(adUnitId, @"^/\d+(/\w+)+$")) {
			NativeAd ad = new NativeAd();
			ad.frontTexture = new Texture2D(1024, 512);
			ad.sideTexture = new Texture2D(512, 512);
			ad.topTexture = new Texture2D(512, 256);
			if (onLoaded != null) onLoaded(ad);
		} else {
			Debug.Log("NativeAdLoader: no fill for " + adUnitId);
			if (onFailed != null) onFailed();
		}
	}
}
