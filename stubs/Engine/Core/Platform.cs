// Part of the stand-in for the Unity engine: Time, Input, KeyCode, Debug, Application, Screen, SystemInfo, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Time
    {
        private static float s_deltaTime, s_unscaledDeltaTime;
        internal static bool s_inFixed;
        internal static float s_fixedAccumulator;

        public static float deltaTime => s_inFixed ? fixedDeltaTime : s_deltaTime;
        public static float unscaledDeltaTime => s_unscaledDeltaTime;
        public static float time { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            s_unscaledDeltaTime = dt;
            // deltaTime has no cap in this stub, unlike Unity, which clamps it to
            // Time.maximumDeltaTime.
            s_deltaTime = dt * timeScale;
            time += s_deltaTime;
        }

        internal static void Reset()
        {
            s_deltaTime = s_unscaledDeltaTime = s_fixedAccumulator = 0;
            time = 0;
            timeScale = 1;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
            s_inFixed = false;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2
    }

    /// <summary>State set by Host.Press/Release/Key; "down" and "up" last one frame; a press after a pending release goes down the frame after it.</summary>
    public static class Input
    {
        private static bool s_held, s_pendingDown, s_pendingUp, s_downAfterUp, s_down, s_up;
        private static Vector3 s_position;
        private static readonly HashSet<KeyCode> s_pendingKeys = new HashSet<KeyCode>(), s_keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition => s_position;

        /// <summary>
        /// Only button 0 is ever held in this stub, unlike Unity, which also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && s_held;
        public static bool GetKeyDown(KeyCode key) => s_keys.Contains(key) || (key == KeyCode.Mouse0 && s_down);

        internal static void Press(float x, float y)
        {
            s_position = new Vector3(x, y, 0);
            if (s_pendingUp)
                s_downAfterUp = true;
            else if (!s_held)
                s_pendingDown = true;
            s_held = true;
        }

        internal static void Release()
        {
            if (s_held || s_pendingDown)
                s_pendingUp = true;
            s_downAfterUp = false;
        }

        internal static void KeyTap(KeyCode k) { s_pendingKeys.Add(k); }

        internal static void BeginFrame()
        {
            s_down = s_pendingDown;
            s_up = s_pendingUp;
            if (s_down)
                s_held = true;
            if (s_up)
                s_held = false;
            s_pendingDown = s_downAfterUp;
            s_pendingUp = s_downAfterUp = false;
            s_keys.Clear();
            s_keys.UnionWith(s_pendingKeys);
            s_pendingKeys.Clear();
        }

        internal static void EndFrame()
        {
            s_down = s_up = false;
            s_keys.Clear();
        }

        internal static void Reset()
        {
            s_held = s_pendingDown = s_pendingUp = s_downAfterUp = s_down = s_up = false;
            s_position = Vector3.zero;
            s_pendingKeys.Clear();
            s_keys.Clear();
        }
    }

    /// <summary>Writes to standard error, or nothing when the environment variable UNITY_QUIET is set.</summary>
    public static class Debug
    {
        private static readonly bool s_quiet = Environment.GetEnvironmentVariable("UNITY_QUIET") != null;

        /// <summary>
        /// Always true in this stub, unlike Unity, where it is true only in the Editor and in
        /// development builds.
        /// </summary>
        public static bool isDebugBuild => true;

        private static void Write(string kind, object message, Object context)
        {
            if (!s_quiet)
                Console.Error.WriteLine(kind + (context is null ? ": " : " [" + context.name + "]: ") + message);
        }

        public static void Log(object message) { Write("Log", message, null); }
        public static void Log(object message, Object context) { Write("Log", message, context); }
        public static void LogWarning(object message) { Write("Warning", message, null); }
        public static void LogWarning(object message, Object context) { Write("Warning", message, context); }
        public static void LogError(object message) { Write("Error", message, null); }
        public static void LogError(object message, Object context) { Write("Error", message, context); }
        public static void LogException(Exception exception) { Write("Exception", exception, null); }
        public static void LogException(Exception exception, Object context) { Write("Exception", exception, context); }
    }

    public static class Application
    {
        public static string persistentDataPath => Host.DataPath;
        public static bool isEditor => false;
        /// <summary>
        /// A fixed string in this stub, unlike Unity, which returns the version set in the Player
        /// settings.
        /// </summary>
        public static string version => "1.0";

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which opens the URL in the system's default
        /// browser or handler.
        /// </summary>
        public static void OpenURL(string url) { }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Host.DeviceId;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, unlike Unity, which reports the real window or
        /// display size.
        /// </summary>
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
    }

    /// <summary>Kept in PlayerPrefs-&lt;device id&gt;.json under Application.persistentDataPath, written through on each change.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> s_values;
        private static string s_file;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (s_values != null)
                    return s_values;
                s_file = Path.Combine(Host.DataPath, "PlayerPrefs-" + Host.DeviceId + ".json");
                s_values = new Dictionary<string, string>();
                if (File.Exists(s_file))
                {
                    try
                    {
                        s_values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(s_file)) ?? s_values;
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarning("PlayerPrefs: unreadable " + s_file + ": " + e.Message);
                    }
                }
                return s_values;
            }
        }

        internal static void Reload() { s_values = null; }

        /// <summary>
        /// Every change is written to disk at once in this stub, unlike Unity, which keeps changes
        /// in memory until Save is called or the application quits.
        /// </summary>
        private static void Put(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        private static string Get(string key, char kind) =>
            Values.TryGetValue(key, out string v) && v.Length > 0 && v[0] == kind ? v.Substring(1) : null;

        public static void SetInt(string key, int value) { Put(key, "i" + value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Put(key, "s" + value); }
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => int.TryParse(Get(key, 'i'), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            Dictionary<string, string> values = Values;
            Directory.CreateDirectory(Path.GetDirectoryName(s_file));
            File.WriteAllText(s_file, JsonSerializer.Serialize(values));
        }
    }
}
