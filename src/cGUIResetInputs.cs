using UnityEngine;

public class cGUIResetInputs : MonoBehaviour {
	// True while cInput waits for a new key.
	public bool IsChanging () {
		return cInput.scanning;
	}
}
