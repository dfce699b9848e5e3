using UnityEngine;

public class RotateAd : MonoBehaviour {
    /// <summary>
    /// Degrees per second around the vertical axis, so one turn takes 60 seconds.
    /// </summary>
    float rotateSpeed = 6f;
    private float resetDamping = 0.05f;
    private bool isRotating = true;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // When stopped, the cube eases toward facing away from the camera, closing 5% of the gap
        // each frame.
        if (isRotating )
          transform.Rotate(Vector3.up * Time.deltaTime * rotateSpeed);
        else
            //Reset the orientation of UI when the ad reloaded
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(transform.position - Camera.main.transform.position), resetDamping );

	}
    public void stopRotation()
    {
        isRotating = false;
    }

    public void startRotation()
    {
        isRotating = true;
    }


}
