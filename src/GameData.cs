using System;
using UnityEngine;

/// <summary>
/// Saved progress, credits and remote settings, kept in PlayerPrefs. A level's stars live under
/// "&lt;level&gt;_&lt;star prefix&gt;", -1 when never completed.
/// </summary>
public static class GameData
{
    private static readonly Difficulty[] difficulties = { Difficulty.NORMAL, Difficulty.EASY };

    private static string[] banner;
    private static int deathsTemp;

    #region Stars

    public static string GetStarPrefix(Difficulty difficulty) {
        return difficulty == Difficulty.EASY ? "starsEasy" : "stars";
    }

    private static string StarKey(string level, Difficulty difficulty) {
        return level + "_" + GetStarPrefix(difficulty);
    }

    private static int GetStars(string level, Difficulty difficulty) {
        return PlayerPrefs.GetInt(StarKey(level, difficulty), -1);
    }

    public static int GetStars(string level) {
        return GetStars(level, LevelConfig.GetDifficulty());
    }

    /// <summary>
    /// Keeps the best stars and the best time of the current difficulty.
    /// </summary>
    public static void StoreStars(string level, int stars, float time) {
        Difficulty difficulty = LevelConfig.GetDifficulty();
        if (stars > GetStars(level, difficulty)) {
            PlayerPrefs.SetInt(StarKey(level, difficulty), stars);
        }
        string timeKey = level + "_time_" + GetStarPrefix(difficulty);
        if (!PlayerPrefs.HasKey(timeKey) || time < PlayerPrefs.GetFloat(timeKey)) {
            PlayerPrefs.SetFloat(timeKey, time);
        }
        PlayerPrefs.Save();
    }

    public static int GetTotalStars() {
        return GetTotalStars(LevelConfig.GetDifficulty());
    }

    /// <summary>
    /// Reads by the given difficulty only: LevelConfig's static constructor calls this.
    /// </summary>
    public static int GetTotalStars(Difficulty difficulty) {
        int total = 0;
        foreach (string level in LevelConfig.GetAllLevels()) {
            total += Math.Max(0, GetStars(level, difficulty));
        }
        return total;
    }

    public static int GetWorldStars(int world) {
        int total = 0;
        foreach (string level in LevelConfig.GetAllLevelsWorld(world)) {
            total += Math.Max(0, GetStars(level));
        }
        return total;
    }

    public static int GetCompletedLevels() {
        int completed = 0;
        foreach (string level in LevelConfig.GetAllLevels()) {
            if (GetStars(level) >= 0) completed++;
        }
        return completed;
    }

    /// <summary>
    /// World 2 opens once "LevelP1", the last EARTH level, is completed.
    /// </summary>
    public static bool World2Unlocked() {
        return GetStars("LevelP1") >= 0;
    }

    public static void Visit(string level) {
        PlayerPrefs.SetInt(level + "_visited", 1);
        PlayerPrefs.Save();
    }

    public static bool isVisited(string level) {
        return PlayerPrefs.GetInt(level + "_visited", 0) == 1;
    }

    /// <summary>
    /// Copies every stored star key to "backup_" + key before a cloud sync.
    /// </summary>
    public static void BackUpProgress() {
        foreach (string level in LevelConfig.GetAllLevels()) {
            BackUpLevel(level);
        }
        BackUpLevel("Intro");
        PlayerPrefs.Save();
    }

    private static void BackUpLevel(string level) {
        foreach (Difficulty difficulty in difficulties) {
            string key = StarKey(level, difficulty);
            if (PlayerPrefs.HasKey(key)) {
                PlayerPrefs.SetInt("backup_" + key, PlayerPrefs.GetInt(key));
            }
        }
    }

    #endregion

    #region Credits

