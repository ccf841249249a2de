// Stand-in for Unity's runtime services: Debug, PlayerPrefs (in memory), Application, Screen, Resources, Handheld.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        /// <summary>
        /// Draws nothing in this stub, unlike Unity's scene-view line.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and Save does nothing, whereas Unity's PlayerPrefs writes
        /// them to disk.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        // The URLs opened, for the host to read.
        public static readonly List<string> OpenedUrls = new List<string>();

        public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }

        /// <summary>
        /// Only logs here, while Unity's Quit closes the running player.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }

        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }

        [Obsolete("Use SceneManager.GetActiveScene")]
        public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed defaults the host can set, unlike Unity's read-only size of the real screen.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing here, unlike Unity, which vibrates the device.
        /// </summary>
        public static void Vibrate() { }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // Stand-in only: the host puts an asset (a prefab made with FrameDriver.Asset, a sprite, a clip) under its path.
        public static void Add(string path, Object asset) { assets[path] = asset; }

        internal static void Clear() { assets.Clear(); }

        public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string prefix = path.TrimEnd('/') + "/";
            List<string> keys = new List<string>(assets.Keys);
            keys.Sort(StringComparer.Ordinal);
            List<T> list = new List<T>();
            foreach (string key in keys)
                if ((path.Length == 0 || key.StartsWith(prefix)) && assets[key] is T t) list.Add(t);
            return list.ToArray();
        }
    }

    // Attributes the scripts carry for the editor.
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
}
