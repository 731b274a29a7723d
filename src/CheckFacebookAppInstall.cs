using UnityEngine;

/// <summary>
/// Asks Android's package manager whether an app is installed.
/// </summary>
public static class CheckFacebookAppInstall
{
    public static bool checkPackageAppIsPresent(string package)
    {
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        // No launch intent means that the package is not installed.
        return packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", package) != null;
    }
}
