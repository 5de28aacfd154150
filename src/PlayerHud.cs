using UnityEngine;

/// <summary>
/// Level HUD data: lives, collectors, level time and the last planet the living player was near.
/// </summary>
public class PlayerHud : MonoBehaviour
{
    private int lives = 3;
    private int stars;
    private int totalStars;
    private float time;
    private bool timeStopped;
    private Transform lastPlanet;

    void Update()
    {
        if (!timeStopped) time += Time.deltaTime;
        if (Utils.Player != null)
        {
            Transform closest = Utils.Player.transform.GetClosestPlanet();
            if (closest != null) lastPlanet = closest;
        }
    }

    // Sent by each collector at start.
    void AddExistingStar()
    {
        totalStars++;
    }

    // Sent when a collector is taken.
    void AddStar()
    {
        stars++;
    }

    public void AddHeart()
    {
        lives++;
    }

    public void StopTimeCount()
    {
        timeStopped = true;
    }

    /// <summary>
    /// Level time in whole seconds.
    /// </summary>
    public int GetTime()
    {
        return Mathf.FloorToInt(time);
    }

    /// <summary>
    /// The level's allowed time.
    /// </summary>
    public int GetTotalTime()
    {
        return LevelConfig.GetActualLevelInfo().GetTime();
    }

    public int GetLives()
    {
        return lives;
    }

    public int GetStars()
    {
        return stars;
    }

    public int GetTotalStars()
    {
        return totalStars;
    }

    public Transform GetLastPlanet()
    {
        return lastPlanet;
    }

    public void IncrementCredits(int number, bool sound)
    {
        GameData.IncrementCredits(number);
        if (sound) Utils.SoundScript.Play(Sound.Clips.COLLECTOR_ESPECIAL);
    }
}
