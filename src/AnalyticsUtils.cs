/*
 * Each static method builds a new string-keyed dictionary of parameters and sends it as one named
 * custom event through Unity Analytics. No state is kept between calls, so the methods can be
 * called in any order and each call sends one event.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;



public static class AnalyticsUtils
{
    public static void LevelStart(string levelName)
    {
        string eventName = "level_start";
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("level", levelName);
        Analytics.CustomEvent(eventName, dict);
    }

    /// <summary>
    /// All five values go out in a single event, and each value is read by its key, so the order in
    /// which they are added does not matter.
    /// </summary>
    public static void LevelComplete(string levelName, int collectors, int time, int lives, int achievements)
    {
        string eventName = "level_complete";
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("level", levelName);
        dict.Add("achievements", achievements);
        dict.Add("collectors", collectors);
        dict.Add("time", time);
        dict.Add("lives", lives);
        Analytics.CustomEvent(eventName, dict);
    }

    public static void LevelFail(string levelName)
    {
        string eventName = "level_fail";
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("level", levelName);
        Analytics.CustomEvent(eventName, dict);
    }

    public static void AverageFPS(string levelName, float fps, bool safeFpsMode)
    {
        // The frame-rate mode goes into the event name rather than into a parameter: true sends
        // "FPS_30" and false sends "FPS_60", so averages from the two modes land in separate
        // events.
        string eventName = safeFpsMode ? "FPS_30" : "FPS_60";
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("avg", fps);
        dict.Add("level", levelName);
        Analytics.CustomEvent(eventName, dict);
    }

    public static void Screen(string title)
    {
        string eventName = "screen";
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("title", title);
        Analytics.CustomEvent(eventName, dict);
    }

    /// <summary>
    /// AddStarted, AddFinished and AddSuggest differ only in their event name, and each sends lang
    /// as its only parameter.
    /// </summary>
    public static void AddStarted(string lang)
    {
        string eventName = "AddStarted";
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("lang", lang);
        Analytics.CustomEvent(eventName, dict);
    }

    public static void AddFinished(string lang)
    {
        string eventName = "AddFinished";
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("lang", lang);
        Analytics.CustomEvent(eventName, dict);
    }

    public static void AddSuggest(string lang)
    {
        string eventName = "AddSuggest";
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("lang", lang);
        Analytics.CustomEvent(eventName, dict);
    }

    public static void SocialShare()
    {
        // The dictionary stays empty, so this event carries no parameters.
        string eventName = "social_share";
        Dictionary<string, object> dict = new Dictionary<string, object>();
        Analytics.CustomEvent(eventName, dict);
    }
}
