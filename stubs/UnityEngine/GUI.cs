// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin). Nothing is drawn:
// each control is recorded with its text and value, a button or toolbar reports the click that
// the caller asked for with GUI.Click, and a slider returns the value a click "LABEL VALUE" drags
// it to (LABEL being the label drawn right before it), clamped to its range.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter }

    public class GUIStyleState
    {
        public Color textColor = new Color(0, 0, 0);
    }

    public class GUIStyle
    {
        public bool richText;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin
    {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
        /// <summary>The same style object each time, so what is set on it stays.</summary>
        public GUIStyle GetStyle(string name) =>
            styles.TryGetValue(name, out GUIStyle s) ? s : styles[name] = new GUIStyle();
    }

    public sealed class GUILayoutOption { }

    public static class GUI
    {
        static string pendingClick, activeClick, lastLabel;
        static bool taken;
        static List<string> drawing = new List<string>();

        public static GUISkin skin = new GUISkin();

        /// <summary>The controls drawn by the last frame's OnGUI, each with its text and value.</summary>
        public static IReadOnlyList<string> lastControls { get; private set; } = new List<string>();

        /// <summary>The click of the last frame that no control took, or null.</summary>
        public static string missedClick => taken ? null : activeClick;

        /// <summary>Clicks the control with this text on the next frame.</summary>
        public static void Click(string text) => pendingClick = Plain(text);

        static string Plain(string text) => Regex.Replace(text ?? "", @"\s+", " ").Trim();

        internal static void Reset()
        {
            pendingClick = activeClick = null;
            drawing = new List<string>();
            lastControls = drawing;
            skin = new GUISkin();
        }

        internal static void BeginFrame()
        {
            activeClick = pendingClick;
            pendingClick = null;
            taken = false;
            drawing = new List<string>();
            lastControls = drawing;
        }

        internal static void Record(string control, string label = null)
        {
            drawing.Add(control);
            lastLabel = label;
        }

        internal static bool Clicked(string text) => activeClick != null && Plain(text) == activeClick && (taken = true);

        /// <summary>The value of a click "LABEL VALUE" for the slider drawn right after that label.</summary>
        internal static bool Dragged(out float value)
        {
            value = 0;
            string prefix = Plain(lastLabel) + " ";
            return activeClick != null && lastLabel != null && activeClick.StartsWith(prefix)
                && float.TryParse(activeClick.Substring(prefix.Length), NumberStyles.Float, CultureInfo.InvariantCulture, out value) && (taken = true);
        }

        public static bool Button(Rect position, string text)
        {
            Record("Button \"" + Plain(text) + "\"");
            return Clicked(text);
        }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float w) => new GUILayoutOption();
        public static GUILayoutOption Height(float h) => new GUILayoutOption();
        public static GUILayoutOption MaxWidth(float w) => new GUILayoutOption();

        public static void BeginArea(Rect r) { }
        public static void EndArea() { }
        public static void BeginVertical(string style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void Space(float pixels) { }

        public static void Label(string text, params GUILayoutOption[] options) => GUI.Record("Label \"" + text + "\"", text);
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => Label(text, options);

        public static bool Button(string text, params GUILayoutOption[] options) => GUI.Button(new Rect(), text);

        public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options)
        {
            for (int i = 0; i < texts.Length; i++)
                if (GUI.Clicked(texts[i])) selected = i;
            GUI.Record("Toolbar [" + string.Join("|", texts) + "] = " + texts.ElementAtOrDefault(selected));
            return selected;
        }

        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            if (GUI.Dragged(out float to)) value = to;
            value = Mathf.Clamp(value, leftValue, rightValue);
            GUI.Record(string.Format("Slider {0:F2} ({1}..{2})", value, leftValue, rightValue));
            return value;
        }
    }
}
