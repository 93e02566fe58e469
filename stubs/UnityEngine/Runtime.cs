// Stand-in for UnityEngine's runtime services: Time, Input (fed by the caller instead of a
// device), Screen, Application, PlayerPrefs (kept in a text file), Debug, Random and SystemInfo.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double scaledTime;
        static float frameDelta, fixedBacklog;
        internal static bool inFixedStep;

        public static float timeScale = 1f;
        /// <summary>
        /// Unity exposes fixedDeltaTime publicly; here only the engine can change it.
        /// </summary>
        internal static float fixedDeltaTime = 0.02f;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
        /// <summary>
        /// No smoothing is done, unlike Unity, which averages deltaTime over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float time => (float)scaledTime;
        internal static double timeAsDouble => scaledTime;
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;

        internal static void Reset()
        {
            scaledTime = 0;
            frameDelta = fixedBacklog = 0;
            timeScale = 1;
            fixedDeltaTime = 0.02f;
            inFixedStep = false;
        }

        internal static void BeginFrame(float realDelta)
        {
            frameDelta = realDelta * timeScale;
            scaledTime += frameDelta;
            fixedBacklog += frameDelta;
        }

        internal static bool TakeFixedStep()
        {
            if (timeScale <= 0 || fixedBacklog < fixedDeltaTime - 1e-5f) return false;
            fixedBacklog -= fixedDeltaTime;
            inFixedStep = true;
            return true;
        }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftShift, LeftControl, Mouse0
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>(), released = new HashSet<string>();
        static Vector3 mouse, lastMouse;
        static bool mouseHeld, mouseDown, mouseUp;

        public static Vector3 acceleration => Vector3.zero;
        public static Vector3 mousePosition => mouse;
        public static bool touchSupported => false;
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");

        /// <summary>Unity's key string for a KeyCode name or a key string ("UpArrow" and "up" give "up").</summary>
        internal static string KeyName(string name)
        {
            // A name that is neither a KeyCode nor listed is just lower-cased and reads as not
            // held, whereas Unity's GetKey throws an ArgumentException for an unknown key name.
            if (!Enum.TryParse(name, true, out KeyCode code) || int.TryParse(name, out _)) return name.ToLowerInvariant();
            return KeyName(code);
        }
        static string KeyName(KeyCode code) => code switch
        {
            KeyCode.UpArrow => "up",
            KeyCode.DownArrow => "down",
            KeyCode.LeftArrow => "left",
            KeyCode.RightArrow => "right",
            KeyCode.LeftControl => "left ctrl",
            KeyCode.LeftShift => "left shift",
            _ => code.ToString().ToLowerInvariant(),
        };

        public static bool GetKey(string name) => held.Contains(KeyName(name));
        public static bool GetKeyDown(string name) => pressed.Contains(KeyName(name));
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(KeyName(key));
        public static bool GetKeyUp(string name) => released.Contains(KeyName(name));
        public static bool GetKeyUp(KeyCode key) => released.Contains(KeyName(key));

        /// <summary>
        /// Only the left button (0) exists here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        static float Pair(string plus, string minus) => (held.Contains(plus) ? 1 : 0) - (held.Contains(minus) ? 1 : 0);

        /// <summary>
        /// The key axes jump straight to -1, 0 or 1 with no ramp, unlike Unity's default axes,
        /// which ease in and out through sensitivity and gravity.
        /// </summary>
        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => Mathf.Clamp(Pair("right", "left") + Pair("d", "a"), -1, 1),
            "Vertical" => Mathf.Clamp(Pair("up", "down") + Pair("w", "s"), -1, 1),
            "Mouse X" => (mouse.x - lastMouse.x) * 0.1f,
            "Mouse Y" => (mouse.y - lastMouse.y) * 0.1f,
            "Fire1" => mouseHeld || held.Contains("left ctrl") ? 1 : 0,
            _ => throw new ArgumentException("Input Axis " + axisName + " is not setup."),
        };

        /// <summary>Holds or releases a key; GetKeyDown or GetKeyUp is true for the next frame.</summary>
        public static void SetKey(string name, bool down)
        {
            string key = KeyName(name);
            if (down && held.Add(key)) pressed.Add(key);
            if (!down && held.Remove(key)) released.Add(key);
        }

        /// <summary>Moves the mouse to a screen pixel; button: true pressed, false released, null unchanged.</summary>
        public static void SetMouse(float x, float y, bool? button)
        {
            mouse = new Vector3(x, y, 0);
            if (button == true && !mouseHeld) { mouseHeld = true; mouseDown = true; }
            if (button == false && mouseHeld) { mouseHeld = false; mouseUp = true; }
        }

        internal static void EndFrame()
        {
            pressed.Clear();
            released.Clear();
            mouseDown = mouseUp = false;
            lastMouse = mouse;
        }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
            mouse = lastMouse = Vector3.zero;
            mouseHeld = false;
        }
    }

    public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        static ScreenOrientation current = ScreenOrientation.LandscapeLeft;
        /// <summary>
        /// These are plain writable fields with a fixed default size, whereas Unity's Screen.width
        /// and height are read-only and come from the display.
        /// </summary>
        public static int width = 800, height = 480;
        public static int sleepTimeout = -2; // the system's setting

        /// <summary>Turning between portrait and landscape swaps width and height, as a device does.</summary>
        public static ScreenOrientation orientation
        {
            get => current;
            set
            {
                bool portrait = value == ScreenOrientation.Portrait;
                if (portrait == width > height) (width, height) = (height, width);
                current = value;
            }
        }
    }

    public static class Application
    {
        public static bool isPlaying = true;
        public static bool quitRequested { get; private set; }
        /// <summary>
        /// Only a flag is raised and play goes on, unlike Unity, where Quit shuts the player down.
        /// </summary>
        public static void Quit() => quitRequested = true;
        internal static void Reset() => quitRequested = false;
    }

    /// <summary>
    /// Keys in a text file, one a line (key, type, value, tab-separated): Save() writes it and the
    /// next start reads it. The PLAYERPREFS_FILE environment variable points at another file than
    /// PlayerPrefs.txt in the working folder.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string p && p != "" ? p : "PlayerPrefs.txt";

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        values[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
                            : p[1] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
                    }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void DeleteKey(string key) => Values.Remove(key);

        /// <summary>Every key with its value, for the start's "prefs" command.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All() => Values.OrderBy(p => p.Key, StringComparer.Ordinal);

        /// <summary>
        /// Changes reach the file only through this call; Unity also writes PlayerPrefs to disk
        /// when the application quits.
        /// </summary>
        public static void Save() =>
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string")
                + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        internal static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        /// <summary>
        /// NextDouble is below 1, so max itself is never returned, unlike Unity's float Range,
        /// which includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects => true;
    }
}
