// Stand-in for the Google VR SDK: the viewer (VR mode and distortion), logs changes.
using UnityEngine;

public class GvrViewer : MonoBehaviour {
	public enum DistortionCorrectionMethod { None, Native, Unity }

	private bool vrModeEnabled = true;
	private DistortionCorrectionMethod distortionCorrection;

	public static GvrViewer Instance {
		get { return FindObjectOfType(typeof(GvrViewer)) as GvrViewer; }
	}

	public bool VRModeEnabled {
		get { return vrModeEnabled; }
		set {
			vrModeEnabled = value;
			Debug.Log("GvrViewer: VRModeEnabled = " + value);
		}
	}

	public DistortionCorrectionMethod DistortionCorrection {
		get { return distortionCorrection; }
		set {
			distortionCorrection = value;
			Debug.Log("GvrViewer: DistortionCorrection = " + value);
		}
	}
}
