// Stand-in for Unity's input, screen, immediate-mode GUI and PlayerPrefs (namespace UnityEngine),
// not Unity's code. The host feeds keys, tilt, touches and the mouse; the GUI records what it drew.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 800 in this stub, unlike Unity, which reports the real screen size.
        /// </summary>
        public static int width => 1280;
        public static int height => 800;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode { None, Escape, Tab, Q, Z }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public int fingerId;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Vector3 acceleration;
        /// <summary>The touches of the coming frame; the host fills them.</summary>
        public static readonly List<Touch> touches = new List<Touch>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static void PressKey(KeyCode key) => down.Add(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];

        internal static void EndFrame()
        {
            down.Clear();
            touches.Clear();
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class GUIStyle
    {
        public string name;
    }

    public static class GUI
    {
        public static Matrix4x4 matrix;
        /// <summary>The mouse in GUI pixels (origin top-left), pressed this frame or held.</summary>
        public static Vector2 mouse;
        public static bool pressed, held;
        /// <summary>What the GUI drew on the last frame.</summary>
        public static readonly List<string> drawn = new List<string>();

        static bool Under(Rect r) => r.Contains(new Vector2(mouse.x / matrix.scale.x, mouse.y / matrix.scale.y));

        public static void Label(Rect position, string text, GUIStyle style) => drawn.Add("label " + style?.name + " \"" + text.Replace("\n", "\\n") + "\"");

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawn.Add("button " + style?.name + " " + position);
            return pressed && Under(position);
        }

        public static bool RepeatButton(Rect position, string text, GUIStyle style)
        {
            drawn.Add("button " + style?.name + " " + position);
            return (pressed || held) && Under(position);
        }

        public static void DrawTexture(Rect position, Texture image) => drawn.Add("texture " + image?.name);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live only in memory here and are lost when the program ends, unlike Unity, which
        /// saves them between runs.
        /// </summary>
        static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>();

        public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static float GetFloat(string key, float defaultValue) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
        public static IEnumerable<string> All => prefs.Select(p => p.Key + " = " + p.Value);
    }
}
