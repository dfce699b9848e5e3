using UnityEngine;

public class SwitchGameObjects : MonoBehaviour {
	public GameObject[] onObjects;
	public GameObject[] offObjects;

	// true shows onObjects and hides offObjects; false the other way round.
	public void ChangeState (bool state) {
		for (int i = 0; i < onObjects.Length; i++) {
			onObjects[i].SetActive(state);
		}
		for (int i = 0; i < offObjects.Length; i++) {
			offObjects[i].SetActive(!state);
		}
	}
}
