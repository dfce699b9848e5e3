// Stand-in for the Google VR SDK: the video player texture, logs play, pause and seeks.
using UnityEngine;

public class GvrVideoPlayerTexture : MonoBehaviour {
	private bool isPlaying;
	private long currentPosition;

	public long CurrentPosition {
		get { return currentPosition; }
		set {
			currentPosition = value;
			Debug.Log("GvrVideoPlayerTexture: CurrentPosition = " + value);
		}
	}

	public void Play () {
		isPlaying = true;
		Debug.Log("GvrVideoPlayerTexture: Play");
	}

	public void Pause () {
		isPlaying = false;
		Debug.Log("GvrVideoPlayerTexture: Pause");
	}
}
