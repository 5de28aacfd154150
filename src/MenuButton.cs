/*
 * Handles touches and UI calls for menu buttons. OnTouched picks an action from the buttonType set
 * on each instance, and CheckColors then re-tints the sprite to show the current setting. Scene
 * changes run in two steps: Transition or TransitionToMenu starts the fade and sound changes, then
 * iTween.CameraFadeTo calls one of the private GoTo or ReloadLevel methods by name on this object
 * once the fade ends. The class also pauses the game, handles a hidden button sequence in Pascua,
 * and opens a banner link.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class MenuButton : SocialUtils {

    /// <summary>
    /// Each button instance sets one of these in the inspector to choose what a touch does.
    /// </summary>
    public enum MenuButtonType {
        PLAY,
        RELOAD,
        BACK,
        MUSIC,
        FX,
        DEBUG,
        JUAN,
        SECRET,
        SOUND,
        UNLOCK,
        SPEED,
        CREDITOS,
        MUNDO2,
        LEADERBOARD,
        COLAPSAR,
        MENU_MAP1,
        MENU_MAP2,
        DELETE_CLOUD,
        DIFFICULTY,
        TUTORIAL_TO_LEVEL,
        DEBUG_FORCE_30_FPS,
    }

    public MenuButtonType buttonType;
    /// <summary>
    /// Holds the ids passed to Pascua, most recent on top, so the sequence check can pop them in
    /// reverse order.
    /// </summary>
    private Stack<string> pascuas = new Stack<string> ();

    // Start is called before the first frame update
    void Start() {
        CheckColors ();
    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// Runs the action for this button's type, then refreshes its tint so toggles show their new
    /// state right away.
    /// </summary>
    void OnTouched() {
        switch (buttonType) {
            case MenuButtonType.PLAY:
                // Hides this button's parent panel and resumes game time.
                transform.parent.gameObject.SetActive (false);
                Config.TimePlay ();
            break;
            case MenuButtonType.RELOAD:
                // Tears down the shared Utils state before reloading, without a fade.
                Utils.DestroyUtils ();
                Config.TimePlay ();
                LevelConfig.ReloadLevel ();
            break;
            case MenuButtonType.BACK:
                this.Back ();
            break;
            case MenuButtonType.MUSIC:
                Config.Music ();
            break;
            case MenuButtonType.FX:
                Config.Fx ();
            break;
            // Flips both effects and music; the tint below follows only the effects flag.
            case MenuButtonType.SOUND:
                Config.Fx ();
                Config.Music ();
            break;
            case MenuButtonType.DEBUG:
                // Toggles the debug flag and the FPS display together, so they stay in step only
                // if they started equal.
                Config.DEBUG = !Config.DEBUG;
                Config.DEBUG_HUD_FPS = !Config.DEBUG_HUD_FPS;
            break;
            case MenuButtonType.JUAN:
                GameObject jc = GameObject.Find ("InDevelopment");
                if (jc != null) {
                    jc.transform.GetChild (0).gameObject.SetActive (true);
                }
            break;
            case MenuButtonType.SECRET:
                transform.GetChild (0).gameObject.SetActive (true);

                GameObject inDevelopment = GameObject.Find ("InDevelopment");
                if (inDevelopment != null) {
                    inDevelopment.transform.GetChild (0).gameObject.SetActive (true);
                }
            break;
            case MenuButtonType.UNLOCK:
                Utils.SoundScript.Play (Sound.Clips.DISCOVER);
                VisualUtils.CreateExplosion ("ExplosionTrianguloAmarillo", transform.position);
                VisualUtils.CreateExplosion ("ExplosionCruzAzul", transform.position);
                // The unlock button hides itself after use, and the flag it sets also opens world
                // 2 in MENU_MAP2.
                this.gameObject.SetActive (false);
                Config.UNLOCK_ALL_LEVELS = true;
            break;
            case MenuButtonType.SPEED:
                Config.changeTimePlay ();
            break;
            case MenuButtonType.CREDITOS:
                VisualUtils.HidePannel ();
                GoToCreditos ();
            break;
            case MenuButtonType.MUNDO2:
                GoToMap2();
            break;
            case MenuButtonType.LEADERBOARD:
                GameCenterUtils.ShowScores ();
            break;
            case MenuButtonType.COLAPSAR:
                this.ColapsarConjuntoBotones ();
            break;
            case MenuButtonType.MENU_MAP1:
                VisualUtils.HidePannel ();
                TransitionToMenu ();
                Utils.SoundScript.Play ("Anillo3");
                // iTween calls GoToMap on this object by name once the fade reaches full opacity
                // after FADE_TIME.
                iTween.CameraFadeTo (iTween.Hash ("oncomplete", "GoToMap", "oncompletetarget", gameObject, "amount", 1, "time", Config.FADE_TIME));

            break;
            case MenuButtonType.MENU_MAP2:
                if (!GameData.World2Unlocked () && !Config.UNLOCK_ALL_LEVELS) {
                    // Returning here also skips the CheckColors call at the end of this method.
                    return;
                }
                VisualUtils.HidePannel ();
                TransitionToMenu ();
                Utils.SoundScript.Play ("Anillo3");
                iTween.CameraFadeTo (iTween.Hash ("oncomplete", "GoToMap2", "oncompletetarget", gameObject, "amount", 1, "time", Config.FADE_TIME));

            break;
            case MenuButtonType.DELETE_CLOUD:
                // Progress is deleted only when debug mode and unlock-all are both on.
                if (Config.DEBUG && Config.UNLOCK_ALL_LEVELS) {
                    Utils.SoundScript.Play ("Anillo2");
                    Utils.DeleteICloudProgress ();
                }
            break;
            case MenuButtonType.DIFFICULTY:
                LevelConfig.ChangeDifficulty ();
            break;
            case MenuButtonType.TUTORIAL_TO_LEVEL:
                this.TutorialToLevel ();
            break;
            case MenuButtonType.DEBUG_FORCE_30_FPS:
                Config.DEBUG_FORCE_30_FPS = !Config.DEBUG_FORCE_30_FPS;
            break;
        }

        CheckColors ();
    }

    /// <summary>
    /// Sets the sprite tint by type: toggles go white when on and white at 0.2 alpha when off,
    /// while debug-style settings turn red when not in their default state. Any type not listed
    /// keeps its tint.
    /// </summary>
    private void CheckColors() {
        switch (buttonType) {
            case MenuButtonType.MUSIC:
                if (Config.musicOn) {
                    this.gameObject.GetComponent<SpriteRenderer> ().color = Color.white;
                }
                else {
                    this.gameObject.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.2f);
                }
            break;
            case MenuButtonType.FX:
                if (Config.fxOn) {
                    this.gameObject.GetComponent<SpriteRenderer> ().color = Color.white;
                }
                else {
                    this.gameObject.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.2f);
                }
            break;
            case MenuButtonType.SOUND:
                if (Config.fxOn) {
                    this.gameObject.GetComponent<SpriteRenderer> ().color = Color.white;
                }
                else {
                    this.gameObject.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.2f);
                }
            break;
            case MenuButtonType.DEBUG:
                if (Config.DEBUG) {
                    this.gameObject.GetComponent<SpriteRenderer> ().color = Color.red;
                }
                else {
                    this.gameObject.GetComponent<SpriteRenderer> ().color = Color.white;
                }
            break;
            case MenuButtonType.SPEED:
                // Red for any time scale other than exactly 1, such as 0.5 or 2.
                if (Config.getTimePlay () == 1f) {
                    this.gameObject.GetComponent<SpriteRenderer> ().color = Color.white;
                }
                else {
                    this.gameObject.GetComponent<SpriteRenderer> ().color = Color.red;
                }
            break;
            case MenuButtonType.DIFFICULTY:
                if (LevelConfig.GetDifficulty ().Equals (Difficulty.EASY)) {
                    this.gameObject.GetComponent<SpriteRenderer> ().color = Color.red;
                }
                else {
                    this.gameObject.GetComponent<SpriteRenderer> ().color = Color.white;
                }
            break;
            case MenuButtonType.DEBUG_FORCE_30_FPS:
                if (Config.DEBUG_FORCE_30_FPS) {
                    this.gameObject.GetComponent<SpriteRenderer> ().color = Color.red;
                }
                else {
                    this.gameObject.GetComponent<SpriteRenderer> ().color = Color.white;
                }
            break;
        }
    }

    /// <summary>
    /// Hides the first child of the object tagged PauseMenu and resumes time.
    /// </summary>
    public void Play() {
        Transform panel = GameObject.FindGameObjectWithTag ("PauseMenu").transform.GetChild (0);
        panel.gameObject.SetActive (false);
        Config.TimePlay ();
    }

    public void ReloadAndDecrementC() {
        // Reloads only when CreditsPopupCheck returns false.
        if (!VisualUtils.CreditsPopupCheck ()) {
            this.Reload ();
        }
    }

    public void Reload() {
        AdUtils.showInterstitialStatic ();

        // Passing true fades out the ambient sound too, and Transition adds the camera fade
        // overlay that CameraFadeTo then animates.
        this.Transition (true);
        iTween.CameraFadeTo (iTween.Hash ("oncomplete", "ReloadLevel", "oncompletetarget", gameObject, "amount", 1, "time", Config.FADE_TIME));
    }

    public void BackAndDecrementC() {
        this.Back ();
    }

    /// <summary>
    /// Goes back to the world 2 map when Utils.GetWorld is 2, and to the first map for every other
    /// value.
    /// </summary>
    public void Back() {
        string target = "GoToMap";
        if (Utils.GetWorld == 2) {
            target = "GoToMap2";
        }

        TransitionToMenu ();
        iTween.CameraFadeTo (iTween.Hash ("oncomplete", target, "oncompletetarget", gameObject, "amount", 1, "time", Config.FADE_TIME));
    }

    public void GoToWellcome() {
        TransitionToMenu ();
        // The oncompleteparams value is passed to GoToLevel as the scene name.
        iTween.CameraFadeTo (iTween.Hash ("oncomplete", "GoToLevel", "oncompletetarget", gameObject, "oncompleteparams", "Wellcome", "amount", 1, "time", Config.FADE_TIME));
    }

    public void Map2() {
        TransitionToMenu ();
        iTween.CameraFadeTo (iTween.Hash ("oncomplete", "GoToMap2", "oncompletetarget", gameObject, "amount", 1, "time", Config.FADE_TIME));
    }

    public void GoToCreditos() {
        TransitionToMenu ();
        iTween.CameraFadeTo (iTween.Hash ("oncomplete", "GoToLevel", "oncompletetarget", gameObject, "oncompleteparams", "Creditos", "amount", 1, "time", Config.FADE_TIME));
    }

    /// <summary>
    /// Plays a sound, then leaves the current level: from Intro it goes straight to the map with no
    /// fade, and from any other level it fades to Config.nextLevel.
    /// </summary>
    public void TutorialToLevel() {
        Utils.SoundScript.Play ("Anillo2");
        if (LevelConfig.GetActualLevelName ().Equals ("Intro")) {
            //Check Visited Also
            if (!GameData.isVisited ("Intro")) {
                // levelCompleted is set only on the first visit to Intro.
                Config.levelCompleted = "Intro";
            }
            GameData.StoreStars ("Intro", 0, 0);

            Transition (false);
            GoToMap ();
        }
        else {
            this.Transition (true);
            iTween.CameraFadeTo (iTween.Hash ("oncomplete", "GoToLevel", "oncompletetarget", gameObject, "oncompleteparams", Config.nextLevel, "amount", 1, "time", Config.FADE_TIME));
        }
    }

    public void TransitionToMenu() {
        // Frees unused assets and forces garbage collection before the scene change.
        Resources.UnloadUnusedAssets ();
        System.GC.Collect ();

        // Sound.ShouldMakeTrans decides from the current sound environment whether moving to the
        // map needs the ambient fade-out.
        bool fadeAmbient = Sound.ShouldMakeTrans (Utils.SoundEnvironment, Sound.SoundEnvironment.MAPA);
        Transition (fadeAmbient);
    }

    /// <summary>
    /// Prepares every scene change: resumes time, fades out the UI over 0.4 seconds, mutes effects
    /// for a while and adds the iTween fade overlay. It must run before CameraFadeTo so the overlay
    /// exists. Ambient sound fades only when asked.
    /// </summary>
    public void Transition(bool fadeAmbient) {
        Config.TimePlay ();
        VisualUtils.FadeOutUI (0.4f);
        Utils.SoundScript.TemporallyDisableEffects ();

        iTween.CameraFadeAdd ();

        if (fadeAmbient) {
            Utils.SoundScript.FadeOut ();
        }
    }

    #region PauseMethods
    /// <summary>
    /// Does nothing in scenes without a pause button or a PauseMenu object; otherwise it shows the
    /// menu's first child and stops time.
    /// </summary>
    public void Pause() {
        GameObject pb = GameObject.FindGameObjectWithTag (Tag.PAUSE_BUTTON);
        if (pb == null) {
            return;
        }

        GameObject pauseMenu = GameObject.FindGameObjectWithTag ("PauseMenu");
        if (pauseMenu == null) {
            return;
        }

        pauseMenu.transform.GetChild (0).gameObject.SetActive (true);
        Config.TimePause ();
    }
    #endregion

    #region funciones para el FADE

    /// <summary>
    /// Targets of the iTween oncomplete callbacks, found by name, so renaming one breaks the fades
    /// that name it.
    /// </summary>
    private void GoToMap() {
        Utils.DestroyUtils ();
        LevelConfig.LoadLevel ("LevelSelectionN");
    }

    private void GoToMap2() {
        Utils.DestroyUtils ();
        LevelConfig.LoadLevel ("LevelSelectionMundo2");
    }

    private void GoToIntro() {
        // Sets the level selection map as the next level before loading Intro.
        Config.nextLevel = "LevelSelectionN";
        GameData.Visit ("Intro");
        LevelConfig.LoadLevel ("Intro");
    }

    private void GoToLevel(string level) {
        LevelConfig.LoadLevel (level);
    }

    private void ReloadLevel() {
        LevelConfig.ReloadLevel ();
    }

    #endregion

    /// <summary>
    /// Pauses the game whenever the application is sent to the background.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus) {
            this.Pause ();
        }
    }

    //Pascua Huevos
    public void Pascua(string id) {
        // Opening the secret takes the presses 1, 2, 1, 2 and then 3: the stack must hold at least
        // four earlier ids, and popping from the top reads them back as 2, 1, 2, 1. Each pop
        // happens before its comparison, so the entries already read are removed even when the
        // match fails partway.
        Utils.SoundScript.Play ("Anillo" + id);
        if (id.Equals ("3") && pascuas.Count > 3 && pascuas.Pop ().Equals ("2") && pascuas.Pop ().Equals ("1") && pascuas.Pop ().Equals ("2") && pascuas.Pop ().Equals ("1")) {
            GameObject.Find ("Secreto").transform.GetChild (0).gameObject.SetActive (true);
        }

        // Every id is pushed after the check, including the 3 that ends the sequence.
        pascuas.Push (id);
    }

    //LeaderBoard
    public void LeaderBoard()                           {
        GameCenterUtils.ShowScores ();
    }

    public void GoToFinal() {
        this.Transition (true);
        iTween.CameraFadeTo (iTween.Hash ("oncomplete", "GoToLevel", "oncompletetarget", gameObject, "oncompleteparams", "Final", "amount", 1, "time", Config.FADE_TIME));
    }

    public void ClickOnLink() {
        Debug.Log ("Link clicked");
        string[] configurableBanner = GameData.GetConfigurableBanner ();
        // Uses the third entry of the configurable banner, and opens it only when it has more than
        // three characters.
        string value = configurableBanner[2];
        if (!string.IsNullOrEmpty (value) && value.Length > 3) {
            Application.OpenURL (value);
        }
    }

    private void ColapsarConjuntoBotones() {
        // Sends Colapsar to the parent and to every child under it, this button included.
        transform.parent.BroadcastMessage ("Colapsar", SendMessageOptions.DontRequireReceiver);
    }

    public void ExitGame() {
        Application.Quit ();
    }
}
