using UnityEngine;

/// <summary>
/// Scene lookups found on first use and kept. A destroyed object compares equal to null, so a
/// stale cache is found again; DestroyUtils forgets them all before a scene change.
/// </summary>
public static class Utils
{
    private static GameObject player;
    private static Player playerScript;
    private static PlayerHud playerHudScript;
    private static CameraMovement cameraMScript;
    private static Sound soundScript;

    public static GameObject Player {
        get {
            if (player == null) player = GameObject.FindGameObjectWithTag(Tag.PLAYER);
            return player;
        }
    }

    public static Player PlayerScript {
        get {
            if (playerScript == null) playerScript = Player.GetComponent<Player>();
            return playerScript;
        }
    }

    public static PlayerHud PlayerHudScript {
        get {
            if (playerHudScript == null) playerHudScript = GameObject.FindObjectOfType<PlayerHud>();
            return playerHudScript;
        }
    }

    public static CameraMovement CameraMScript {
        get {
            if (cameraMScript == null) cameraMScript = Camera.main.GetComponent<CameraMovement>();
            return cameraMScript;
        }
    }

    public static Sound SoundScript {
        get {
            if (soundScript == null) soundScript = GameObject.FindGameObjectWithTag(Tag.SOUND).GetComponent<Sound>();
            return soundScript;
        }
    }

    public static void DestroyUtils() {
        player = null;
        playerScript = null;
        playerHudScript = null;
        cameraMScript = null;
        soundScript = null;
    }

    /// <summary>
    /// Called after ExtraLife spawned a new player.
    /// </summary>
    public static void ResetPlayer() {
        player = null;
        playerScript = null;
    }

    public static bool IsBossLevel {
        get { return GameObject.FindGameObjectWithTag("Boss") != null; }
    }

    /// <summary>
    /// World of the level LevelConfig last loaded.
    /// </summary>
    public static int GetWorld {
        get { return LevelConfig.GetActualLevelInfo().GetWorld(); }
    }

    /// <summary>
    /// Environment the Sound last started.
    /// </summary>
    public static Sound.SoundEnvironment SoundEnvironment {
        get { return Sound.CurrentEnvironment; }
    }

    /// <summary>
    /// Diagonal under 7 inches; false when the dpi is unknown (0).
    /// </summary>
    public static bool IsSmallScreen() {
        if (Screen.dpi <= 0) return false;
        float diagonal = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi;
        return diagonal < 7f;
    }

    public static void DeleteICloudProgress() {
        iCloudUtils cloud = GameObject.FindObjectOfType<iCloudUtils>();
        if (cloud != null) cloud.DeleteCloudData();
    }
}
