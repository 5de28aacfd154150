using UnityEngine.Advertisements;

/// <summary>
/// Interstitial after deaths, following the revenue model: deaths before the first, deaths
/// between two, and a cap per session.
/// </summary>
public static class AdUtils
{
    public static bool JUST_DIED;

    private static int deathsBeforeFirst = 2;
    private static int deathsBetweenShows = 3;
    private static int maxShownPerSession = 5;

    // Session counters.
    private static int deaths;
    private static int shown;
    private static int deathsAtLastShow;

    public static void SetAddMode(int deathsFirst, int deathsBetween, int maxShown) {
        deathsBeforeFirst = deathsFirst;
        deathsBetweenShows = deathsBetween;
        maxShownPerSession = maxShown;
    }

    public static void showInterstitialStatic() {
        if (!JUST_DIED) return;
        JUST_DIED = false;
        deaths++;

        bool due = shown == 0 ? deaths >= deathsBeforeFirst : deaths - deathsAtLastShow >= deathsBetweenShows;
        if (Config.AD_MOB && !LevelConfig.IsActualNotElegibleForAds() && shown < maxShownPerSession && due
            && Advertisement.IsReady("video")) {
            Advertisement.Show("video");
            shown++;
            deathsAtLastShow = deaths;
        }
    }
}
