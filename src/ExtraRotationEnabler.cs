using UnityEngine;

/// <summary>
/// Turns the camera with the Horizontal axis while the view is locked (no gyro look).
/// </summary>
public class ExtraRotationEnabler : MonoBehaviour {
	public float speed = 90f;

	private bool extraRotation = false;

	void Start () {
		UpdateState();
	}

	public void UpdateState () {
		extraRotation = !SettingsManager.isGyro;
	}

	void Update () {
		if (extraRotation) {
			transform.Rotate(Vector3.up, cInput.GetAxis("Horizontal") * speed * Time.deltaTime);
		}
	}
}
