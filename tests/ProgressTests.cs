/*
 * Covers remote configuration, credits, the FPS HUD, leaderboard reporting and star bookkeeping.
 * Fetch writes a JSON document to a temporary file and serves it with MessageServer on a free
 * local port. It points ConfigurableText at that port through MESSAGE_SERVER_URL and keeps
 * stepping until the first log line appears, so the fetch tests read their results only after that
 * wait ends. The other tests write PlayerPrefs or Config values directly and then check GameData,
 * Application and the Social stubs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ProgressTests : GameTest
{
    // Serves the JSON on a free port and runs frames until ConfigurableText has handled the answer.
    static void Fetch(string json)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, json);
        // Binding to port 0 lets the system choose a free port; the probe is stopped straight away
        // so MessageServer can bind that port itself.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        MessageServer server = MessageServer.Start(port, file);
        Environment.SetEnvironmentVariable("MESSAGE_SERVER_URL", "http://127.0.0.1:" + port);
        // Clearing the logs makes the loop below wait for a line from this fetch rather than one
        // left over from earlier.
        Debug.logs.Clear();
        Add<ConfigurableText>("Conf");
        // The sleep gives the server time to answer between frames; 500 rounds of 10 milliseconds
        // cap the wait at roughly five seconds.
        for (int i = 0; i < 500 && Debug.logs.Count == 0; i++) { Engine.Step(); Thread.Sleep(10); }
        server.Stop();
        File.Delete(file);
    }

    [Fact]
    public void RemoteMessageIsStoredAndItsBannerSlidesInAndLinkOpens()
    {
        // With the system language set to Spanish, the Spanish text and rev_am_Spanish entries are
        // used instead of the default ones.
        Application.systemLanguage = SystemLanguage.Spanish;
        Config.EXTRA_LIFE = true;
        Config.EXTRA_LIFE_FIRST = false;
        Fetch("{\"default\":\"Hello all\",\"Spanish\":\"Hola a todos\",\"probability\":\"100\",\"link\":\"http://x.example/go\"," +
            "\"prefix1\":\"p1\",\"prefix2\":\"p2\",\"extraLife\":\"false\",\"extraLifeFirst\":\"true\",\"rev_am_Spanish\":\"2,4,6\",\"rev_am_default\":\"7,7,7\"}");
        // The stored banner is the message, the probability and the link.
        Assert.Equal(new[] { "Hola a todos", "100", "http://x.example/go" }, GameData.GetConfigurableBanner());
        Assert.Equal("p1p2", PlayerPrefs.GetString("prefix1") + PlayerPrefs.GetString("prefix2"));
        Assert.False(Config.EXTRA_LIFE);
        Assert.True(Config.EXTRA_LIFE_FIRST);
        // The three stored ints are packed as hundreds, tens and units: "2,4,6" becomes 246, and
        // the default "7,7,7" is not used.
        Assert.Equal(246, PlayerPrefs.GetInt("addModeA") * 100 + PlayerPrefs.GetInt("addModeB") * 10 + PlayerPrefs.GetInt("addModeC"));

        GameData.StoreStars("LevelC4", 2, 10);
        Config.animacionBotones = true;
        GameObject banner = new GameObject("Banner", typeof(RectTransform), typeof(GetConfigurableText));
        Text text = Add<Text>("Text", banner.transform);
        Run(2f);
        Assert.Equal("Hola a todos", text.text);
        // After two seconds the banner has slid to a y between -43 and -40.
        Assert.InRange(((RectTransform)banner.transform).anchoredPosition.y, -43f, -40f);
        Add<MenuButton>("Link").ClickOnLink();
        Assert.Equal(new[] { "http://x.example/go" }, Application.openedURLs);
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void BadProbabilityStopsTheRestAndInvalidJsonKeepsEarlierValues()
    {
        // "many" is not a number, so the banner keeps its text but gets probability "0" and an
        // empty link, and no addModeA value is stored.
        Fetch("{\"default\":\"Hello all\",\"probability\":\"many\",\"link\":\"http://x.example/go\",\"rev_am_default\":\"1,1,1\"}");
        Assert.Equal(new[] { "Hello all", "0", "" }, GameData.GetConfigurableBanner());
        Assert.False(PlayerPrefs.HasKey("addModeA"));
        // Malformed JSON logs "Invalid JSON" and keeps the confText stored by the previous fetch.
        Fetch("{\"default\": oops");
        Assert.Contains("Invalid JSON", Debug.logs);
        Assert.Equal("Hello all", PlayerPrefs.GetString("confText"));
    }

    [Fact]
    public void CreditsShowOnTheMatchingScreenAndPayForReloads()
    {
        Common();
        // At 300 dpi the phone image is shown and the tablet one hidden; the starting credit count
        // of 5 is displayed.
        Screen.dpi = 300;
        GameObject tablet = Obj("CreditsImageT"), phone = Obj("CreditsImageP");
        foreach (GameObject g in new[] { tablet, phone }) { Add<Text>("Text", g.transform); g.AddComponent<CreditsMap>(); }
        Text shown = phone.transform.GetChild(0).GetComponent<Text>();
        GameData.InitCredits();
        Engine.Step();
        Assert.False(tablet.activeSelf);
        Assert.Equal("5", shown.text);

        MenuButton button = Add<MenuButton>("Retry");
        GameObject popup = Hidden("Popup", Obj("CreditsPopupParent").transform);
        Text wait = Add<Text>("WaitText", popup.transform), ad = Add<Text>("AdText", popup.transform);
        Application.systemLanguage = SystemLanguage.Spanish;
        string level = LevelConfig.GetInternalLevelName();
        PlayerPrefs.SetInt("credits", 0);
        // With 0 credits, the retry opens the popup with its Spanish text and loads no scene.
        button.ReloadAndDecrementC();
        Run(1.5f);
        Assert.True(popup.activeSelf);
        Assert.Equal("ESPERA VER UN ANUNCIO", wait.text + " " + ad.text);
        Assert.Equal("", SceneManager.GetActiveScene().name);

        Add<PlayerHud>("Hud").IncrementCredits(1, true);
        Run(0.5f);
        Assert.Equal("1", shown.text);
        // With one credit, the retry spends it and, 1.5 seconds later, has reloaded the current
        // level.
        button.ReloadAndDecrementC();
        Assert.Equal(0, GameData.GetCredits());
        Run(1.5f);
        Assert.Equal(level, SceneManager.GetActiveScene().name);
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void CreditsRenewPerFullPeriodUpToTheInitialAndAfreshForANewPrefix()
    {
        Config.CREDIT_INCREMENT = 2;
        GameData.InitCredits();
        PlayerPrefs.SetInt("credits", 0);
        // With the last renewal 610 seconds ago and an increment of 2, credits go from 0 to 4; an
        // immediate second InitCredits adds nothing more.
        PlayerPrefs.SetString("creditsRenew", (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 610).ToString());
        GameData.InitCredits();
        Assert.Equal(4, GameData.GetCredits());
        GameData.InitCredits();
        Assert.Equal(4, GameData.GetCredits());
        // A renewal stamp of 0 would add many periods, but the total stops at 5.
        PlayerPrefs.SetString("creditsRenew", "0");
        GameData.InitCredits();
        Assert.Equal(5, GameData.GetCredits());
        PlayerPrefs.SetInt("credits", 0);
        // A new prefix resets credits to 5 even though they were at 0.
        GameData.SetPrefixIniIncCred(1, "v2");
        GameData.InitCredits();
        Assert.Equal(5, GameData.GetCredits());
    }

    [Fact]
    public void FpsHudShowsReadoutsFallsBackTo30AndReportsTheAverage()
    {
        PlayerPrefs.SetInt("deaths", 5);
        LevelConfig.LoadLevel("LevelC4");
        Engine.Step();
        Common();
        Config.DEBUG_HUD_FPS = true;
        Text fps = Add<Text>("FPS");
        Add<Text>("Velocity");
        Add<Text>("Zoom");
        HUDFPS hud = Add<HUDFPS>("Hud");
        // Five seconds in 0.05-second frames is 20 frames a second, which shows as a red "20 FPS"
        // while the target frame rate is still 60.
        Engine.Run(5f, 0.05f);
        Assert.Equal("20 FPS", fps.text);
        Assert.Equal(Color.red, fps.color);
        Assert.Equal(60, Application.targetFrameRate);
        // After 36.5 seconds in all at this rate, the target frame rate has dropped to 30.
        Engine.Run(31.5f, 0.05f);
        Assert.Equal(30, Application.targetFrameRate);
        GameData.DieInc();
        GameData.DieInc();
        // The deaths are saved when the HUD is destroyed, giving 5 + 2 = 7, and the only event is
        // FPS_30 for the current level and difficulty.
        UnityEngine.Object.Destroy(hud.gameObject);
        Engine.Step();
        var e = Assert.Single(Analytics.events);
        Assert.Equal("FPS_30", e.Key);
        Assert.Equal("EARTH-1_" + LevelConfig.GetDifficulty(), e.Value["level"]);
        Assert.Equal(7, PlayerPrefs.GetInt("deaths"));
    }

    [Fact]
    public void GameCenterSignsInOnceAndSendsTotalStarsToTheDifficultyBoard()
    {
        if (LevelConfig.GetDifficulty() == Difficulty.NORMAL) LevelConfig.ChangeDifficulty();
        GameData.StoreStars("LevelC4", 3, 10);
        Add<GameCenterUtils>("GameCenter");
        // Adding the component activates the social platform.
        Assert.True(Social.platformActive);
        SceneManager.LoadScene("Map");
        Engine.Step();
        // The GameCenter object survives the scene load, and the 3 easy stars are reported once to
        // the easy board.
        Assert.NotNull(GameObject.Find("GameCenter"));
        Assert.Equal(new KeyValuePair<string, long>("LEADERBOARD_ID_EASY", 3), Assert.Single(Social.reportedScores));

        Social.localUser.authenticated = false;
        Add<GameCenterUtils>("Again");
        Engine.Step();
        // A second instance does not sign the user in again.
        Assert.False(Social.localUser.authenticated);
        LevelConfig.ChangeDifficulty();
        GameData.StoreStars("LevelC3", 2, 10);
        // The first ShowScores shows no board and the second shows it, and the 2 normal stars go
        // to the normal board.
        GameCenterUtils.ShowScores();
        Assert.Equal(0, Social.leaderboardShown);
        GameCenterUtils.ShowScores();
        Assert.Equal(1, Social.leaderboardShown);
        Assert.Equal(new KeyValuePair<string, long>("LEADERBOARD_ID_NORMAL", 2), Social.reportedScores[1]);
    }

    [Fact]
    public void StarsKeepTheBestAndTotalsSkipUnplayedLevels()
    {
        // A level with no stored score reads -1.
        Assert.Equal(-1, GameData.GetStars("LevelC4"));
        Assert.False(GameData.World2Unlocked());
        GameData.StoreStars("LevelC4", 2, 30);
        // A lower score does not replace the stored best of 2.
        GameData.StoreStars("LevelC4", 1, 20);
        GameData.StoreStars("LevelP1", 0, 50);
        GameData.StoreStars("J22", 3, 50);
        Assert.Equal(2, GameData.GetStars("LevelC4"));
        // World 1 totals 2 + 0 = 2 from LevelC4 and LevelP1, and the overall total adds J22's 3
        // for 5.
        Assert.Equal(2, GameData.GetWorldStars(1));
        Assert.Equal(5, GameData.GetTotalStars());
        Assert.True(GameData.World2Unlocked());
    }
}
