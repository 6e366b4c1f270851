// Stand-in for the Unity engine: input, time, the application, saved settings, logging and OnGUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<string> buttonsUp = new HashSet<string>();
        internal static bool mouseDown;

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Only button 0 can read as pressed, whereas Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetButtonUp(string buttonName) { return buttonsUp.Contains(buttonName); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        /// <summary>A desktop player; a test may set Android.</summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isEditor { get { return false; } }
        public static string loadedLevelName { get; internal set; }

        /// <summary>The level opens at the end of the frame, as in the engine.</summary>
        public static void LoadLevel(string name)
        {
            Host.levelToLoad = name;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280, whereas Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    /// <summary>The device's saved settings, held for the life of the process.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        /// <summary>
        /// The context object is ignored and the message goes to standard error, not the Unity
        /// console.
        /// </summary>
        public static void Log(object message, Object context) { Console.Error.WriteLine(message); }
    }

    public class RectOffset
    {
        public int right;
    }

    public class GUIStyle
    {
        public string name = "";
        public int fontSize;
        public RectOffset padding = new RectOffset();
    }

    /// <summary>Controls drawn in this frame's OnGUI are listed for the host; a click reaches the
    /// buttons drawn in the pass after it.</summary>
    public static class GUI
    {
        public static readonly List<string> drawn = new List<string>();
        internal static Vector2? click;

        public static void Box(Rect position, string text, GUIStyle style) { Draw("Box", position, text, style); }
        public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", position, text, style); }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Draw("Button", position, text, style);
            return click.HasValue && position.Contains(click.Value);
        }

        private static void Draw(string control, Rect position, string text, GUIStyle style)
        {
            drawn.Add(control + " " + style.name + (text == "" ? "" : " \"" + text + "\"") + " at " + position);
        }
    }
}
