/*
 * Holds one level's display name, world, star value, time and optional easy scene name, all fixed
 * at construction. Only the time depends on LevelConfig's current difficulty.
 */
using UnityEngine;

public class LevelInfo
{
    private string name;
    private int time;
    private int stars;
    private int world;
    private string easyVersion;

    /// <summary>
    /// Leaves easyVersion null, which makes LevelConfig load the level's own key as the scene in
    /// both difficulties.
    /// </summary>
    public LevelInfo(string name, int world, int stars, int time) {
        this.name = name;
        this.stars = stars;
        this.time = time;
        this.world = world;
        this.easyVersion = null;
    }

    public LevelInfo(string name, int world, int stars, int time, string easyVersion) {
        this.name = name;
        this.stars = stars;
        this.time = time;
        this.world = world;
        this.easyVersion = easyVersion;
    }

    public string GetName() {
        return this.name;
    }

    /// <summary>
    /// Reads the difficulty on every call, so a time of 40 reads as 50 on EASY and 40 on NORMAL.
    /// </summary>
    public int GetTime() {
        if (LevelConfig.GetDifficulty().Equals(Difficulty.EASY)) {
            return this.time + 10;
        }
        return this.time;
    }

    public int GetStars() {
        return this.stars;
    }

    public int GetWorld() {
        return this.world;
    }

    public string GetEasyVersion() {
        return this.easyVersion;
    }
}
