/*
 * Keeps the table of levels and the global difficulty, and turns a level key into the scene name
 * to load. The static constructor fills the table once and picks the starting difficulty.
 * LoadLevel stores the key in actualLoadedLevel before loading, and every "actual" getter reads
 * that stored key. Because the scene name is worked out from the difficulty at load time,
 * ChangeDifficulty only takes effect on the next LoadLevel or ReloadLevel; LevelInfo.GetTime reads
 * the same difficulty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;


public static class LevelConfig {

    /// <summary>
    /// Maps each level key to its LevelInfo, whose arguments are display name, world, stars, time
    /// and an optional easy scene name.
    /// </summary>
    private static Dictionary<string, LevelInfo> levelDictionary;

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so every key below must be unique or the class
    /// fails to initialise on first use. Entries without an easy scene name load the same scene in
    /// both difficulties.
    /// </summary>
    static LevelConfig(){
        levelDictionary = new Dictionary<string, LevelInfo>();
        // "Wellcome" is not a key in the table, so until a level is loaded the lookups return the
        // "Undefined" placeholder.
        actualLoadedLevel = "Wellcome";
        difficulty = Config.INVERTIR_DIFICULTAD ? Difficulty.NORMAL : Difficulty.EASY;

        levelDictionary.Add("LevelC4", new LevelInfo("EARTH - 1",1,30,40,"Earth_1_easy"));
        levelDictionary.Add("LevelM2F", new LevelInfo("EARTH - 2",1,20,40,"Earth_2_easy"));
        levelDictionary.Add("LevelC3", new LevelInfo("EARTH - 3",1,55,100,"Earth_3_easy"));
        levelDictionary.Add("LevelC1", new LevelInfo("EARTH - 4",1,50,80,"Earth_4_easy"));
        levelDictionary.Add("LevelJ9", new LevelInfo("EARTH - 5",1,50,90,"Earth_5_easy"));
        levelDictionary.Add("LevelC2", new LevelInfo("EARTH - 6",1,60,100,"Earth_6_easy"));
        levelDictionary.Add("LevelJ6", new LevelInfo("EARTH - 7",1,60,80,"Earth_7_easy"));
        levelDictionary.Add("LevelJ8", new LevelInfo("EARTH - 8",1,70,120,"Earth_8_easy"));
        levelDictionary.Add("LevelJ7", new LevelInfo("EARTH - 9",1,50,80,"Earth_9_easy"));
        levelDictionary.Add("LevelJ5", new LevelInfo("EARTH - 10",1,55,110,"Earth_10_easy"));
        levelDictionary.Add("LevelJ10", new LevelInfo("EARTH - 11",1,70,120,"Earth_11_easy"));
        levelDictionary.Add("LevelP1", new LevelInfo("EARTH - 12",1,40,90,"Earth_12_easy"));
        levelDictionary.Add("LevelBonus1", new LevelInfo("BONUS - 1",1,20,60));
        levelDictionary.Add("LevelM1", new LevelInfo("BONUS - 2",1,30,30));
        levelDictionary.Add("LevelM5", new LevelInfo("BONUS - 3",1,20,60));

        levelDictionary.Add("BonusR", new LevelInfo("EXTRA - A",1,25,70));

        levelDictionary.Add("Level2M1", new LevelInfo("FIRE - 1",2,30,90, "Fire_1_easy"));
        levelDictionary.Add("J22", new LevelInfo("FIRE - 2",2,45,90, "Fire_2_easy"));
        levelDictionary.Add("J24", new LevelInfo("FIRE - 3",2,70,100, "Fire_3_easy"));
        levelDictionary.Add("J27", new LevelInfo("FIRE - 4",2,70,130, "Fire_4_easy"));
        levelDictionary.Add("Level2M2", new LevelInfo("FIRE - 5",2,60,130, "Fire_5_easy"));
        levelDictionary.Add("J26", new LevelInfo("FIRE - 6",2,70,130, "Fire_6_easy"));
        levelDictionary.Add("J25", new LevelInfo("FIRE - 7",2,35,120, "Fire_7_easy"));
        levelDictionary.Add("J29", new LevelInfo("FIRE - 8",2,70,90, "Fire_8_easy"));
        levelDictionary.Add("J30", new LevelInfo("FIRE - 9",2,80,100, "Fire_9_easy"));
        levelDictionary.Add("J21", new LevelInfo("FIRE - 10",2,50,130, "Fire_10_easy"));
        levelDictionary.Add("J28", new LevelInfo("FIRE - 11",2,40,80, "Fire_11_easy"));
        levelDictionary.Add("Dragon", new LevelInfo("FIRE - 12",2,25,90, "Fire_12_easy"));
        levelDictionary.Add("JBonus", new LevelInfo("BONUS - 4",2,12,60));
        levelDictionary.Add("Bonus2M1", new LevelInfo("BONUS - 5",2,25,60));
        levelDictionary.Add("J32", new LevelInfo("BONUS - 6",2,40,70));

        levelDictionary.Add("ExpFire", new LevelInfo("EXTRA - B",2,30,130));

        // Starts on NORMAL only when the saved NORMAL star total is strictly greater than the EASY
        // total; a tie, including zero on both, starts on EASY.
        if (GameData.GetTotalStars(Difficulty.NORMAL) > GameData.GetTotalStars(Difficulty.EASY)) {
            difficulty = Difficulty.NORMAL;
        } else {
            difficulty = Difficulty.EASY;
        }
    }

    private static string actualLoadedLevel;
    private static Difficulty difficulty;

    public static Difficulty GetDifficulty(){
        return difficulty;
    }

    /// <summary>
    /// Toggles between the two values; any value other than EASY becomes EASY.
    /// </summary>
    public static void ChangeDifficulty() {
        if (difficulty.Equals(Difficulty.EASY))
        {
            difficulty = Difficulty.NORMAL;
        }
        else
        {
            difficulty = Difficulty.EASY;
        }
    }

    /// <summary>
    /// The key is stored before the scene loads, so ReloadLevel and the getters refer to this level
    /// even though the scene actually loaded may be the easy variant.
    /// </summary>
    public static void LoadLevel(string levelName){
        actualLoadedLevel = levelName;
        SceneManager.LoadScene(GetInternalLevelName(levelName));
    }

    /// <summary>
    /// Resolves the scene name again, so a difficulty change since the last load switches between
    /// the normal and easy scene.
    /// </summary>
    public static void ReloadLevel(){
        LoadLevel(actualLoadedLevel);
    }

    /// <summary>
    /// Never returns null: an unknown key yields a world 0 placeholder named "Undefined". A null
    /// key makes TryGetValue throw.
    /// </summary>
    public static LevelInfo GetLevelInfo(string levelName) {
        LevelInfo li = null;
        if (levelDictionary.TryGetValue(levelName, out li)) {
            return li;
        }
        return new LevelInfo("Undefined",0,0,0);
    }

    public static LevelInfo GetActualLevelInfo() {
        return GetLevelInfo(actualLoadedLevel);
    }

    public static string GetActualLevelName(){
        return actualLoadedLevel;
    }

    /// <summary>
    /// Example: "LevelC4" on EASY gives "Earth_1_easy" and on NORMAL gives "LevelC4"; "BonusR" has
    /// no easy scene, so it stays "BonusR" on both.
    /// </summary>
    public static string GetInternalLevelName(string levelName) {
        LevelInfo level = GetLevelInfo(levelName);
        string internalLN = levelName;

        if (difficulty.Equals(Difficulty.EASY) && level != null && level.GetEasyVersion() != null) {
            internalLN = level.GetEasyVersion();
        }

        return internalLN;
    }


    public static string GetInternalLevelName() {
        return GetInternalLevelName(actualLoadedLevel);
    }

    /// <summary>
    /// Example: for "LevelC4" on EASY, "EARTH - 1" loses its spaces and becomes "EARTH-1_EASY";
    /// before any level is loaded the result is "Undefined_" followed by the difficulty.
    /// </summary>
    public static string GetNiceDescriptiveLevelName(){
        LevelInfo li = GetLevelInfo(actualLoadedLevel);
        string niceName = actualLoadedLevel;

        if (li != null && li.GetName() != null) {
            niceName = li.GetName().Replace(" ", string.Empty) + "_" + difficulty.ToString();
        }

        return niceName;
    }

    /// <summary>
    /// Returns a new list, so callers can change it without touching the table.
    /// </summary>
    public static List<string> GetAllLevels() {
        return new List<string>(levelDictionary.Keys);
    }

    /// <summary>
    /// Bonus and extra entries carry their world number, so they are included; world 0 returns an
    /// empty list.
    /// </summary>
    public static List<string> GetAllLevelsWorld(int world) {
        List<string> listaDeLevels = new List<string>();

        foreach(string level in GetAllLevels()){
            if (GetLevelInfo(level).GetWorld() == world) {
                listaDeLevels.Add(level);
            }
        }

        return listaDeLevels;
    }

    /// <summary>
    /// "LevelM1" is always excluded, while "LevelC4" and "LevelM2F" are excluded only when
    /// Config.EXTRA_LIFE_FIRST is false.
    /// </summary>
    public static bool IsActualNotElegibleForAds() {
        bool firstLevel = !Config.EXTRA_LIFE_FIRST && (actualLoadedLevel.Equals("LevelC4") || actualLoadedLevel.Equals("LevelM2F"));

		return firstLevel || actualLoadedLevel.Equals("LevelM1");
	}
}
