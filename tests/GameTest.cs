global using static Host;
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's state is static (Config, LevelConfig, GameData, the engine stand-in): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine, an empty save folder, the game's static classes back to their
/// start values, and the engine's part (objects, frames, touches, physics messages) as small helpers.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("MESSAGE_SERVER_URL", null);
        foreach (Type t in new[] { typeof(Config), typeof(LevelConfig), typeof(GameData), typeof(AdUtils), typeof(Utils),
            typeof(VisualUtils), typeof(Sound), typeof(SocialUtils), typeof(GameCenterUtils) })
            Restart(t);
    }

    /// <summary>A class's statics as a new start of the program has them: cleared, then its static initialiser run again.</summary>
    protected static void Restart(Type t)
    {
        foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        if (t.TypeInitializer == null) return;
        // Reflection will not run a type initializer twice; a call from emitted code does.
        DynamicMethod restart = new DynamicMethod("Restart" + t.Name, null, Type.EmptyTypes, t.Module, true);
        ILGenerator il = restart.GetILGenerator();
        il.Emit(OpCodes.Call, t.TypeInitializer);
        il.Emit(OpCodes.Ret);
        restart.Invoke(null, null);
    }

    public void Dispose()
    {
        Engine.Reset();
        PlayerPrefs.Save();
        if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
    }

    /// <summary>An object with one component, returned.</summary>
    protected static T Add<T>(string name, Transform parent = null, Vector3 position = default, string tag = "Untagged") where T : Component
    {
        return Obj(name, parent, position, tag, typeof(T)).GetComponent<T>();
    }

    /// <summary>An inactive child (a panel the scripts open), under an active parent.</summary>
    protected static GameObject Hidden(string name, Transform parent)
    {
        GameObject go = Obj(name, parent, parent.position);
        go.SetActive(false);
        return go;
    }

    protected static void Run(float seconds) { Engine.Run(seconds); }

    /// <summary>
    /// A level: HUD, a planet at the origin, the player standing on it (layer 10, as the laser's mask
    /// needs), the pause button, the end menu (share buttons, extra life) and the level-complete panel.
    /// </summary>
    protected static GameObject Level()
    {
        Common(true);
        Add<PlayerHud>("Hud");
        Obj("Planet", null, Vector3.zero, Tag.PLANET);
        Obj("PauseButton", null, Vector3.zero, Tag.PAUSE_BUTTON);
        GameObject endMenu = Hidden("EndMenuPanel", Obj("EndMenu", null, Vector3.zero, Tag.END_MENU).transform);
        Obj("ShareTwitter", endMenu.transform);
        Obj("ShareFacebook", endMenu.transform);
        GameObject extraLife = Obj("ExtraLife", endMenu.transform);
        Add<Text>("Text", extraLife.transform);
        extraLife.AddComponent<ExtraLife>();
        extraLife.SetActive(false);
        GameObject score = Hidden("Score", Obj("LevelCompleteParent").transform);
        for (int i = 1; i <= 3; i++) Add<Image>("Star" + i, score.transform).color = Color.black;
        score.AddComponent<LevelComplete>();
        RegisterPrefabs();
        GameObject player = Obj("Hemera", null, new Vector3(0, 3, 0), Tag.PLAYER, typeof(Rigidbody), typeof(Collider), typeof(Player));
        player.layer = 10;
        return player;
    }

    protected static void RegisterPrefabs()
    {
        Resources.Register("Casco", go => { go.AddComponent<Rigidbody>(); go.AddComponent<Casco>(); });
        Resources.Register("HemeraAlma", go => { });
        Resources.Register("Hemera", go =>
        {
            go.tag = Tag.PLAYER;
            go.layer = 10;
            go.AddComponent<Rigidbody>();
            go.AddComponent<Collider>();
            go.AddComponent<Player>();
            Obj("Head", go.transform, Vector3.zero, Tag.PLAYER_HEAD, typeof(AudioListener));
        });
    }

    protected static void Trigger(GameObject target, GameObject other)
    {
        target.SendMessage("OnTriggerEnter", other.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
    }

    protected static void Collide(GameObject target, GameObject other, Vector3 point)
    {
        target.SendMessage("OnCollisionEnter", new Collision(other, point), SendMessageOptions.DontRequireReceiver);
    }

    protected static Color Tint(MenuButton button) { return button.GetComponent<SpriteRenderer>().color; }
}
