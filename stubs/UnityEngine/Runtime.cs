// Stand-in for Unity's runtime services: Time, Debug, Application (persistentDataPath comes from
// the environment variable GAME_DATA_PATH), Screen, QualitySettings, Cursor, PlayerPrefs (kept in a
// file), JsonUtility (public fields) and Input (what the host presses).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = time = unscaledTime = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("[log] " + message); }
        public static void LogWarning(object message) { Engine.Print("[warning] " + message); }
        /// <summary>
        /// Draws nothing in this stub; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static int targetFrameRate { get; set; } = -1;
        public static bool isFocused { get; internal set; } = true;

        public static void Quit()
        {
            Engine.Print("[quit]");
            Engine.QuitRequested = true;
        }

        /// <summary>Host: the window loses or regains focus; OnApplicationFocus goes to every behaviour.</summary>
        public static void SetFocus(bool focus)
        {
            isFocused = focus;
            Engine.BroadcastAll("OnApplicationFocus", focus);
        }
    }

    public enum FullScreenMode { ExclusiveFullScreen, Windowed }

    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class Screen
    {
        static readonly Resolution[] all =
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1600, height = 900, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
        };
        /// <summary>
        /// This stub always gives the same three 60 Hz modes, whatever the display; Unity lists the
        /// modes the monitor supports.
        /// </summary>
        public static Resolution[] resolutions { get { return (Resolution[])all.Clone(); } }
        public static Resolution currentResolution { get; private set; } = all[2];
        public static bool fullScreen { get; set; } = true;
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.ExclusiveFullScreen;
        public static int width { get { return currentResolution.width; } }
        public static int height { get { return currentResolution.height; } }
        /// <summary>
        /// Here the new size shows in width and height at once; Unity applies a resolution change
        /// when the current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool full)
        {
            currentResolution = new Resolution { width = w, height = h, refreshRate = 60 };
            fullScreen = full;
            Engine.Print("[screen] " + w + "x" + h);
        }
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static int vSyncCount { get; set; } = 1;
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        /// <summary>Host and tests: forget the cached values so the next read goes to the file again.</summary>
        public static void Reload() { values = null; }

        /// <summary>
        /// Every write goes to the file at once here; Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        static void Set(string key, string v) { Values[key] = v; Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static string GetString(string key, string def) { return Values.TryGetValue(key, out string v) ? v : def; }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions plain = new JsonSerializerOptions { IncludeFields = true };
        static readonly JsonSerializerOptions pretty = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        public static string ToJson(object obj, bool prettyPrint)
        {
            // System.Text.Json also writes public properties, which Unity's JsonUtility leaves out
            // because it serializes fields only.
            return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : plain);
        }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, plain); }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> tapped = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static string typed = "";

        public static string inputString { get { return typed; } }
        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode k) { return held.Contains(k) || tapped.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        /// <summary>
        /// No code here adds to axes, so every axis reads 0, including names that were never set
        /// up; Unity throws an ArgumentException for those.
        /// </summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }

        /// <summary>Host: the key goes down for the next frame and comes up after it.</summary>
        public static void Press(KeyCode k) { down.Add(k); tapped.Add(k); }
        /// <summary>Host: the key goes down and stays held until Release.</summary>
        public static void Hold(KeyCode k) { if (held.Add(k)) down.Add(k); }
        public static void Release(KeyCode k) { held.Remove(k); }
        /// <summary>Host: the characters typed during the next frame.</summary>
        public static void Type(string text) { typed += text; }

        internal static IEnumerable<KeyCode> PressedThisFrame() { return down.ToList(); }

        internal static void EndFrame()
        {
            down.Clear();
            tapped.Clear();
            typed = "";
        }

        internal static void Reset()
        {
            EndFrame();
            held.Clear();
            axes.Clear();
        }
    }

    public enum EventType { KeyDown, KeyUp, Repaint }

    public class Event
    {
        public static Event current { get; set; }
        public EventType type;
        public KeyCode keyCode;
        public bool shift;
        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
    }
}
