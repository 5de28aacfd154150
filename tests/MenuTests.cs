/*
 * Exercises menu behaviour by building MenuButton objects, tapping at their positions, and reading
 * back the active scene name, Config flags, Time.timeScale, button tints, saved credits and
 * analytics. Button creates a MenuButton of a given type with a collider and SpriteRenderer at an
 * x offset, so buttons made in one test have separate tap points. Press taps a button's position,
 * and Scene returns the active scene's name, which is empty until something loads a scene. Several
 * tests end by checking that Debug.errors stayed empty, so a missing object or failed lookup
 * during navigation also fails them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using B = MenuButton.MenuButtonType;

public class MenuTests : GameTest
{
    static MenuButton Button(B type, float x = 0)
    {
        // The object is named after its enum value, so it can be found by that name.
        MenuButton b = Obj(type.ToString(), null, new Vector3(x, 0, 0), "Untagged", typeof(Collider), typeof(SpriteRenderer), typeof(MenuButton)).GetComponent<MenuButton>();
        b.buttonType = type;
        return b;
    }

    static string Scene() { return SceneManager.GetActiveScene().name; }

    static void Press(MenuButton b) { Tap(b.transform.position); }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void MainMenuOpensOnTapOrAfterEightSeconds(bool tap)
    {
        Common();
        GameObject menu = Obj("Menu");
        SistemaBotones s = menu.AddComponent<SistemaBotones>();
        s.izquierdo = Obj("Left", menu.transform);
        s.derecho = Obj("Right", menu.transform);
        s.boton = Obj("Intro", menu.transform, Vector3.zero, "Untagged", typeof(Collider), typeof(MenuButton));
        s.boton.GetComponent<MenuButton>().buttonType = B.COLAPSAR;
        s.nombre = Obj("Name", menu.transform, new Vector3(0, 10, 0));
        Text w1 = Add<Text>("TextWorld1"), w2 = Add<Text>("TextWorld2");
        SpriteRenderer lk = Add<SpriteRenderer>("lock");
        Image off = Add<Image>("Button_OFF");
        off.color = Color.clear;
        off.gameObject.AddComponent<Button>().interactable = false;
        // After half a second the left panel is at x -65, the lock is still shown and
        // Config.animacionBotones is false.
        Run(0.5f);
        Assert.True(s.izquierdo.transform.position.x == -65 && lk.enabled && !Config.animacionBotones);
        // saved after Start: shown only by the refresh
        PlayerPrefs.SetInt("LevelC4_starsEasy", 2);
        PlayerPrefs.SetInt("LevelP1_starsEasy", 1);
        PlayerPrefs.SetInt("J22_starsEasy", 3);
        // Either path must reach the same settled menu: an explicit tap, or only the wait in the
        // loop and Run below.
        if (tap) Tap(Vector3.zero);
        // Steps until the close button turns interactable, with a cap of 500 frames.
        for (int i = 0; i < 500 && !off.GetComponent<Button>().interactable; i++) Engine.Step();
        Assert.True(off.crossFadeAlpha < 0.1f); // the close button fades in from invisible
        // Ten more seconds settle the panels at x -16 and 16 and move the intro button up to y 50.
        Run(10f);
        Assert.Equal((-16f, 16f), (s.izquierdo.transform.position.x, s.derecho.transform.position.x));
        Assert.Equal(50f, s.boton.transform.position.y);
        // World 1's text is 2 + 1 = 3 from LevelC4 and LevelP1, and world 2's is the 3 saved for
        // J22; the lock and the name object are then hidden.
        Assert.Equal(("3", "3", false, false), (w1.text, w2.text, lk.enabled, s.nombre.activeSelf));
        Assert.Equal(Config.CREDIT_INITIAL, GameData.GetCredits());
        Assert.True(off.color == Color.white && off.crossFadeAlpha == 1f && off.GetComponent<Button>().interactable);
        // Exactly one android_old_version event is logged.
        Assert.Single(Analytics.events, e => e.Key == "android_old_version");
        Assert.Empty(Debug.errors);
    }

    [Theory]
    [InlineData(false, "Earth_1_easy")]
    [InlineData(true, "LevelC4")]
    public void MapCubeLightsSavedStarsTurnsAndLoadsItsLevel(bool normal, string scene)
    {
        if (normal) LevelConfig.ChangeDifficulty();
        // Each difficulty gets its own star key; the current difficulty gets 2 and the other gets
        // 3, so the lit stars show that only the current difficulty's value is read.
        foreach (Difficulty d in Enum.GetValues<Difficulty>())
            PlayerPrefs.SetInt("LevelC4_" + GameData.GetStarPrefix(d), d == LevelConfig.GetDifficulty() ? 2 : 3);
        Common();
        GameObject cube = Obj("Cube", null, new Vector3(5, 0, 0), "Untagged", typeof(Collider));
        for (int i = 1; i <= 3; i++) Add<SpriteRenderer>("estrella" + i, cube.transform).enabled = false;
        cube.AddComponent<MenuCube>().levelName = "LevelC4";
        Run(1f);
        // Two saved stars light the first two of the three star sprites.
        Assert.Equal(new[] { true, true, false }, cube.GetComponentsInChildren<SpriteRenderer>().Select(r => r.enabled));
        // After one second the cube is turned 20 degrees about z, checked to one decimal place.
        Assert.Equal(20f, cube.transform.rotation.eulerAngles.z, 1);
        Tap(cube.transform.position);
        // Tapping loads the level's scene, Earth_1_easy in easy mode and LevelC4 in normal mode.
        Assert.Equal(scene, Scene());
    }

    [Theory]
    [InlineData("RELOAD", "Earth_1_easy")]
    [InlineData("Reload", "Earth_1_easy")]
    [InlineData("BACK", "LevelSelectionN")]
    [InlineData("Back", "LevelSelectionMundo2", "J22")]
    [InlineData("CREDITOS", "Creditos")]
    [InlineData("MUNDO2", "LevelSelectionMundo2")]
    [InlineData("MENU_MAP1", "LevelSelectionN")]
    [InlineData("TUTORIAL_TO_LEVEL", "LevelSelectionN", "Intro")]
    [InlineData("TutorialToLevel", "Earth_2_easy")]
    [InlineData("GoToWellcome", "Wellcome")]
    [InlineData("Map2", "LevelSelectionMundo2")]
    [InlineData("GoToFinal", "Final")]
    [InlineData("GoToIntro", "Intro")]
    public void NavigationLoadsItsScene(string action, string scene, string level = "LevelC4")
    {
        LevelConfig.LoadLevel(level);
        Engine.Step();
        Common();
        // nextLevel is the target for TutorialToLevel, which then lands on Earth_2_easy.
        Config.nextLevel = "LevelM2F";
        // Upper-case actions parse as button types and are sent as OnTouched; the others fail to
        // parse, so the button keeps the enum's default type and the action name is sent as a
        // message.
        bool touch = Enum.TryParse(action, out B type);
        Button(type).SendMessage(touch ? "OnTouched" : action);
        // Waits for the fade plus a margin so the scene load has happened.
        Run(Config.FADE_TIME + 0.1f);
        // The back target depends on the loaded level, so BACK from LevelC4 goes to
        // LevelSelectionN while Back from J22 goes to LevelSelectionMundo2.
        Assert.Equal(scene, Scene());
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void Map2ButtonDoesNothingWhileWorld2IsLocked()
    {
        Common();
        GameObject panel = Obj("MenuPanel");
        MenuButton b = Button(B.MENU_MAP2);
        // With world 2 locked, the press loads nothing and the MenuPanel stays active.
        Press(b);
        Run(1f);
        Assert.Equal("", Scene());
        Assert.True(panel.activeSelf);
        // A saved LevelP1 score, even 0, is enough for the next press to open world 2.
        PlayerPrefs.SetInt("LevelP1_starsEasy", 0);
        Press(b);
        Run(1f);
        Assert.Equal("LevelSelectionMundo2", Scene());
    }

    [Fact]
    public void PauseOpensThePanelAndStopsTimeAndPlayClosesIt()
    {
        Common();
        GameObject pb = Obj("PauseButton", null, Vector3.zero, Tag.PAUSE_BUTTON);
        GameObject panel = Hidden("Panel", Obj("PauseMenu", null, Vector3.zero, "PauseMenu").transform);
        MenuButton m = Button(B.BACK, -5), play = Button(B.PLAY, 5);
        play.transform.parent = panel.transform;
        // OnApplicationPause(false) opens nothing, and Pause with the pause button inactive leaves
        // the panel hidden.
        m.SendMessage("OnApplicationPause", false);
        pb.SetActive(false);
        m.Pause();
        Assert.False(panel.activeSelf);
        pb.SetActive(true);
        // Pausing the application while the pause button is active shows the panel and sets
        // timeScale to 0.
        m.SendMessage("OnApplicationPause", true);
        Assert.Equal((true, 0f), (panel.activeSelf, Time.timeScale));
        Press(play);
        Assert.Equal((false, 1f), (panel.activeSelf, Time.timeScale));
        // Pause followed directly by Play leaves the panel closed and time at normal speed.
        m.Pause();
        m.Play();
        Assert.Equal((false, 1f), (panel.activeSelf, Time.timeScale));
        m.ExitGame();
        // ExitGame goes through Application.Quit, recorded by quitCalled.
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void OptionButtonsFlipFlagsAmbientAndTints()
    {
        Common();
        Utils.SoundScript.PlayAmbient();
        AudioSource ambient = GameObject.Find("Sound").GetComponents<AudioSource>().First(a => a.loop);
        MenuButton music = Button(B.MUSIC, -9), fx = Button(B.FX, -6), sound = Button(B.SOUND, -3), speed = Button(B.SPEED, 0),
            diff = Button(B.DIFFICULTY, 3), dbg = Button(B.DEBUG, 6), fps = Button(B.DEBUG_FORCE_30_FPS, 9);
        MenuButton[] red = { speed, diff, dbg, fps };
        Engine.Step();
        // At the start only the DIFFICULTY button is red; one press of each of the four inverts
        // every tint.
        Assert.Equal(new[] { Color.white, Color.red, Color.white, Color.white }, red.Select(Tint));
        Press(music);
        Assert.False(Config.musicOn || ambient.isPlaying);
        // A muted button is drawn at alpha 0.2; unmuting restores plain white and restarts the
        // looping ambient source.
        Assert.Equal(0.2f, Tint(music).a);
        Press(music);
        Assert.True(Config.musicOn && ambient.isPlaying);
        Assert.Equal(Color.white, Tint(music));
        Press(fx);
        Assert.False(Config.fxOn);
        Assert.Equal(0.2f, Tint(fx).a);
        // With music off and effects off, SOUND turns only the effects back on, as in the off/off
        // row of UnifiedSoundCyclesMusicThenFx.
        Press(sound);
        Assert.True(Config.fxOn);
        Assert.False(Config.musicOn || ambient.isPlaying);
        Assert.Equal(Color.white, Tint(sound));
        foreach (MenuButton b in red) Press(b);
        Assert.Equal(new[] { Color.red, Color.white, Color.red, Color.red }, red.Select(Tint));
        // Pressing DEBUG also turns on the FPS HUD flag, and pressing DIFFICULTY switches to
        // NORMAL.
        Assert.True(Config.DEBUG && Config.DEBUG_HUD_FPS && Config.DEBUG_FORCE_30_FPS && LevelConfig.GetDifficulty() == Difficulty.NORMAL);
        Assert.Equal(1f, Time.timeScale);
        // With SPEED on, TimePlay sets timeScale to 1.15; TimePause sets 0, and after SPEED is
        // pressed again TimePlay sets 1.
        Config.TimePlay();
        Assert.Equal(1.15f, Time.timeScale);
        Config.TimePause();
        Assert.Equal(0f, Time.timeScale);
        Press(speed);
        Config.TimePlay();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(Color.white, Tint(speed));
    }

    [Theory]
    [InlineData(true, true, false, true)]
    [InlineData(false, true, false, false)]
    [InlineData(false, false, true, true)]
    [InlineData(true, false, true, false)]
    public void UnifiedSoundCyclesMusicThenFx(bool music, bool fx, bool musicAfter, bool fxAfter)
    {
        Common();
        Config.musicOn = music;
        Config.fxOn = fx;
        Config.UnifiedSoundB();
        // Both on goes to effects only, effects only to silence, silence to both on, and music
        // only to silence.
        Assert.Equal((musicAfter, fxAfter), (Config.musicOn, Config.fxOn));
    }

    [Fact]
    public void SecretsUnlockAndDebugButtons()
    {
        Common();
        GameObject dev = Hidden("Dev", Obj("InDevelopment").transform);
        GameObject egg = Hidden("Egg", Obj("Secreto").transform);
        MenuButton secret = Button(B.SECRET, -6), juan = Button(B.JUAN, -3), unlock = Button(B.UNLOCK), cloud = Button(B.DELETE_CLOUD, 3);
        GameObject shown = Hidden("Shown", secret.transform);
        Add<iCloudUtils>("Cloud");
        Engine.Step();
        // JUAN opens InDevelopment but not the SECRET button's hidden child; SECRET opens both.
        Press(juan);
        Assert.True(dev.activeSelf);
        Assert.False(shown.activeSelf);
        dev.SetActive(false);
        Press(secret);
        Assert.True(shown.activeSelf && dev.activeSelf);
        Config.DEBUG = true;
        Press(cloud);
        // UNLOCK sets UNLOCK_ALL_LEVELS, hides its own button, spawns two explosions and plays
        // DISCOVER.
        Press(unlock);
        Assert.True(Config.UNLOCK_ALL_LEVELS);
        Assert.False(unlock.gameObject.activeSelf);
        Assert.True(GameObject.Find("ExplosionTrianguloAmarillo(Clone)") && GameObject.Find("ExplosionCruzAzul(Clone)"));
        Assert.Contains("DISCOVER", GameObject.Find("Sound").GetComponent<AudioSource>().played);
        Config.DEBUG = false;
        Press(cloud);
        Assert.Null(IOSDialog.lastTitle);
        Config.DEBUG = true;
        Press(cloud);
        // With DEBUG on, DELETE_CLOUD opens a dialog titled "Reset Game Progress".
        Assert.Equal("Reset Game Progress", IOSDialog.lastTitle);
        // The sequence 1, 2, 1, 2, 3 passed to Pascua reveals the Secreto object's child.
        foreach (char c in "12123") secret.Pascua(c.ToString());
        Assert.True(egg.activeSelf);
        Social.localUser.authenticated = true;
        // With the user authenticated, LeaderBoard shows the board once.
        secret.LeaderBoard();
        Assert.Equal(1, Social.leaderboardShown);
        GameData.SetConfigurableTextLink("abc");
        // Text that is not a full URL opens nothing, while a full URL is opened as stored.
        secret.ClickOnLink();
        Assert.Empty(Application.openedURLs);
        GameData.SetConfigurableTextLink("http://a.io");
        secret.ClickOnLink();
        Assert.Equal(new[] { "http://a.io" }, Application.openedURLs);
    }

    // A failed attempt pops part of the history; a fresh 1-2-1-2-3 after it still reveals.
    [Theory]
    [InlineData("2123", false)]
    [InlineData("22123", false)]
    [InlineData("2121312123", true)]
    public void PascuaRevealsOnlyOneTwoOneTwoThree(string presses, bool revealed)
    {
        Common();
        GameObject egg = Hidden("Egg", Obj("Secreto").transform);
        MenuButton b = Button(B.PLAY);
        foreach (char c in presses) b.Pascua(c.ToString());
        // Neither "2123" nor "22123" contains the full 1-2-1-2-3 sequence, even though both end
        // with 2123.
        Assert.Equal(revealed, egg.activeSelf);
    }
}
