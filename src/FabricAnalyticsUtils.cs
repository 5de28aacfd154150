using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Extra-life ad events, tagged with the device language, and the old-version report.
/// </summary>
public static class FabricAnalyticsUtils
{
    public static void AddStartedExtraLife() {
        AnalyticsUtils.AddStarted(Application.systemLanguage.ToString());
    }

    public static void AddFinishedExtraLife() {
        AnalyticsUtils.AddFinished(Application.systemLanguage.ToString());
    }

    /// <summary>
    /// A build past Config.SECURITY_EXP_TIME is being played.
    /// </summary>
    public static void AndroidOldVersion() {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("exp", Config.SECURITY_EXP_TIME);
        Analytics.CustomEvent("android_old_version", dict);
    }
}
