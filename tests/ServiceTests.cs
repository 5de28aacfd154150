/*
 * Tests for cloud save, social sharing, analytics events, movement constants and status
 * predicates, localized ad texts and interstitial ads. Each test builds objects with the GameTest
 * helpers Obj and Add, then drives the component or static helper. It reads back what the fakes
 * record: PlayerPrefs, iCloudManager.store, posted messages, Analytics.events, Advertisement.shown
 * and Debug.errors. Work that runs on a later frame, such as dialog answers and menu re-showing,
 * is only checked after Engine.Step.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using Xunit;

public class ServiceTests : GameTest
{
    /// <summary>
    /// Two keys per level, for the normal and Easy star counts; a level "J22" yields "J22_stars"
    /// and "J22_starsEasy".
    /// </summary>
    static string[] StarKeys()
    {
        return LevelConfig.GetAllLevels().SelectMany(l => new[] { l + "_stars", l + "_starsEasy" }).ToArray();
    }

    [Fact]
    public void CloudSaveBacksUpSyncsEveryKeyAndDeletesOnlyOnYes()
    {
        string[] keys = StarKeys();
        foreach (string k in keys) PlayerPrefs.SetInt(k, 1);
        // The distinct value 2 shows that the stored number itself, not a fixed 1, reaches the
        // cloud.
        PlayerPrefs.SetInt("Intro_starsEasy", 2);
        // Adding the component is enough to trigger the backup copy under "backup_" plus the key
        // and the upload to the cloud store.
        iCloudUtils cloud = Add<iCloudUtils>("Cloud");
        Assert.All(keys, k => Assert.True(PlayerPrefs.GetInt("backup_" + k) == 1 && iCloudManager.store[k] == 1));
        Assert.Equal(2f, iCloudManager.store["Intro_starsEasy"]);
        // A change pushed from another device overwrites the local PlayerPrefs value.
        iCloudManager.ChangeFromOtherDevice("J22_starsEasy", 3);
        Assert.Equal(3, PlayerPrefs.GetInt("J22_starsEasy"));

        // Adds the local and cloud values over all keys, so an unchanged total shows nothing was
        // cleared.
        int Sum() => keys.Sum(k => PlayerPrefs.GetInt(k) + (int)iCloudManager.store[k]);
        int before = Sum();
        // With the default dialog answer, the call only raises the confirmation dialog, and after
        // a step every value is untouched.
        cloud.DeleteCloudData();
        Engine.Step();
        Assert.Equal("Reset Game Progress", IOSDialog.lastTitle);
        Assert.Equal(before, Sum());
        IOSDialog.answer = IOSDialogResult.YES;
        // Even with YES preset, clearing waits for the next step; then every key reads -1 both
        // locally and in the cloud.
        cloud.DeleteCloudData();
        Assert.Equal(before, Sum());
        Engine.Step();
        Assert.All(keys, k => Assert.True(PlayerPrefs.GetInt(k) == -1 && iCloudManager.store[k] == -1));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void CloudMergeKeepsTheHigherValueEachWay()
    {
        // The four levels cover the merge cases: cloud higher, local higher, equal, and local -1
        // with no cloud entry. The cloud's 2.6 comes back locally as 3.
        PlayerPrefs.SetInt("LevelC4_stars", 1);
        iCloudManager.store["LevelC4_stars"] = 2.6f;
        PlayerPrefs.SetInt("LevelC1_stars", 3);
        iCloudManager.store["LevelC1_stars"] = 1;
        PlayerPrefs.SetInt("LevelC3_stars", 2);
        iCloudManager.store["LevelC3_stars"] = 2;
        PlayerPrefs.SetInt("LevelC2_stars", -1);
        Add<iCloudUtils>("Cloud");
        Assert.Equal(3, PlayerPrefs.GetInt("LevelC4_stars"));
        Assert.Equal(3f, iCloudManager.store["LevelC1_stars"]);
        // Equal values produce no log line for that key, and a local -1 is never uploaded.
        Assert.DoesNotContain(Debug.logs, l => l.Contains("LevelC3_stars -"));
        Assert.False(iCloudManager.store.ContainsKey("LevelC2_stars"));
    }

    [Fact]
    public void SharingHidesTheMenuPostsWithTheLinkAndShowsItAgain()
    {
        // The menu that sharing hides is the Panel child of the END_MENU-tagged object.
        GameObject menu = Obj("Panel", Obj("EndMenu", tag: Tag.END_MENU).transform);
        SocialUtils social = Add<SocialUtils>("Share");
        SocialUtils.SetWinMessage("X", 2);
        social.Twittear();
        Assert.False(menu.activeSelf);
        Engine.Step();
        Assert.True(menu.activeSelf);
        SocialUtils.SetDieMessage("Y");
        social.Facebook();
        Assert.False(menu.activeSelf);
        Engine.Step();
        Assert.True(menu.activeSelf);
        Assert.Equal(new[] { "Tweet I got 2 laurel wreaths on level X!", "PostToFacebook I lost with style on level Y." },
            iOS_PostToServices.posts.Select(p => p.service + " " + p.message.Substring(0, p.message.IndexOf(" #"))));
        string link = iOS_PostToServices.posts[0].url;
        // Both posts carry the same store link and an image.
        Assert.All(iOS_PostToServices.posts, p => Assert.True(p.url == link && link.StartsWith("http://play.google.com/store/apps/details?id=") && p.image != null));

        SocialUtils.SetWinMessage("Z", 0);
        // The Android path never hides the menu. It starts exactly one SEND intent with plain text
        // that ends in the same link.
        social.ShareAndroid();
        Assert.True(menu.activeSelf);
        AndroidJavaObject intent = Assert.Single(AndroidJavaObject.startedActivities).intent;
        string text = (string)intent.extras["android.intent.extra.TEXT"];
        Assert.Equal(("android.intent.action.SEND", "text/plain"), (intent.action, intent.type));
        Assert.True(text.StartsWith("I have completed level Z! #") && text.EndsWith(" " + link));
        // Only the Android share logs an analytics event here.
        Assert.Equal("social_share", Assert.Single(Analytics.events).Key);
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void AnalyticsEventsCarryTheirNamesAndParameters()
    {
        // The Fabric extra-life events report this system language by its enum name, while
        // AddSuggest passes its argument through.
        Application.systemLanguage = SystemLanguage.Spanish;
        AnalyticsUtils.LevelStart("L");
        AnalyticsUtils.LevelComplete("L", 1, 2, 3, 4);
        AnalyticsUtils.LevelFail("L");
        AnalyticsUtils.AverageFPS("L", 30, true);
        AnalyticsUtils.AverageFPS("L", 60, false);
        AnalyticsUtils.Screen("T");
        AnalyticsUtils.AddSuggest("es");
        AnalyticsUtils.SocialShare();
        FabricAnalyticsUtils.AddStartedExtraLife();
        FabricAnalyticsUtils.AddFinishedExtraLife();
        FabricAnalyticsUtils.AndroidOldVersion();
        // Each event is flattened to its name followed by key=value pairs in recorded order.
        // LevelComplete("L", 1, 2, 3, 4) thus maps to collectors=1, time=2, lives=3 and
        // achievements=4.
        Assert.Equal(new[] { "level_start level=L", "level_complete level=L achievements=4 collectors=1 time=2 lives=3", "level_fail level=L",
            "FPS_30 avg=30 level=L", "FPS_60 avg=60 level=L", "screen title=T", "AddSuggest lang=es", "social_share",
            "AddStarted lang=Spanish", "AddFinished lang=Spanish", "android_old_version exp=" + Config.SECURITY_EXP_TIME },
            Analytics.events.Select(e => string.Join(" ", e.Value.Select(p => p.Key + "=" + p.Value).Prepend(e.Key))));
    }

    [Fact]
    public void MovementValuesAndStatusPredicatesFollowTheirComments()
    {
        float[] got = { Constants.GetMovementForce(false), Constants.GetMovementForce(true), Constants.GetJumpForce(false), Constants.GetJumpForce(true),
            Constants.GetFlyForce(false), Constants.GetFlyForce(true), Constants.GetMaxVelocity(PStatus.SPACE, false), Constants.GetMaxVelocity(PStatus.ATMOSPHERE, true),
            Constants.GetMaxVelocity(PStatus.PLANET, false), Constants.GetMaxVelocity(PStatus.JUMP, true), Constants.GetMaxVelocityAcelerate(false), Constants.GetMaxVelocityAcelerate(true) };
        // Values are rounded to three places to absorb float error; the true variants differ, for
        // example movement 1600 against 2080.
        Assert.Equal(new[] { 1600, 2080, 18, 21.6, 45, 12, 40, 40, 22, 33, 13, 11 }, got.Select(v => System.Math.Round(v, 3)));

        // Each status becomes nine flag digits plus its animation number, listed in enum
        // declaration order.
        string B(bool b) => b ? "1" : "0";
        // Per status: friction (initJump, none), over surface, movement (out of, in massive), in planet, flying, static, dead, animation.
        Assert.Equal(new[] { "0011110000", "0011110002", "0000010005", "0100110002", "0100110002", "0000001001", "1100001002",
            "0000000102", "0000000103", "0000000104", "0000000116" },
            System.Enum.GetValues<PStatus>().Select(s => B(s.IsAffectedByAtmFriction(true)) + B(s.IsAffectedByAtmFriction()) + B(s.IsOverPlanetSurface())
                + B(s.IsAffectedByMovementForce(false)) + B(s.IsAffectedByMovementForce(true)) + B(s.IsInPlanet()) + B(s.IsFlying())
                + B(s.IsStatic()) + B(s.IsDead()) + s.GetAnimation()));

        GameObject planet = Obj("Planet"), other = Obj("Other");
        // The surface check with a collision passes only when the hit object is the given planet
        // and the status allows it; JUMP fails even on the planet.
        Assert.True(PStatus.ROLL.IsOverPlanetSurface(new Collision(planet, Vector3.zero), planet.transform));
        Assert.False(PStatus.PLANET.IsOverPlanetSurface(new Collision(other, Vector3.zero), planet.transform));
        Assert.False(PStatus.JUMP.IsOverPlanetSurface(new Collision(planet, Vector3.zero), planet.transform));
        // The PLANET row above shows not dead, but once an object named "Casco(Clone)" exists it
        // reports dead.
        Obj("Casco(Clone)");
        Assert.True(PStatus.PLANET.IsDead());
    }

    [Fact]
    public void AdTextsFollowTheLanguageWithEnglishFallback()
    {
        string[] en = { "WAIT", "WATCH AN AD", "0" };
        Assert.Equal(new[] { "ESPERA", "VER UN ANUNCIO", "20" }, LocalizedAdsDic.GetAdsLocalized(SystemLanguage.Spanish.ToString()));
        // Portuguese goes through the Mock lookup, while German falls back to the English texts.
        Assert.Equal(new[] { "ESPERA", "VER UM ANÚNCIO", "20" }, LocalizedAdsDic.GetAdsLocalizedMock(SystemLanguage.Portuguese.ToString()));
        Assert.Equal(en, LocalizedAdsDic.GetAdsLocalized(SystemLanguage.English.ToString()));
        Assert.Equal(en, LocalizedAdsDic.GetAdsLocalized(SystemLanguage.German.ToString()));
    }

    [Fact]
    public void InterstitialsFollowTheRevenueModelAndSkipExcludedLevels()
    {
        // Simulates n deaths and appends the number of ads each one showed, turning the schedule
        // into a digit string.
        string Die(int n)
        {
            string s = "";
            for (int i = 0; i < n; i++)
            {
                int before = Advertisement.shown.Count;
                AdUtils.JUST_DIED = true;
                AdUtils.showInterstitialStatic();
                s += Advertisement.shown.Count - before;
            }
            return s;
        }
        LevelConfig.LoadLevel("J22");
        AdUtils.JUST_DIED = false;
        AdUtils.showInterstitialStatic();
        // Defaults a=2, b=3, c=5.
        Assert.Equal("01001001001001000", Die(17));
        GameData.SetAddMode(1, 2, 7);
        GameData.InitAddMode();
        LevelConfig.LoadLevel("LevelM1");
        // A death on LevelM1 shows no ad under the new mode, while J21 follows the pattern
        // "10100".
        Assert.Equal("0", Die(1));
        LevelConfig.LoadLevel("J21");
        Assert.Equal("10100", Die(5));
        // Every interstitial shown uses the "video" placement.
        Assert.All(Advertisement.shown, p => Assert.Equal("video", p));
    }
}