    /// <summary>
    /// Prefix 1 keys the initial grant, prefix 2 the renewal mark; a new prefix grants afresh.
    /// </summary>
    public static void SetPrefixIniIncCred(int n, string prefix) {
        PlayerPrefs.SetString("prefix" + n, prefix);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// First time: CREDIT_INITIAL. Later: CREDIT_INCREMENT per full CREDIT_RENEW_TIME since the
    /// renewal mark, while below CREDIT_INITIAL and capped at it.
    /// </summary>
    public static void InitCredits() {
        string initKey = PlayerPrefs.GetString("prefix1", "") + "creditsInit";
        string renewKey = PlayerPrefs.GetString("prefix2", "") + "creditsRenew";
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        if (!PlayerPrefs.HasKey(initKey)) {
            PlayerPrefs.SetInt("credits", Config.CREDIT_INITIAL);
            PlayerPrefs.SetInt(initKey, 1);
            PlayerPrefs.SetString(renewKey, now.ToString());
        } else {
            // No mark under this prefix counts as long ago, so the credits refill.
            long mark = long.Parse(PlayerPrefs.GetString(renewKey, "0"));
            int credits = GetCredits();
            if (credits < Config.CREDIT_INITIAL) {
                long periods = (now - mark) / Config.CREDIT_RENEW_TIME;
                for (long i = 0; i < periods && credits < Config.CREDIT_INITIAL; i++) {
                    credits = Math.Min(credits + Config.CREDIT_INCREMENT, Config.CREDIT_INITIAL);
                }
                mark += periods * Config.CREDIT_RENEW_TIME;
            } else {
                mark = now;
            }
            PlayerPrefs.SetInt("credits", credits);
            PlayerPrefs.SetString(renewKey, mark.ToString());
        }
        PlayerPrefs.Save();
    }

    public static int GetCredits() {
        return PlayerPrefs.GetInt("credits", 0);
    }

    public static void IncrementCredits(int n) {
        PlayerPrefs.SetInt("credits", GetCredits() + n);
        PlayerPrefs.Save();
    }

    public static void DecrementCredits() {
        PlayerPrefs.SetInt("credits", GetCredits() - 1);
        PlayerPrefs.Save();
    }

    #endregion

    #region Remote message

    public static void SetConfigurableText(string text) {
        PlayerPrefs.SetString("confText", text);
        InitConfigurableBanner();
    }

    public static void SetTextProb(int probability) {
        PlayerPrefs.SetInt("confProb", probability);
        InitConfigurableBanner();
    }

    public static void SetConfigurableTextLink(string link) {
        PlayerPrefs.SetString("confLink", link);
        InitConfigurableBanner();
    }

    public static void InitConfigurableBanner() {
        banner = new string[] {
            PlayerPrefs.GetString("confText", ""),
            PlayerPrefs.GetInt("confProb", 0).ToString(),
            PlayerPrefs.GetString("confLink", "")
        };
    }

    /// <summary>
    /// { text, probability as text, link }.
    /// </summary>
    public static string[] GetConfigurableBanner() {
        if (banner == null) InitConfigurableBanner();
        return banner;
    }

    #endregion

    #region Revenue model and deaths

    /// <summary>
    /// Deaths before the first interstitial, deaths between two, most per session.
    /// </summary>
    public static void SetAddMode(int deathsFirst, int deathsBetween, int maxShown) {
        PlayerPrefs.SetInt("addModeA", deathsFirst);
        PlayerPrefs.SetInt("addModeB", deathsBetween);
        PlayerPrefs.SetInt("addModeC", maxShown);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Puts the stored model in force; AdUtils keeps its defaults when none is stored.
    /// </summary>
    public static void InitAddMode() {
        if (!PlayerPrefs.HasKey("addModeA")) return;
        AdUtils.SetAddMode(PlayerPrefs.GetInt("addModeA"), PlayerPrefs.GetInt("addModeB"), PlayerPrefs.GetInt("addModeC"));
    }

    public static void DieInc() {
        deathsTemp++;
    }

    /// <summary>
    /// Adds the deaths counted in memory to the stored total.
    /// </summary>
    public static void PersistTempInc() {
        PlayerPrefs.SetInt("deaths", PlayerPrefs.GetInt("deaths", 0) + deathsTemp);
        deathsTemp = 0;
        PlayerPrefs.Save();
    }

    #endregion
}
