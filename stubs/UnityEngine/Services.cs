// Stand-in for the Unity engine (UnityEngine): the static services the game's scripts call (time,
// screen, application, input, logging, saved preferences, resources, immediate-mode GUI labels and
// scene loading). The host sets what a device would: screen size, touches and the connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Game time: time and deltaTime follow timeScale, so at 0 they stand still.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get { return (float)Engine.now; } }
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get { return deltaTime; } }
    }

    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static bool runInBackground;
        public static int targetFrameRate = -1;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    /// <summary>
    /// The log goes to standard error.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    /// <summary>
    /// Saved preferences, kept in a file: the path in PLAYERPREFS_PATH, else "player.prefs" in the
    /// working folder. Each value is saved at once.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "player.prefs"; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out var v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, "i:" + value); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }
    }

    /// <summary>
    /// Loads what lies under Assets/Resources beside the program: a blank asset of the asked type
    /// for a file that is there, null for one that is not.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path) { return Load<Object>(path); }

        public static T Load<T>(string path) where T : Object
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path);
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(dir) || !Directory.EnumerateFiles(dir, file + ".*").Any()) return null;
            if (typeof(T) == typeof(Object) || typeof(T) == typeof(GameObject)) return (T)(Object)new GameObject(file, true);
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = file;
            return asset;
        }
    }

    /// <summary>
    /// Labels drawn by OnGUI, gathered by Engine.GuiLabels.
    /// </summary>
    public static class GUILayout
    {
        internal static readonly List<string> labels = new List<string>();
        public static void Label(string text) { labels.Add(text); }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads scenes by name through the builder the host registered for each; the load happens at
    /// the start of the next frame, and static state stays.
    /// </summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        public static void Register(string sceneName, Action builder) { builders[sceneName] = builder; }

        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }

        internal static void Build(string sceneName) { builders[sceneName](); }
    }
}
