// Stand-in for the iOS native sharing plug-in on a device: keeps each post and answers at once
// with the callback message to the named object.
using System.Collections.Generic;
using UnityEngine;

public static class iOS_PostToServices
{
    public class Post
    {
        public string service;
        public string message;
        public string url;
        public Texture2D image;
    }

    /// <summary>Every post so far; service is the call used, "Tweet" or "PostToFacebook".</summary>
    public static List<Post> posts = new List<Post>();

    public static bool Tweet(string message, string url, Texture2D image, string objectName, string callbackMethod)
    {
        return Share("Tweet", message, url, image, objectName, callbackMethod);
    }

    public static bool PostToFacebook(string message, string url, Texture2D image, string objectName, string callbackMethod)
    {
        return Share("PostToFacebook", message, url, image, objectName, callbackMethod);
    }

    private static bool Share(string service, string message, string url, Texture2D image, string objectName, string callbackMethod)
    {
        posts.Add(new Post { service = service, message = message, url = url, image = image });
        GameObject target = GameObject.Find(objectName);
        if (target != null)
        {
            target.SendMessage(callbackMethod);
        }
        return true;
    }

    public static void Reset()
    {
        posts.Clear();
    }
}
