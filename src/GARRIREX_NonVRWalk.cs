using UnityEngine;

public class GARRIREX_NonVRWalk : MonoBehaviour {

	/// <summary>
	/// GARRIREX_NonVRWalk.cs
	///
	/// Ce script permet d'activer/désactiver l'autowalk du contrôleur FPS.
	///
	/// </summary>
	private static FPSInputControllerForNoTouchGUI fpsRef;
	// Use this for initialization
	void Start () {

		// Static field, so all instances share the controller found by whichever Start ran last.
		fpsRef = this.gameObject.transform.GetComponent <FPSInputControllerForNoTouchGUI>();
		
	}
	void ActivateAutoWalk ()
	{
		fpsRef.autowalk = 1;
	}
	void DeactivateAutoWalk ()
	{
		fpsRef.autowalk = 0;
	}



}
