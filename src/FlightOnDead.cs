using UnityEngine;

public class FlightOnDead : MonoBehaviour {
	// Going inactive hands the object back to its pool.
	public virtual void OnDead (GameObject killer) {
		gameObject.SetActive(false);
	}
}
