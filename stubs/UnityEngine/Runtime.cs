// Stand-in for the Unity engine: time, input, application paths, preferences, cursor, screen,
// debug log, resources and the settings classes the scripts read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        static float scaled, unscaled, dtUnscaled;
        internal static bool inFixedStep;
        internal static float levelLoadTime;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// maximumDeltaTime is stored but never read, so deltaTime here is not capped by it as it
        /// is in Unity.
        /// </summary>
        public static float maximumDeltaTime = 0.3333f;
        public static int frameCount { get; private set; }
        public static float time => scaled;
        /// <summary>
        /// The frame step the host passes to Advance, times timeScale, with no cap; a host step of
        /// 1 s at timeScale 0.5 gives 0.5.
        /// </summary>
        public static float deltaTime => dtUnscaled * timeScale;
        public static float unscaledDeltaTime => dtUnscaled;
        public static float unscaledTime => unscaled;
        public static float realtimeSinceStartup => unscaled;
        public static float timeSinceLevelLoad => scaled - levelLoadTime;
        /// <summary>
        /// The same value as deltaTime with no smoothing, unlike Unity, which averages over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        /// <summary>
        /// Follows the frame clock, unlike Unity, where fixedTime moves in steps of fixedDeltaTime.
        /// </summary>
        public static float fixedTime => scaled;
        internal static void Advance(float dt) { dtUnscaled = dt; unscaled += dt; scaled += dt * timeScale; frameCount++; }
        internal static void Reset() { scaled = unscaled = dtUnscaled = 0; timeScale = 1; frameCount = 0; levelLoadTime = 0; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressQueue = new HashSet<KeyCode>(), releaseQueue = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly List<Event> events = new List<Event>();
        static string typed = "", typedQueue = "";
        public static Vector3 mousePosition;
        /// <summary>
        /// Always true in this stub, whatever the machine has.
        /// </summary>
        public static bool mousePresent => true;

        // ---- what the host does
        public static void Press(KeyCode k) { pressQueue.Add(k); events.Add(new Event { type = EventType.KeyDown, keyCode = k }); }
        public static void Release(KeyCode k) { releaseQueue.Add(k); events.Add(new Event { type = EventType.KeyUp, keyCode = k }); }
        public static void Type(string chars) { typedQueue += chars; }
        public static void SetAxis(string axis, float v) { axes[axis] = v; }
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); pressQueue.Clear(); releaseQueue.Clear(); axes.Clear(); events.Clear(); typed = typedQueue = ""; mousePosition = Vector3.zero; }
        internal static void BeginFrame()
        {
            foreach (KeyCode k in pressQueue) { if (held.Add(k)) down.Add(k); }
            foreach (KeyCode k in releaseQueue) { if (held.Remove(k)) up.Add(k); }
            pressQueue.Clear(); releaseQueue.Clear();
            typed = typedQueue; typedQueue = "";
        }
        internal static void EndFrame() { down.Clear(); up.Clear(); typed = ""; axes["Mouse X"] = 0; axes["Mouse Y"] = 0; axes["Mouse ScrollWheel"] = 0; }
        internal static List<Event> TakeEvents() { List<Event> l = events.ToList(); events.Clear(); return l; }

        // ---- what the scripts read
        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => up.Contains(k);
        public static bool GetKey(string k) => GetKey(Parse(k));
        public static bool GetKeyDown(string k) => GetKeyDown(Parse(k));
        /// <summary>
        /// Only enum member names match, in any case, and an unknown name reads as None and so
        /// gives false, where Unity throws for a key name it does not know.
        /// </summary>
        static KeyCode Parse(string k) => Enum.TryParse(k, true, out KeyCode c) ? c : KeyCode.None;
        public static bool GetMouseButton(int b) => GetKey(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonDown(int b) => GetKeyDown(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonUp(int b) => GetKeyUp(KeyCode.Mouse0 + b);
        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => down.Count > 0;
        public static string inputString => typed;

        static KeyCode[] Button(string n)
        {
            switch (n)
            {
                case "Fire1": return new[] { KeyCode.Mouse0, KeyCode.LeftControl };
                case "Fire2": return new[] { KeyCode.Mouse1, KeyCode.LeftAlt };
                case "Fire3": return new[] { KeyCode.Mouse2, KeyCode.LeftShift };
                case "Jump": return new[] { KeyCode.Space };
                case "Submit": return new[] { KeyCode.Return };
                case "Cancel": return new[] { KeyCode.Escape };
                default: throw new ArgumentException("Input Button " + n + " is not setup.");
            }
        }
        public static bool GetButton(string n) => Button(n).Any(GetKey);
        public static bool GetButtonDown(string n) => Button(n).Any(GetKeyDown);
        public static bool GetButtonUp(string n) => Button(n).Any(GetKeyUp);
        /// <summary>
        /// The result jumps straight to the keys' value plus any value set with SetAxis, with no
        /// smoothing, and GetAxisRaw gives the same; pressing D with a Horizontal axis set to 0.5
        /// gives 1.5.
        /// </summary>
        public static float GetAxis(string n)
        {
            if (n == "Horizontal") return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1 : 0) + Axis(n);
            if (n == "Vertical") return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1 : 0) + Axis(n);
            return Axis(n);
        }
        public static float GetAxisRaw(string n) => GetAxis(n);
        static float Axis(string n) => axes.TryGetValue(n, out float v) ? v : 0;
    }

    public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout, Used = 12 }
    public class Event
    {
        public static Event current;
        public EventType type;
        public KeyCode keyCode;
        public char character;
        public bool isKey => type == EventType.KeyDown || type == EventType.KeyUp;
        public bool isMouse => type == EventType.MouseDown || type == EventType.MouseUp;
        public bool shift, control, alt;
        public Vector2 mousePosition;
        public void Use() { type = EventType.Used; }
    }

    public enum RuntimePlatform { WindowsPlayer = 2, LinuxPlayer = 13, WindowsEditor = 7 }
    public enum SystemLanguage { German = 12, English = 10 }

    public static class Application
    {
        /// <summary>The host sets the install folder; the data folder is &lt;install&gt;/&lt;productName&gt;_Data.</summary>
        public static string installFolder = Directory.GetCurrentDirectory();
        public static string productName = "Krok";
        public static string version = "1.0";
        public static string dataPath => Path.Combine(installFolder, productName + "_Data").Replace('\\', '/');
        /// <summary>
        /// Under the install folder here, not in the per-user folder Unity uses.
        /// </summary>
        public static string persistentDataPath => Path.Combine(installFolder, "persistent").Replace('\\', '/');
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool runInBackground;
        public static int targetFrameRate = -1;
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
        public static SystemLanguage systemLanguage => SystemLanguage.German;
        /// <summary>
        /// Only sets a flag for the host; the quitting event is not raised here.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
        /// <summary>
        /// Logs the address instead of opening it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static event Action quitting;
        internal static void Reset() { runInBackground = false; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> data = new Dictionary<string, string>();
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        internal static void Reload()
        {
            data = System.IO.File.Exists(File)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
                : new Dictionary<string, string>();
        }
        /// <summary>
        /// Every set or delete writes the file at once, where Unity keeps changes in memory until
        /// Save or quit.
        /// </summary>
        static void Write(string k, string v) { data[k] = v; Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(data));
        }
        public static bool HasKey(string k) => data.ContainsKey(k);
        public static void DeleteKey(string k) { data.Remove(k); Save(); }
        public static void DeleteAll() { data.Clear(); Save(); }
        public static void SetString(string k, string v) => Write(k, "s" + v);
        public static void SetFloat(string k, float v) => Write(k, "f" + v.ToString("R", CultureInfo.InvariantCulture));
        public static void SetInt(string k, int v) => Write(k, "i" + v.ToString(CultureInfo.InvariantCulture));
        public static string GetString(string k, string d = "") => data.TryGetValue(k, out string v) && v[0] == 's' ? v.Substring(1) : d;
        public static float GetFloat(string k, float d = 0) => data.TryGetValue(k, out string v) && v[0] == 'f' ? float.Parse(v.Substring(1), CultureInfo.InvariantCulture) : d;
        public static int GetInt(string k, int d = 0) => data.TryGetValue(k, out string v) && v[0] == 'i' ? int.Parse(v.Substring(1), CultureInfo.InvariantCulture) : d;
    }

    public enum CursorLockMode { None, Locked, Confined }
    public enum CursorMode { Auto, ForceSoftware }
    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
        public static Texture2D texture { get; private set; }
        /// <summary>
        /// The hotspot and mode are ignored; only the texture is kept.
        /// </summary>
        public static void SetCursor(Texture2D t, Vector2 hotspot, CursorMode mode) { texture = t; }
        internal static void Reset() { visible = true; lockState = CursorLockMode.None; texture = null; }
    }

    public struct Resolution
    {
        public int width, height;
        public int refreshRate;
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }
    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }
    public static class Screen
    {
        // The stand-in's plain list of screen modes.
        public static Resolution[] resolutions => new[]
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1600, height = 900, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
        };
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen = true;
        public static FullScreenMode fullScreenMode = FullScreenMode.FullScreenWindow;
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        public static float dpi => 96;
        // The engine keeps the display between starts with the preferences, under its own names.
        public static void SetResolution(int w, int h, bool full) { PlayerPrefs.SetInt("Screenmanager Resolution Width", width = w); PlayerPrefs.SetInt("Screenmanager Resolution Height", height = h); PlayerPrefs.SetInt("Screenmanager Is Fullscreen mode", (fullScreen = full) ? 1 : 0); }
        /// <summary>
        /// Any mode other than Windowed counts as full screen, and fullScreenMode itself is left
        /// unchanged.
        /// </summary>
        public static void SetResolution(int w, int h, FullScreenMode m) => SetResolution(w, h, m != FullScreenMode.Windowed);
        internal static void Reload() { width = PlayerPrefs.GetInt("Screenmanager Resolution Width", 1920); height = PlayerPrefs.GetInt("Screenmanager Resolution Height", 1080); fullScreen = PlayerPrefs.GetInt("Screenmanager Is Fullscreen mode", 1) == 1; }
    }

    public static class QualitySettings
    {
        // The stand-in's plain list of quality levels.
        public static string[] names => new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        static int level = 3;
        public static int GetQualityLevel() => level;
        /// <summary>
        /// applyExpensive is ignored.
        /// </summary>
        public static void SetQualityLevel(int i, bool applyExpensive = true) { PlayerPrefs.SetInt("UnityGraphicsQuality", level = Mathf.Clamp(i, 0, names.Length - 1)); }
        internal static void Reload() { level = PlayerPrefs.GetInt("UnityGraphicsQuality", 3); }
        public static int vSyncCount;
        public static float shadowDistance = 150;
        public static float lodBias = 1;
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }
    public static class Debug
    {
        public static bool isDebugBuild => false;
        public static readonly List<string> Lines = new List<string>();
        public static TextWriter Writer;
        static void Write(string kind, object m)
        {
            string s = kind + (m?.ToString() ?? "Null");
            lock (Lines) { Lines.Add(s); if (Lines.Count > 2000) Lines.RemoveAt(0); }
            Writer?.WriteLine(s);
        }
        public static void Log(object m) => Write("", m);
        public static void Log(object m, Object ctx) => Write("", m);
        public static void LogWarning(object m) => Write("Warning: ", m);
        public static void LogWarning(object m, Object ctx) => Write("Warning: ", m);
        public static void LogError(object m) => Write("Error: ", m);
        public static void LogError(object m, Object ctx) => Write("Error: ", m);
        public static void LogException(Exception e) => Write("Exception: ", e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        public static void LogFormat(string f, params object[] a) => Write("", string.Format(f, a));
        public static void DrawRay(Vector3 s, Vector3 d) { }
        public static void DrawRay(Vector3 s, Vector3 d, Color c, float t = 0, bool depth = true) { }
        public static void DrawLine(Vector3 s, Vector3 e) { }
        public static void DrawLine(Vector3 s, Vector3 e, Color c, float t = 0, bool depth = true) { }
        /// <summary>
        /// Does nothing, where Unity pauses the editor.
        /// </summary>
        public static void Break() { }
        public static void ClearDeveloperConsole() { }
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.LoadResource(path);
        public static Object Load(string path, Type t) => Engine.LoadResource(path, t);
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        /// <summary>
        /// Reports done at once without unloading anything.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1 };
    }

    /// <summary>Fields only, as the engine's serializer writes them: public or [SerializeField] fields of the game's types.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions opts = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new System.Text.Json.Serialization.Metadata.DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    ti =>
                    {
                        if (ti.Kind != System.Text.Json.Serialization.Metadata.JsonTypeInfoKind.Object) return;
                        for (int i = ti.Properties.Count - 1; i >= 0; i--)
                        {
                            System.Reflection.MemberInfo m = ti.Properties[i].AttributeProvider as System.Reflection.MemberInfo;
                            if (!(m is System.Reflection.FieldInfo) || typeof(Object).IsAssignableFrom(ti.Type) && m.DeclaringType.Assembly == typeof(Object).Assembly)
                                ti.Properties.RemoveAt(i);
                        }
                    }
                }
            }
        };
        public static string ToJson(object o) => JsonSerializer.Serialize(o, o.GetType(), opts);
        /// <summary>
        /// pretty is ignored, so the output is never indented, unlike Unity.
        /// </summary>
        public static string ToJson(object o, bool pretty) => ToJson(o);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, opts);
        public static object FromJson(string json, Type t) => JsonSerializer.Deserialize(json, t, opts);
    }

    public class UnityException : Exception { public UnityException(string m) : base(m) { } public UnityException() { } }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Percent = 37, Ampersand = 38, Quote = 39,
        LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        RightCommand = 309, LeftCommand = 310, LeftWindows = 311, RightWindows = 312, AltGr = 313,
        Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
    }
}
