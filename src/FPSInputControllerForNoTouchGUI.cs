/*
 * Moves the object forward at speed units per second, only while autowalk is 1.
 */
using UnityEngine;

public class FPSInputControllerForNoTouchGUI : MonoBehaviour {
	// 1 walks forward on its own.
	public int autowalk = 0;
	public float speed = 2f;

	void Update () {
		if (autowalk == 1) {
			transform.position = transform.position + transform.forward * speed * Time.deltaTime;
		}
	}
}
