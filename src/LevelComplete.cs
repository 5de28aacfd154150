/*
 * Runs the end-of-level sequence. After a pause it awards up to three stars one at a time, for
 * lives, collected stars and finishing time, each with a highlight and a sound. It then stores the
 * result, adds a credit, opens the end menu and passes social, analytics and achievement data on.
 * DiplayScore is a coroutine started once from Start, and it reads the level info captured there
 * along with the player HUD's counters.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelComplete : MonoBehaviour {
    private LevelInfo levelInfo;
	// Use this for initialization
	void Start () {
        levelInfo = LevelConfig.GetActualLevelInfo();
        StartCoroutine(DiplayScore());
	}
	
	// Update is called once per frame
	void Update () {
	}

    IEnumerator DiplayScore() {
        Utils.SoundScript.PlayBaile();
        PlayerHud gameInfo = Utils.PlayerHudScript;
        gameInfo.StopTimeCount();
        // The HUD's time count is stopped before this seven-second wait, so the time compared
        // below is the finishing time.
        yield return new WaitForSeconds(7f);
        int stars = 0;

        Resaltar(1.3f, "Lives");
        // The first star needs more than two lives left, that is, three or more.
        if (Utils.PlayerHudScript.GetLives()>2)
        {
            Utils.SoundScript.Play(Sound.Clips.LUZ);
            transform.FindChild("Star1").GetComponent<Image>().color = Color.white;
            stars++;
        }else {
            Utils.SoundScript.Play(Sound.Clips.DAMAGE);
        }
        yield return new WaitForSeconds(.8f);

        Resaltar(1.3f, "Star");
        if (Utils.PlayerHudScript.GetStars() >= Utils.PlayerHudScript.GetTotalStars())
        {
            Utils.SoundScript.Play(Sound.Clips.LUZ);
            transform.FindChild("Star2").GetComponent<Image>().color = Color.white;
            stars++;
        }else {
            Utils.SoundScript.Play(Sound.Clips.DAMAGE);
        }
        yield return new WaitForSeconds(.8f);

        Resaltar(1.2f, "Clock");
        // The third star is earned when the HUD's time is at most the level's target time.
        if (Utils.PlayerHudScript.GetTime() <= levelInfo.GetTime())
        {
            Utils.SoundScript.Play(Sound.Clips.LUZ);
            transform.FindChild("Star3").GetComponent<Image>().color = Color.white;
            stars++;
        } else {
            Utils.SoundScript.Play(Sound.Clips.DAMAGE);
        }
        // The previous count is read before the new result is stored, so the completed and
        // improved checks below compare the old count with the new one.
        int previousStars = GameData.GetStars(LevelConfig.GetActualLevelName());
        GameData.StoreStars(LevelConfig.GetActualLevelName(),stars, Utils.PlayerHudScript.GetTime());
        yield return new WaitForSeconds(.8f);

        IncrementCredits(1, true);        

        yield return new WaitForSeconds(.2f);
        
        if (!Config.RECORD_MODE) {
            Transform endMenu = GameObject.FindGameObjectWithTag(Tag.END_MENU).transform.GetChild(0);

            endMenu.gameObject.SetActive(true);
            VisualUtils.HideSocial();
        }

        //UPDATING
        if (previousStars < 0)
        {
            if (Config.LOG) Debug.Log("Completed");
            // A negative stored count counts as a first completion; otherwise the level is flagged
            // only when this run earned more stars, for example 1 before and 2 now.
            Config.levelCompleted = LevelConfig.GetActualLevelName();
        }
        else if (previousStars < stars)
        {
            if (Config.LOG) Debug.Log("Improved");
            Config.levelImproved = LevelConfig.GetActualLevelName();
        }

        //SOCIAL
        SocialUtils.SetWinMessage(levelInfo.GetName(), stars);

        if (Config.ANALYTICS) {
            // Each figure is a 0 to 100 percentage truncated to an int; lives are measured against
            // three, so 2 lives gives 66.
            int timePercent = (int)(((float)Utils.PlayerHudScript.GetTime() / Utils.PlayerHudScript.GetTotalTime()) * 100);
            int starsPercent = (int)(((float)Utils.PlayerHudScript.GetStars() / Utils.PlayerHudScript.GetTotalStars()) * 100);
            int livesPercent = (int)((Utils.PlayerHudScript.GetLives() / 3f) * 100);

            string levelName = Config.ANALYTICS_NICE_LEVEL_NAME ? LevelConfig.GetNiceDescriptiveLevelName() : LevelConfig.GetInternalLevelName();
            AnalyticsUtils.LevelComplete(levelName, starsPercent, timePercent, livesPercent, stars);
        }

        //ACHIEVEMENT

        if (LevelConfig.GetActualLevelName().Equals("Dragon"))
        {
            GameCenterUtils.ReportAchievement("ACHIEVEMENT_ID_DRAGON");
        }
        if (LevelConfig.GetActualLevelName().Equals("LevelP1"))
        {
            GameCenterUtils.ReportAchievement("ACHIEVEMENT_ID_LEVEL_P1");
        }

    }

    public void IncrementCredits(int number, bool sound) {
        Utils.PlayerHudScript.IncrementCredits(number,sound);
    }

    /// <summary>
    /// Starts one highlight coroutine on this component for each named object found in the scene; a
    /// name with no match is skipped without error.
    /// </summary>
    public void Resaltar(float scale, params string[] names)
    {
        for (int i = 0; i < names.Length; i++)
        {
            GameObject gameObject = GameObject.Find(names[i]);
            if (gameObject != null) StartCoroutine(VisualUtils.ResaltarC(gameObject, scale)); 
        }
    }

}
