// Stand-in for the Unity engine's services: time, input, saved preferences, GUI, resources,
// application, device and log. Where a person would see something, a line is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static bool inFixed;
        public static float timeScale = 1;
        internal static double now;
        /// <summary>Scaled seconds since the start.</summary>
        public static float time => (float)now;
        public static float deltaTime => inFixed ? 0.02f : 0.02f * timeScale;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly bool[] buttons = new bool[3];
        static readonly List<Touch> touches = new List<Touch>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
        public static bool GetMouseButton(int button) => buttons[button];
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];

        /// <summary>Host side: the device's input as the engine reports it.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetMouseButton(int button, bool down) => buttons[button] = down;
        public static void SetTouch(Vector2? delta)
        {
            touches.Clear();
            if (delta != null) touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = delta.Value });
        }
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    /// <summary>Keys kept in a plain text file in the folder the program runs in.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        internal static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FileName))
                    foreach (var line in File.ReadAllLines(FileName))
                    {
                        var parts = line.Split('\t');
                        string key = Uri.UnescapeDataString(parts[1]), value = Uri.UnescapeDataString(parts[2]);
                        values[key] = parts[0] == "int" ? int.Parse(value) : parts[0] == "float" ? float.Parse(value, System.Globalization.CultureInfo.InvariantCulture) : value;
                    }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            if (Values.TryGetValue(key, out var old) && old.Equals(value)) return;
            values[key] = value;
            Save();
        }

        static void Save() => File.WriteAllLines(FileName, values.Select(p =>
            (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + Uri.EscapeDataString(p.Key) + "\t" +
            Uri.EscapeDataString(Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture))));

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
        public FontStyle fontStyle;
        public TextClipping clipping;
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextClipping { Overflow, Clip }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    /// <summary>Records what OnGUI drew in the last frame, for the host to print.</summary>
    public static class GUI
    {
        public static readonly List<string> drawn = new List<string>();
        public static void Box(Rect position, string text) { }
        public static void DrawTexture(Rect position, Texture2D image) => drawn.Add("texture " + position.width);
        public static void Label(Rect position, string text, GUIStyle style) => drawn.Add("label " + text);
    }

    public static class Screen
    {
        public static int height = 720;
    }

    public static class Resources
    {
        /// <summary>An object of that name when a file of that name stands in the Resources folder of the output.</summary>
        public static Object Load(string path)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            Object found = file.EndsWith(".controller") ? new RuntimeAnimatorController() : new Object();
            found.name = path;
            return found;
        }
    }

    public static class Application
    {
        /// <summary>Host side: set once the game asks to quit.</summary>
        public static bool quitting;
        public static void OpenURL(string url) => Debug.Log("[open URL] " + url);
        public static void Quit() => quitting = true;
    }

    public static class QualitySettings
    {
        /// <summary>Rendering quality: nothing is rendered here.</summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("[vibrate]");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
}
