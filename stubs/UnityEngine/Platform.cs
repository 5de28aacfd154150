// Stand-in for the engine's platform services: Application, Debug, PlayerPrefs (kept in a file under
// persistentDataPath), Resources (prefabs the host registers), Screen and touch Input, all set by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum SystemLanguage { English, French, German, Portuguese, Spanish, Unknown }

    public static class Application
    {
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static int targetFrameRate = -1;
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-save");
        /// <summary>The URLs opened, in order, and whether Quit was called.</summary>
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitCalled;

        /// <summary>
        /// Only records the URL and logs it, where Unity hands the URL to the device's browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
        /// <summary>
        /// Only sets quitCalled and logs, where Unity's Application.Quit closes the running player.
        /// </summary>
        public static void Quit() { quitCalled = true; Debug.Log("Quit"); }

        internal static void Reset()
        {
            systemLanguage = SystemLanguage.English;
            targetFrameRate = -1;
            openedURLs.Clear();
            quitCalled = false;
        }
    }

    public static class Debug
    {
        public static readonly List<string> logs = new List<string>();
        public static readonly List<string> errors = new List<string>();

        public static void Log(object message) { logs.Add("" + message); Console.WriteLine("" + message); }
        public static void LogError(object message) { errors.Add("" + message); Console.WriteLine("ERROR " + message); }
        public static void LogException(Exception e) { LogError(e); }
    }

    /// <summary>Typed key/values kept in playerprefs.json, written on Save and when the program ends, as the engine does on quit.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        static bool changed;

        static PlayerPrefs() { AppDomain.CurrentDomain.ProcessExit += (sender, e) => { if (changed) Save(); }; }

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Set(string key, string typed) { Values[key] = typed; changed = true; }

        static string Get(string key, string type)
        {
            string v;
            return Values.TryGetValue(key, out v) && v.StartsWith(type) ? v.Substring(2) : null;
        }

        public static void SetInt(string key, int value) { Set(key, "i:" + value); }
        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, "i:"); return v == null ? defaultValue : int.Parse(v); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v = Get(key, "f:");
            return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, "s:") ?? defaultValue; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
            changed = false;
        }
    }

    /// <summary>Assets by name: prefabs the host registers, else a blank placeholder of that name.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>Builds a prefab: an object outside the scene that Instantiate copies.</summary>
        public static void Register(string name, Action<GameObject> build)
        {
            Engine.creatingAsset = true;
            try
            {
                GameObject prefab = new GameObject(name);
                build(prefab);
                prefabs[name] = prefab;
            }
            finally
            {
                Engine.creatingAsset = false;
            }
        }

        public static Object Load(string path)
        {
            // An unknown path gets a blank placeholder prefab here, where Unity's Resources.Load
            // returns null when no asset is found.
            if (!prefabs.ContainsKey(path)) Register(path, go => { });
            return prefabs[path];
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T).IsAssignableFrom(typeof(GameObject))) return (T)Load(path);
            // Any type other than GameObject or its bases gets a fresh instance named after the
            // path, whether or not such an asset exists; Unity returns null when none is found.
            T asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = path;
            return asset;
        }

        /// <summary>
        /// Does nothing here, where Unity's version unloads unreferenced assets and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        /// <summary>0 when the device does not report it.</summary>
        public static float dpi;

        internal static void Reset() { width = 1280; height = 720; dpi = 0; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        /// <summary>Set by the host before a frame.</summary>
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }
}
