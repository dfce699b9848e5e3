/*
 * Logs and sends a native notification carrying the product name and URL set here.
 */
using UnityEngine;

public class NotificationManager : MonoBehaviour {

	public string productName;
	public string productUrl;

	public void Notify()
	{
		Debug.Log("VR Ads: notification for " + productName);
		NativeUtils.SendNotification(productName, productUrl);
	}
}
