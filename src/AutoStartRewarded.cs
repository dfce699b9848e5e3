/*
 * Enters the VideoCubeMode on this object once, on the first Update.
 */
using UnityEngine;

public class AutoStartRewarded : MonoBehaviour {

	bool mustStart = true;

	void Update () {
		if(mustStart)
		{
			GetComponent<VideoCubeMode>().Enter();
			mustStart = false;
		}
	}

}
