using UnityEngine.Advertisements;

/// <summary>
/// Interstitial after deaths, following the revenue model: a deaths before the first, b deaths
/// between two, at most c per session.
/// </summary>
public static class AdUtils
{
    public static bool JUST_DIED;

    private static int a = 2;
    private static int b = 3;
    private static int c = 5;

    // Session counters.
    private static int deaths;
    private static int shown;
    private static int deathsAtLastShow;

    public static void SetAddMode(int deathsFirst, int deathsBetween, int maxShown) {
        a = deathsFirst;
        b = deathsBetween;
        c = maxShown;
    }

    public static void showInterstitialStatic() {
        if (!JUST_DIED) return;
        JUST_DIED = false;
        deaths++;

        bool due = shown == 0 ? deaths >= a : deaths - deathsAtLastShow >= b;
        if (Config.AD_MOB && !LevelConfig.IsActualNotElegibleForAds() && shown < c && due
            && Advertisement.IsReady("video")) {
            Advertisement.Show("video");
            shown++;
            deathsAtLastShow = deaths;
        }
    }
}
