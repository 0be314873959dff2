// Stand-in for UnityEngine.Time, Application, RuntimePlatform, PlayerPrefs and Debug (simulated clock, prefs file under persistentDataPath, console log).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// Simulated time: advanced only by Host.Step.
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static double timeAsDouble { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
        WebGLPlayer = 17,
    }

    public static class Application
    {
        static string _persistentDataPath;

        /// Settable (tests point it at a temporary folder); created on first use.
        public static string persistentDataPath
        {
            get
            {
                var p = _persistentDataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), productName);
                Directory.CreateDirectory(p);
                return p;
            }
            // Unity's persistentDataPath has no setter; this one replaces the default folder.
            set => _persistentDataPath = value;
        }

        /// The project builds for Android (UNITY_ANDROID).
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        /// <summary>
        /// Settable here with a fixed default, where Unity's productName is read-only and comes
        /// from the player settings.
        /// </summary>
        public static string productName { get; set; } = "Solmeren";

        /// <summary>
        /// Only prints the URL, where Unity opens it outside the app.
        /// </summary>
        public static void OpenURL(string url) => Console.Out.WriteLine($"OpenURL: {url}");

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// Raised by every Debug.Log*.
        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Always passes an empty stack trace string, where Unity fills it in according to its
        /// stack trace logging settings.
        /// </summary>
        internal static void Logged(string message, LogType type) => logMessageReceived?.Invoke(message, "", type);
    }

    public enum LogType { Error, Warning, Log, Exception }

    /// Kept in memory, read from and saved to <persistentDataPath>/PlayerPrefs.json.
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> _prefs;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, JsonElement> Prefs =>
            _prefs ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();

        internal static void Clear() => _prefs = null;

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void SetInt(string key, int value) => Prefs[key] = JsonSerializer.SerializeToElement(value);
        public static int GetInt(string key, int defaultValue) => Prefs.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : defaultValue;
        public static void SetString(string key, string value) => Prefs[key] = JsonSerializer.SerializeToElement(value);
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
    }

    public static class Debug
    {
        public static void Log(object message) => Write(message?.ToString() ?? "Null", "", LogType.Log);
        public static void LogWarning(object message) => Write(message?.ToString() ?? "Null", "Warning: ", LogType.Warning);
        public static void LogError(object message) => Write(message?.ToString() ?? "Null", "Error: ", LogType.Error);
        public static void LogException(Exception exception) => Write(exception.ToString(), "Exception: ", LogType.Exception);

        static void Write(string message, string prefix, LogType type)
        {
            Console.Out.WriteLine(prefix + message);
            Application.Logged(message, type);
        }
    }
}
