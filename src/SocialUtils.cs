/*
 * Shares a result message and link from the end screen. The iOS paths hide the end menu, wait for
 * the frame to finish, take a screenshot and hand it to a native posting call. The Android public
 * entry shares text only through a system chooser. The message is static and shared by all
 * instances, so SetWinMessage or SetDieMessage must run before a share.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;


public class SocialUtils : MonoBehaviour
{
    string url = "http://play.google.com/store/apps/details?id=com.eltenia.astra";
    /// <summary>
    /// Stays empty until SetWinMessage or SetDieMessage is called, and the last call wins.
    /// </summary>
    static string message = string.Empty;

    IEnumerator ShareTweetC()
    {
        ShowMenu(false);
        // The screenshot must be taken after rendering finishes, and waiting here also keeps the
        // menu hidden a line above out of the captured frame.
        yield return new WaitForEndOfFrame();
        Texture2D imageTex2D = ScreenCapture.CaptureScreenshotAsTexture();

        bool succeed = iOS_PostToServices.Tweet(message, url, imageTex2D, gameObject.name, "ShowMenu");
        Debug.Log("Tweet: " + message);

        // On a false return the menu is shown again right away; on success it stays hidden, and
        // restoring it is left to whatever uses the object name and the "ShowMenu" method name
        // passed in.
        if (!succeed)
        {
            ShowMenu();
        }
    }

    IEnumerator ShareFaceC()
    {
        ShowMenu(false);
        yield return new WaitForEndOfFrame();
        Texture2D imageTex2D = ScreenCapture.CaptureScreenshotAsTexture();

        bool succeed = iOS_PostToServices.PostToFacebook(message, url, imageTex2D, gameObject.name, "ShowMenu");
        Debug.Log("Facebook: " + message);
        if (!succeed)
        {
            ShowMenu();
        }
    }

    IEnumerator ShareAndroidC()
    {
        
        ShowMenu(false);
        yield return new WaitForEndOfFrame();
        Texture2D imageTex2D = ScreenCapture.CaptureScreenshotAsTexture();

        SocialShareAndroid(message, url, imageTex2D);

        Debug.Log("Android: " + message);
        
        // The menu is restored straight after the chooser starts, since no result comes back from
        // it.
        ShowMenu();
    }

    void ShareAndroidNoImage()
    {
        ShowMenu(false);
        SocialShareAndroidNoImage(message, url);
        AnalyticsUtils.SocialShare();
        Debug.Log("Android: " + message);

        ShowMenu();
    }

    public void Twittear()
    {
        // The coroutine is started by name, so renaming ShareTweetC without updating this string
        // stops the share silently.
        StartCoroutine("ShareTweetC");
    }

    public void Facebook()
    {
        StartCoroutine("ShareFaceC");
    }

    public void ShareAndroid()
    {
        // Uses the text-only path, so no screenshot is taken or written to disk.
        ShareAndroidNoImage();
    }

    void ShowMenu()
    {
        ShowMenu(true);
    }

    void ShowMenu(bool show)
    {
        // Toggles the first child rather than the tagged object, so the tagged object stays active
        // and FindGameObjectWithTag, which finds only active objects, can still find it next time.
        // With no tagged object this throws.
        Transform endMenu = GameObject.FindGameObjectWithTag(Tag.END_MENU).transform.GetChild(0);
        endMenu.gameObject.SetActive(show);
    }

    /// <summary>
    /// Example: 0 stars gives the "completed" text, 1 gives "1 laurel wreath", and 3 gives "3
    /// laurel wreaths".
    /// </summary>
    public static void SetWinMessage(string levelName, int stars)
    {
        if (stars == 0)
        {
            message = "I have completed level " + levelName + "! #Astrå @ElteNia";
        }
        else
        {
            string s = stars > 1 ? "s" : string.Empty;
            message = "I got " + stars + " laurel wreath" + s +" on level " + levelName + "! #Astrå @ElteNia";
        }
    }

    public static void SetDieMessage(string levelName)
    {
        message = "I lost with style on level " + levelName + ". #Astrå @ElteNia";
    }

    /// <summary>
    /// Writes the screenshot as a PNG into persistent storage, points a file URI at it, and sends
    /// it with the text through an ACTION_SEND chooser started from Unity's current activity.
    /// </summary>
    public static void SocialShareAndroid(string message, string url, Texture2D imageTex2D)
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

        byte[] imageData = imageTex2D.EncodeToPNG();

        // The timestamp has one-second resolution, so two shares in the same second write to the
        // same file, and older files are never deleted here.
        var encoded = Path.Combine(Application.persistentDataPath, DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");

        File.WriteAllBytes(encoded, imageData);

        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + encoded);

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Astrå");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Astrå");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message + " " + url);
        intentObject.Call<AndroidJavaObject>("setType", "image/png");

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", jChooser);
    }

    /// <summary>
    /// Builds the same intent as SocialShareAndroid but without a stream, typed as plain text.
    /// </summary>
    public static void SocialShareAndroidNoImage(string message, string url)
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Astrå");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Astrå");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message + " " + url);
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", jChooser);
    }
}
