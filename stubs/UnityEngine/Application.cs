// Stand-in for UnityEngine's Resources, PlayerPrefs (kept in memory), Application, SystemInfo,
// Debug, Time, Input and their enums.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    // Reads Resources/ beside the binaries; prefabs come from what the example registered.
    public static class Resources
    {
        static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Engine.GetResource(path); }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                foreach (string ext in new[] { ".json", ".txt" })
                {
                    string file = Path.Combine(Root, path + ext);
                    // Only a .json file and then a .txt file are tried; Unity also takes other
                    // text extensions such as .xml or .bytes.
                    if (File.Exists(file)) return (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
                }
                return null;
            }
            // LoadSprite only checks that the .png exists and names the Sprite after it; the image
            // itself is never read.
            if (typeof(T) == typeof(Sprite)) return (T)(Object)LoadSprite(Path.Combine(Root, path + ".png"));
            return Engine.GetResource(path) as T;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Root, path);
            if (typeof(T) != typeof(Sprite) || !Directory.Exists(folder)) return new T[0];
            // Only Sprites are found, in ordinal file-name order; any other type gives an empty
            // array, unlike Unity.
            return Directory.GetFiles(folder, "*.png").OrderBy(f => f, StringComparer.Ordinal).Select(f => (T)(Object)LoadSprite(f)).ToArray();
        }

        static Sprite LoadSprite(string file)
        {
            file = Path.GetFullPath(file);
            if (!File.Exists(file)) return null;
            Sprite s;
            if (!sprites.TryGetValue(file, out s)) sprites[file] = s = new Sprite { name = Path.GetFileNameWithoutExtension(file) };
            return s;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        /// <summary>
        /// Values live only in memory and Save writes nothing, so a new run starts empty, unlike
        /// Unity, which keeps prefs on disk.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() { values.Clear(); }
    }

    public enum SystemLanguage { English, French, Spanish, Unknown }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public enum KeyCode { None, C, Space, Escape }

    public static class Application
    {
        /// <summary>
        /// Fixed answers: never the editor, always Android and version 1.0, whatever the host runs
        /// on.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string version { get { return "1.0"; } }
        public static int targetFrameRate = -1;

        // From the LANG environment variable.
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                if (lang.StartsWith("en")) return SystemLanguage.English;
                if (lang.StartsWith("fr")) return SystemLanguage.French;
                if (lang.StartsWith("es")) return SystemLanguage.Spanish;
                return SystemLanguage.Unknown;
            }
        }

        /// <summary>The example ends.</summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quitRequested = true;
        }
    }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Break() { }
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();

        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
    }

    // The mouse and the keys, set by the example (or a test) before a frame runs.
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        internal static bool mouseHeld { get; private set; }

        public static void SetMouse(Vector3 position, bool held)
        {
            mousePosition = position;
            mouseHeld = held;
        }

        /// <summary>The key is down in the next frame.</summary>
        public static void PressKey(KeyCode key) { down.Add(key); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        internal static void EndFrame() { down.Clear(); }

        internal static void Reset()
        {
            down.Clear();
            mouseHeld = false;
        }
    }
}
