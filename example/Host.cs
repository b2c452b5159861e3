// The host's part: registers the scenes and assets the engine would load, runs the frame loop,
// feeds typed commands as input and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    public const float FrameTime = 1f / 30f;
    public static TextWriter Out = Console.Out;

    /// <summary>Starts the game as its player would: the install folder, the scenes, the first scene.</summary>
    public static void Start(string installFolder, string firstScene = null)
    {
        Directory.CreateDirectory(installFolder);
        Application.installFolder = Path.GetFullPath(installFolder);
        Directory.CreateDirectory(Application.dataPath);
        Engine.Reset();
        Scenes.Register();
        Engine.LoadFirstScene(firstScene ?? Scenes.Opener);
        Engine.Step(FrameTime);
    }

    public static void Frames(int n) { for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Step(FrameTime); }
    public static void Wait(float seconds) => Frames(Math.Max(1, (int)Math.Round(seconds / FrameTime)));

    /// <summary>A root or a path below a root ("/Canvas/Menu/Button", "/Canvas/DialogUI/#0"), active or not.</summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Trim('/').Split('/');
        foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(t => t.parent == null))
        {
            if (root.name != parts[0]) continue;
            Transform t = root;
            foreach (string p in parts.Skip(1))
                if (t != null) t = p.StartsWith("#") ? Child(t, int.Parse(p.Substring(1))) : t.Find(p);
            if (t != null) return t.gameObject;
        }
        return null;
    }

    /// <summary>"#n" in a path: the n-th child, for children that share a name (clones).</summary>
    static Transform Child(Transform t, int n) => n < t.childCount ? t.GetChild(n) : null;

    public static KeyCode Key(string name)
    {
        if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    /// <summary>A click as the event system gives it: buttons, toggles and event triggers.</summary>
    public static void Click(GameObject g)
    {
        PointerEventData e = new PointerEventData(null) { button = PointerEventData.InputButton.Left };
        foreach (IPointerClickHandler h in g.GetComponents<IPointerClickHandler>())
        {
            try { h.OnPointerClick(e); }
            catch (Exception x) { Debug.LogException(x); }
        }
    }

    /// <summary>Runs one typed command; false when the host loop ends.</summary>
    public static bool Run(string line)
    {
        string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        string arg = w.Length > 1 ? w[1] : "";
        switch (w[0])
        {
            case "key": Input.Press(Key(arg)); Frames(1); Input.Release(Key(arg)); break;
            case "hold": Input.Press(Key(arg)); break;
            case "release": Input.Release(Key(arg)); break;
            case "type": Input.Type(arg); break;
            case "look":
                {
                    string[] xy = arg.Split(' ');
                    Input.SetAxis("Mouse X", float.Parse(xy[0], CultureInfo.InvariantCulture));
                    Input.SetAxis("Mouse Y", xy.Length > 1 ? float.Parse(xy[1], CultureInfo.InvariantCulture) : 0);
                    break;
                }
            case "set":
                {
                    string[] pv = arg.Split(' ', 2);
                    Need(pv[0]).GetComponent<InputField>().text = pv.Length > 1 ? pv[1] : "";
                    break;
                }
            case "click": Click(Need(arg)); break;
            case "tap": case "rclick": case "drag": case "hover": case "wheel": Zeiger.Run(w[0], arg); break;
            case "slide":
                {
                    string[] pv = arg.Split(' ');
                    Need(pv[0]).GetComponent<Slider>().value = float.Parse(pv[1], CultureInfo.InvariantCulture);
                    break;
                }
            case "choose":
                {
                    string[] pv = arg.Split(' ');
                    Need(pv[0]).GetComponent<Dropdown>().value = int.Parse(pv[1]);
                    break;
                }
            case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); return !Engine.QuitRequested;
            case "show": Out.WriteLine(Show()); return true;
            case "quit": return false;
            default: Out.WriteLine("unknown command: " + w[0]); return true;
        }
        Frames(1);
        return !Engine.QuitRequested;
    }

    static GameObject Need(string path) => Find(path) ?? throw new ArgumentException("no object " + path);

    /// <summary>The active scene and the texts on screen, in hierarchy order.</summary>
    public static string Show()
    {
        List<string> l = new List<string> { "scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name };
        foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
            foreach (Text t in root.GetComponentsInChildren<Text>())
                if (t.enabled && t.text.Trim() != "") l.Add("  " + PathOf(t.transform) + ": " + t.text.Replace("\n", " | "));
        return string.Join(Environment.NewLine, l);
    }

    static string PathOf(Transform t) => t.parent == null ? "/" + t.name : PathOf(t.parent) + "/" + t.name;

    public static void Main(string[] args)
    {
        if (Environment.GetEnvironmentVariable("KROK_LOG") == "1") Debug.Writer = Console.Error;
        // A second argument: a scene to start in, as the editor plays one (only those that stand
        // alone: GameOpener, Intro, Versionswerkzeuge; the levels need the opener's GameController),
        // or a class of the game's whose static Main runs instead (the build helper writeTextFile).
        string first = args.Length > 1 ? args[1] : null;
        MethodInfo main = first == null ? null : typeof(GameController).Assembly.GetType(first)?.GetMethod("Main", BindingFlags.Static | BindingFlags.Public);
        if (main != null) { main.Invoke(null, null); return; }
        Start(args.Length > 0 ? args[0] : "Krok", first);
        Out.WriteLine(Show());
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try { if (!Run(line)) break; }
            catch (Exception e) { Out.WriteLine("error: " + e.Message); }
        }
    }
}
