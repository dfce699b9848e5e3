/*
 * Static helpers that call into the Android Java layer through Unity's JNI bridge. Each Android
 * call builds a native helper object tied to the current activity. Each Java handle is disposed by
 * its using block once the call returns.
 */
using UnityEngine;

public class NativeUtils   {
      public static bool IsPackageInstalled(string packageName)
      {
        // Without Android there is no Java runtime to ask, so this reports false.
        if (Application.platform.Equals(RuntimePlatform.Android))

        {
            // The current activity is passed to the Java helper's constructor.
            using (AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity"))
            using (AndroidJavaObject myObject = new AndroidJavaObject("com.zallanor.utils.NativeUtils", currentActivity))
            {
                return myObject.Call<bool>("isPackageInstalled", packageName);
            }
        }
        return false;

      }

    public static void SendNotification(string productName,string productUrl) {
        // On other platforms the notification is skipped without any effect.
        if (Application.platform.Equals(RuntimePlatform.Android))
        {
            using (AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity"))
            using (AndroidJavaObject myObject = new AndroidJavaObject("com.zallanor.utils.NativeUtils", currentActivity))
            {
             
                myObject.Call("SendNotification",productName,productUrl);
            }
        }
    }
    public static int getAndroidSDKInt()
    {

        // The $ names the nested Java class Build.VERSION, whose static SDK_INT field holds the
        // device API level.
        using (var version = new AndroidJavaClass("android.os.Build$VERSION"))
        {
            return version.GetStatic<int>("SDK_INT");
        }
    }

}
