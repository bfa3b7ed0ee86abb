/*
 * Describes one listed app and acts on it through Android Java interop. It can check whether the
 * app's package is installed, launch it, or open its store page or web URL. The activity and
 * package manager are fetched once and cached in static fields shared by every instance. Every
 * action first checks for an empty package name or URL and throws ArgumentNullException if it
 * finds one.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

public class Extend_App
{
    public string name;
    public string packageName;
    public string icon;
    public string url;

    /// <summary>
    /// Filled on first use through UnityPlayer.currentActivity and getPackageManager, and reused
    /// afterwards.
    /// </summary>
    static AndroidJavaObject currentActivity = null;
    static AndroidJavaObject packageManager = null;

    AndroidJavaObject GetPackageManager()
    {
        if (packageManager == null)
        {
            var activity = GetCurrentActivity();
            packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
        }
        return packageManager;
    }

    AndroidJavaObject GetCurrentActivity()
    {
        if (currentActivity == null)
        {
            var player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
        }
        return currentActivity;
    }

    /// <summary>
    /// Asks the package manager for the package info. Android throws when the package is missing,
    /// and that or any other interop failure is caught and reported as false.
    /// </summary>
    public bool isInstalled
    {
        get
        {
            if (string.IsNullOrEmpty(packageName))
                throw new ArgumentNullException();
            try
            {
                var packageManager = GetPackageManager();
                var managerClass = new AndroidJavaClass("android/app/ApplicationPackageManager");
                var packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, managerClass.GetStatic<int>("GET_ACTIVITIES"));
                if (packageInfo != null)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Gets the package's launch intent and starts it from the current activity. Any failure
    /// propagates to the caller.
    /// </summary>
    public void Open()
    {
        if (string.IsNullOrEmpty(packageName))
            throw new ArgumentNullException();
        try
        {
            var activity = GetCurrentActivity();
            var packageManager = GetPackageManager();
            var intent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", packageName);
            activity.Call("startActivity", intent);
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    public void GetFromStore()
    {
        if (string.IsNullOrEmpty(packageName))
            throw new ArgumentNullException();
        try
        {
            var activity = GetCurrentActivity();
            var uriClass = new AndroidJavaClass("android.net.Uri");
            var uri = uriClass.CallStatic<AndroidJavaObject>("parse", "market://details?id=" + packageName);
            var intentClass = new AndroidJavaClass("android.content.Intent");
            var intent = new AndroidJavaObject("android.content.Intent", intentClass.GetStatic<string>("ACTION_VIEW"), uri);
            activity.Call("startActivity", intent);
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    public void GetFromUrl()
    {
        if (string.IsNullOrEmpty(url))
            throw new ArgumentNullException();
        try
        {
            var activity = GetCurrentActivity();
            var uriClass = new AndroidJavaClass("android.net.Uri");
            var uri = uriClass.CallStatic<AndroidJavaObject>("parse", url);
            var intentClass = new AndroidJavaClass("android.content.Intent");
            var intent = new AndroidJavaObject("android.content.Intent", intentClass.GetStatic<string>("ACTION_VIEW"), uri);
            // CATEGORY_BROWSABLE limits the VIEW intent to apps that can be opened from a link,
            // such as browsers.
            intent.Call<AndroidJavaObject>("addCategory", intentClass.GetStatic<string>("CATEGORY_BROWSABLE"));
            activity.Call("startActivity", intent);
        }
        catch (Exception ex)
        {
            throw;
        }
    }
}
