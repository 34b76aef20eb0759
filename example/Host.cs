// The host: loads scene 0, then reads typed commands, one a line, and feeds them to the engine
// stand-in as the device and the UI would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>The method each Toggle or Slider is wired to, as its scene wires it.</summary>
    static readonly Dictionary<string, string> wired = new Dictionary<string, string>
    {
        ["audioToggle"] = "DisableAudioButton", ["musicToggle"] = "DisableMusicButton",
        ["vibrationToggle"] = "DisableVibration", ["JoystickMode"] = "ControlModeJoystick",
        ["PadMode"] = "ControlModePad", ["axleSlider"] = "EditAxleSteer"
    };

    public static void Main()
    {
        // Start must run before any command: it registers the scenes and loads scene 0, so Find
        // and Click have the menu's objects to work on.
        Start();
        // The loop ends at the end of input, on a line that trims to quit, or once the engine
        // reports quitting. Spaces around quit are ignored.
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit") Run(line);
    }

    public static void Start()
    {
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // RemoveEmptyEntries lets words be split by several spaces. A blank line gives no words,
        // so FirstOrDefault is null and nothing happens.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null: break;
                case "click": Click(words[1], words.Skip(2).ToArray()); break;
                case "set": Set(words[1], words[2]); break;
                case "axis": Input.SetAxis(words[1], Number(words[2])); break;
                case "mouse": Input.SetMouseButton(int.Parse(words[1]), words[2] == "down"); break;
                // touch end clears the touch with null; otherwise the two words are x and y, e.g.
                // touch 10 20 gives (10, 20).
                case "touch": Input.SetTouch(words[1] == "end" ? null : new Vector2(Number(words[1]), Number(words[2]))); break;
                case "frames":
                    // Frames stop early once the application starts quitting; a count of zero or
                    // less runs none.
                    for (int i = int.Parse(words[1]); i > 0 && !Application.quitting; i--) Engine.Frame();
                    break;
                case "show": Show(); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // Missing words (IndexOutOfRange), unreadable numbers (Format) and unknown names
            // (Argument) all land here; any other exception passes to the caller.
            Console.WriteLine("cannot read: " + line);
        }
    }

    /// <summary>
    /// The invariant culture makes a dot the decimal mark whatever the machine's locale, so 0.5
    /// always reads as one half.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// Only active objects count, and with duplicate names the first in Engine.Objects wins. It
    /// gives null when none matches.
    /// </summary>
    static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    /// <summary>A UI event: the public method of that name on an active behaviour, as a button calls it.</summary>
    static void Click(string method, string[] args)
    {
        // Behaviours are searched in Engine.Behaviours order and only the first that declares the
        // method gets it. DeclaredOnly skips methods a behaviour only inherits.
        foreach (var behaviour in Engine.Behaviours())
        {
            var m = behaviour.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (m == null) continue;
            var parameters = m.GetParameters();
            // Missing words fall back to each parameter's default value and extra words are
            // ignored, e.g. for M(int a, float b = 2) and args ["5"] the values are 5 and 2.
            var values = parameters.Select((p, i) => i < args.Length ? Parse(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            Engine.Send(behaviour, method, values);
            return;
        }
        Console.WriteLine("no active behaviour has " + method);
    }

    static object Parse(string word, Type type)
    {
        if (type == typeof(int)) return int.Parse(word);
        if (type == typeof(float)) return Number(word);
        if (type == typeof(bool)) return bool.Parse(word);
        // A Vector2 is written as x,y with no space, e.g. 1.5,2 gives (1.5, 2).
        if (type == typeof(Vector2)) return new Vector2(Number(word.Split(',')[0]), Number(word.Split(',')[1]));
        if (type.IsEnum) return Enum.Parse(type, word);
        // A Toggle argument is named by its object. An unknown or inactive name throws
        // ArgumentException, which Run reports as unreadable.
        if (type == typeof(Toggle)) return Find(word)?.GetComponent<Toggle>() ?? throw new ArgumentException(word);
        // Any other parameter type gets the word itself as a string.
        return word;
    }

    /// <summary>A touch on a Toggle (on/off) or a Slider (a number), then the method it is wired to.</summary>
    static void Set(string name, string value)
    {
        var go = Find(name);
        if (go == null)
        {
            Console.WriteLine("no active object named " + name);
            return;
        }
        var toggle = go.GetComponent<Toggle>();
        if (toggle != null)
        {
            // Any value but on turns the toggle off.
            toggle.isOn = value == "on";
            // JoystickMode and PadMode act as a pair: switching one on switches the other off.
            // Switching one off leaves the other as it is.
            var other = name == "JoystickMode" ? "PadMode" : name == "PadMode" ? "JoystickMode" : null;
            if (toggle.isOn && other != null) Find(other).GetComponent<Toggle>().isOn = false;
        }
        else (go.GetComponent<Slider>() ?? throw new ArgumentException(name)).value = Number(value);
        // A toggle's wired method gets the toggle's own name, which Parse turns back into the
        // Toggle; a slider's method gets no arguments. Names missing from wired only change the
        // control.
        if (wired.TryGetValue(name, out var method)) Click(method, toggle != null ? new[] { name } : new string[0]);
    }

    /// <summary>
    /// Only these five colours get a word; any other colour prints through Color.ToString.
    /// </summary>
    static string Colour(Color c) =>
        c == Color.red ? "red" : c == Color.green ? "green" : c == Color.yellow ? "yellow" : c == Color.gray ? "gray" : c == Color.white ? "white" : c.ToString();

    /// <summary>What one object shows: a Text's text, a Toggle, a Slider, a CanvasGroup's alpha, an Image's colour.</summary>
    static string Shows(GameObject go)
    {
        var text = go.GetComponent<Text>();
        // The checks run in order, so an object with a Text shows only its text. White text prints
        // with no colour tag, and a disabled Text prints (hidden).
        if (text != null) return text.enabled ? ": " + text.text + (text.color == Color.white ? "" : " [" + Colour(text.color) + "]") : " (hidden)";
        var toggle = go.GetComponent<Toggle>();
        if (toggle != null) return toggle.isOn ? ": on" : ": off";
        var slider = go.GetComponent<Slider>();
        if (slider != null) return ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture);
        var group = go.GetComponent<CanvasGroup>();
        if (group != null) return ": alpha " + group.alpha.ToString("0.##", CultureInfo.InvariantCulture);
        var image = go.GetComponent<Image>();
        return image != null ? ": " + Colour(image.color) : "";
    }

    static void Print(Transform t, string indent)
    {
        // Checking activeSelf stops the recursion here, so an inactive object hides its whole
        // subtree from the printout.
        if (!t.gameObject.activeSelf) return;
        Console.WriteLine(indent + t.gameObject.name + Shows(t.gameObject));
        // Each level of depth adds two spaces of indent.
        foreach (Transform child in t) Print(child, indent + "  ");
    }

    /// <summary>The screen: the UI under Canvas, what OnGUI drew last frame, and each tagged object.</summary>
    static void Show()
    {
        var canvas = Find("Canvas");
        if (canvas != null) Print(canvas.transform, "");
        foreach (var drawn in GUI.drawn) Console.WriteLine("GUI " + drawn);
        // Every active object with a tag other than Untagged prints its tag, name and world
        // position, wherever it sits in the hierarchy.
        foreach (var go in Engine.Objects.Where(g => g.tag != "Untagged" && g.activeInHierarchy))
            Console.WriteLine(go.tag + " " + go.name + " " + go.transform.position);
    }
}
