// Stand-in for Unity's immediate-mode GUI: GUI, GUILayout, GUIStyle, GUISkin, GUIContent, Event.
// Nothing is drawn: each OnGUI pass is recorded in GUI.Controls, and GUI.Click / GUI.Type feed it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextClipping { Overflow, Clip }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout, DragUpdated, DragPerform, Ignore, Used }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
        public Texture2D background { get; set; }
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }

    public class GUIStyle
    {
        public GUIStyle() { }
        /// <summary>
        /// Unlike Unity, which copies every style state, this copy constructor leaves hover and
        /// active as fresh default states and copies only normal.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            name = other.name;
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            alignment = other.alignment;
            wordWrap = other.wordWrap;
            richText = other.richText;
            clipping = other.clipping;
            font = other.font;
            fixedWidth = other.fixedWidth;
            fixedHeight = other.fixedHeight;
            stretchWidth = other.stretchWidth;
            stretchHeight = other.stretchHeight;
            normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
        }

        public string name { get; set; } = "";
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; }
        public TextClipping clipping { get; set; }
        public Font font { get; set; }
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
        public bool stretchWidth { get; set; } = true;
        public bool stretchHeight { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState hover { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
        /// <summary>
        /// Unlike Unity, which takes line height from the font, this stub uses fontSize × 1.2, or
        /// 16 when fontSize is 0 or less; fontSize 20 gives 24.
        /// </summary>
        public float lineHeight { get { return fontSize > 0 ? fontSize * 1.2f : 16f; } }

        public static GUIStyle none { get { return new GUIStyle { name = "none" }; } }

        /// The style of that name in the current skin.
        public static implicit operator GUIStyle(string styleName) { return GUI.skin.FindStyle(styleName) ?? new GUIStyle { name = styleName }; }

        /// <summary>
        /// Unlike Unity, which measures text with the style's font, this stub gives each character
        /// half a line height of width; ten characters at fontSize 0 give 80 by 16.
        /// </summary>
        public Vector2 CalcSize(GUIContent content)
        {
            string t = content == null ? "" : content.text ?? "";
            float h = lineHeight;
            return new Vector2(t.Length * h * 0.5f, h);
        }

        /// <summary>
        /// Both Draw overloads have empty bodies in this stub, unlike Unity, which renders the
        /// style.
        /// </summary>
        public void Draw(Rect position, GUIContent content, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) { }
        public void Draw(Rect position, string text, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) { }
    }

    public class GUISkin : Object
    {
        public Font font { get; set; }
        public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
        public GUIStyle button { get; set; } = new GUIStyle { name = "button", alignment = TextAnchor.MiddleCenter };
        public GUIStyle label { get; set; } = new GUIStyle { name = "label", wordWrap = true };
        public GUIStyle textField { get; set; } = new GUIStyle { name = "textfield" };
        public GUIStyle textArea { get; set; } = new GUIStyle { name = "textarea", wordWrap = true };
        public GUIStyle toggle { get; set; } = new GUIStyle { name = "toggle" };
        public GUIStyle window { get; set; } = new GUIStyle { name = "window", alignment = TextAnchor.UpperCenter };
        public GUIStyle horizontalSlider { get; set; } = new GUIStyle { name = "horizontalslider" };
        public GUIStyle verticalScrollbar { get; set; } = new GUIStyle { name = "verticalscrollbar" };
        public GUIStyle[] customStyles { get; set; } = new GUIStyle[0];


        public GUIStyle FindStyle(string styleName)
        {
            if (styleName == null) return null;
            foreach (GUIStyle s in new[] { box, button, label, textField, textArea, toggle, window, horizontalSlider, verticalScrollbar }.Concat(customStyles))
                if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
            return null;
        }
    }

    public class GUIContent
    {
        public string text { get; set; } = "";
        public Texture image { get; set; }
        public string tooltip { get; set; } = "";

        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
        public GUIContent(GUIContent src) { text = src.text; image = src.image; tooltip = src.tooltip; }

        public static GUIContent none { get { return new GUIContent(); } }
    }

    public class Event
    {
        static Event cur = new Event { type = EventType.Repaint };

        public static Event current { get { return cur; } set { cur = value ?? new Event { type = EventType.Repaint }; } }

        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
        public int clickCount { get; set; }
        public int button { get; set; }
        public char character { get; set; }
        public bool alt { get; set; }

        public void Use() { type = EventType.Used; }
    }

    public sealed class GUILayoutOption
    {
        internal string kind;
        internal float value;
    }

    public static class GUI
    {
        static GUISkin defaultSkin = new GUISkin { name = "default" };
        static GUISkin currentSkin;
        static readonly List<string> clicks = new List<string>();
        static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
        static List<string> pass = new List<string>();
        static int fieldIndex;

        /// Controls drawn in the last OnGUI pass, e.g. `Button "Log In"`, `TextField#0 "me@x"`.
        public static List<string> Controls { get; private set; } = new List<string>();

        /// The next GUI.Button / GUILayout.Button with this text reports a click.
        public static void Click(string label) { clicks.Add(label); }

        /// Sets the text of the index-th TextField/PasswordField/TextArea drawn in the next OnGUI pass.
        public static void Type(int index, string text) { typed[index] = text; }


        internal static void BeginPass()
        {
            pass = new List<string>();
            fieldIndex = 0;
            Event.current = new Event { type = EventType.Repaint, mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) };
            color = Color.white;
            contentColor = Color.white;
            backgroundColor = Color.white;
            enabled = true;
            matrix = Matrix4x4.identity;
            GUILayout.ResetAreas();
        }

        internal static void EndPass()
        {
            Controls = pass;
        }

        internal static void ResetAll()
        {
            clicks.Clear();
            typed.Clear();
            pass = new List<string>();
            Controls = new List<string>();
            currentSkin = null;
        }

        internal static void Record(string what) { pass.Add(what); }

        /// <summary>
        /// Unlike Unity, which reads mouse events, a button here reports a click only when Click
        /// queued its text. Each control is recorded even when disabled, and a disabled control
        /// leaves the queued click in place. A matching click is removed, so each Click call serves
        /// one control.
        /// </summary>
        internal static bool Pressed(string kind, string text)
        {
            Record(kind + " \"" + (text ?? "") + "\"" + (enabled ? "" : " (disabled)"));
            if (!enabled) return false;
            int i = clicks.IndexOf(text ?? "");
            if (i < 0) return false;
            clicks.RemoveAt(i);
            return true;
        }

        /// <summary>
        /// Unlike Unity, which applies keyboard input, a field here takes only text queued by Type
        /// for its index. Indexes count text fields, password fields and text areas together in
        /// draw order from 0, and reset each pass. Queued text is used only while enabled, then cut
        /// to maxLength when maxLength is positive. Password fields record one asterisk per
        /// character.
        /// </summary>
        internal static string Field(string kind, string text, int maxLength, bool masked)
        {
            int index = fieldIndex++;
            string t;
            if (enabled && typed.TryGetValue(index, out t))
            {
                typed.Remove(index);
                text = t ?? "";
            }
            text = text ?? "";
            if (maxLength > 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
            Record(kind + "#" + index + " \"" + (masked ? new string('*', text.Length) : text) + "\"");
            return text;
        }

        public static GUISkin skin
        {
            get { return currentSkin ?? defaultSkin; }
            set { currentSkin = value; }
        }

        public static Color color { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }
        public static string tooltip { get; set; } = "";
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        static string Text(GUIContent c) { return c == null ? "" : c.text ?? ""; }

        public static void Label(Rect r, string text) { Record("Label \"" + text + "\""); }
        public static void Label(Rect r, string text, GUIStyle style) { Record("Label \"" + text + "\""); }
        public static void Label(Rect r, GUIContent content) { Record("Label \"" + Text(content) + "\""); }
        public static void Label(Rect r, GUIContent content, GUIStyle style) { Record("Label \"" + Text(content) + "\""); }
        public static void Label(Rect r, Texture image) { Record("Image"); }

        public static void Box(Rect r, string text) { Record("Box \"" + text + "\""); }
        public static void Box(Rect r, string text, GUIStyle style) { Record("Box \"" + text + "\""); }
        public static void Box(Rect r, GUIContent content) { Record("Box \"" + Text(content) + "\""); }
        public static void Box(Rect r, Texture image) { Record("Box"); }

        /// <summary>
        /// The DrawTexture overloads draw nothing and record nothing in this stub, unlike Unity,
        /// which renders the texture.
        /// </summary>
        public static void DrawTexture(Rect r, Texture image) { }
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { }
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend) { }

        public static bool Button(Rect r, string text) { return Pressed("Button", text); }
        public static bool Button(Rect r, string text, GUIStyle style) { return Pressed("Button", text); }
        public static bool Button(Rect r, GUIContent content) { return Pressed("Button", Text(content)); }
        public static bool Button(Rect r, GUIContent content, GUIStyle style) { return Pressed("Button", Text(content)); }
        public static bool Button(Rect r, Texture image) { return Pressed("Button", image == null ? "" : image.name); }
        public static bool Button(Rect r, Texture image, GUIStyle style) { return Pressed("Button", image == null ? "" : image.name); }

        public static bool Toggle(Rect r, bool value, string text)
        {
            if (Pressed("Toggle", text)) value = !value;
            return value;
        }
        public static bool Toggle(Rect r, bool value, string text, GUIStyle style) { return Toggle(r, value, text); }

        public static string TextField(Rect r, string text) { return Field("TextField", text, -1, false); }
        public static string TextField(Rect r, string text, int maxLength) { return Field("TextField", text, maxLength, false); }
        public static string TextField(Rect r, string text, GUIStyle style) { return Field("TextField", text, -1, false); }
        public static string TextField(Rect r, string text, int maxLength, GUIStyle style) { return Field("TextField", text, maxLength, false); }

        public static string PasswordField(Rect r, string password, char maskChar) { return Field("PasswordField", password, -1, true); }
        public static string PasswordField(Rect r, string password, char maskChar, int maxLength) { return Field("PasswordField", password, maxLength, true); }
        public static string PasswordField(Rect r, string password, char maskChar, GUIStyle style) { return Field("PasswordField", password, -1, true); }
        public static string PasswordField(Rect r, string password, char maskChar, int maxLength, GUIStyle style) { return Field("PasswordField", password, maxLength, true); }

        public static string TextArea(Rect r, string text) { return Field("TextArea", text, -1, false); }
        public static string TextArea(Rect r, string text, int maxLength) { return Field("TextArea", text, maxLength, false); }
        public static string TextArea(Rect r, string text, GUIStyle style) { return Field("TextArea", text, -1, false); }
        public static string TextArea(Rect r, string text, int maxLength, GUIStyle style) { return Field("TextArea", text, maxLength, false); }

        /// <summary>
        /// Unlike Unity, where a slider can return a value moved by input, this stub returns the
        /// value it was given, and the GUILayout slider does the same.
        /// </summary>
        public static float HorizontalSlider(Rect r, float value, float left, float right) { return value; }

        public delegate void WindowFunction(int id);

        /// <summary>
        /// Unlike Unity, whose window can be dragged to a new rect, this stub runs the window
        /// function at once between two records and returns clientRect unchanged.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Record("Window \"" + text + "\"");
            if (func != null) func(id);
            Record("EndWindow");
            return clientRect;
        }
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { return Window(id, clientRect, func, text); }
        public static void DragWindow() { }
        public static void DragWindow(Rect r) { }

        public static void BeginGroup(Rect r) { }
        public static void BeginGroup(Rect r, string text) { Record("Group \"" + text + "\""); }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
        public static void EndScrollView() { }
    }

    public static class GUILayout
    {
        static int openAreas;

        internal static void ResetAreas() { openAreas = 0; }

        static GUILayoutOption Opt(string kind, float v) { return new GUILayoutOption { kind = kind, value = v }; }
        public static GUILayoutOption Width(float w) { return Opt("Width", w); }
        public static GUILayoutOption Height(float h) { return Opt("Height", h); }
        public static GUILayoutOption MinWidth(float w) { return Opt("MinWidth", w); }
        public static GUILayoutOption MaxWidth(float w) { return Opt("MaxWidth", w); }
        public static GUILayoutOption MinHeight(float h) { return Opt("MinHeight", h); }
        public static GUILayoutOption MaxHeight(float h) { return Opt("MaxHeight", h); }
        public static GUILayoutOption ExpandWidth(bool e) { return Opt("ExpandWidth", e ? 1 : 0); }
        public static GUILayoutOption ExpandHeight(bool e) { return Opt("ExpandHeight", e ? 1 : 0); }

        public static void BeginArea(Rect r) { openAreas++; }
        public static void BeginArea(Rect r, string text) { openAreas++; GUI.Record("Area \"" + text + "\""); }
        public static void BeginArea(Rect r, string text, GUIStyle style) { openAreas++; GUI.Record("Area \"" + text + "\""); }
        public static void BeginArea(Rect r, GUIStyle style) { openAreas++; }
        public static void BeginArea(Rect r, GUIContent content, GUIStyle style) { openAreas++; GUI.Record("Area \"" + (content == null ? "" : content.text) + "\""); }
        public static void EndArea()
        {
            if (openAreas > 0) openAreas--;
            GUI.Record("EndArea");
        }

        /// <summary>
        /// Horizontal and vertical groups, layout scroll views and Space do nothing in this stub,
        /// unlike Unity, which arranges the controls inside them.
        /// </summary>
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void Space(float pixels) { }

        public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("Label \"" + text + "\""); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("Label \"" + text + "\""); }
        public static void Label(GUIContent content, params GUILayoutOption[] options) { GUI.Record("Label \"" + (content == null ? "" : content.text) + "\""); }
        public static void Label(Texture image, params GUILayoutOption[] options) { GUI.Record("Image"); }
        public static void Box(string text, params GUILayoutOption[] options) { GUI.Record("Box \"" + text + "\""); }
        public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("Box \"" + text + "\""); }

        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Pressed("Button", text); }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Pressed("Button", text); }
        public static bool Button(GUIContent content, params GUILayoutOption[] options) { return GUI.Pressed("Button", content == null ? "" : content.text); }
        public static bool Button(Texture image, params GUILayoutOption[] options) { return GUI.Pressed("Button", image == null ? "" : image.name); }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            if (GUI.Pressed("Toggle", text)) value = !value;
            return value;
        }

        public static string TextField(string text, params GUILayoutOption[] options) { return GUI.Field("TextField", text, -1, false); }
        public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { return GUI.Field("TextField", text, maxLength, false); }
        public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Field("TextField", text, -1, false); }
        public static string PasswordField(string password, char maskChar, params GUILayoutOption[] options) { return GUI.Field("PasswordField", password, -1, true); }
        public static string PasswordField(string password, char maskChar, int maxLength, params GUILayoutOption[] options) { return GUI.Field("PasswordField", password, maxLength, true); }
        public static string TextArea(string text, params GUILayoutOption[] options) { return GUI.Field("TextArea", text, -1, false); }
        public static string TextArea(string text, int maxLength, params GUILayoutOption[] options) { return GUI.Field("TextArea", text, maxLength, false); }

        public static float HorizontalSlider(float value, float left, float right, params GUILayoutOption[] options) { return value; }
    }

    public static class GUILayoutUtility
    {
        /// <summary>
        /// Unlike Unity, which returns a laid-out position, this stub places every rect at the
        /// origin. Among the options it applies only Width and Height, ignores the style, and lets
        /// a later option override an earlier one.
        /// </summary>
        static Rect Make(GUIStyle style, GUILayoutOption[] options, float w, float h)
        {
            if (options != null)
                foreach (GUILayoutOption o in options)
                {
                    if (o.kind == "Width") w = o.value;
                    else if (o.kind == "Height") h = o.value;
                }
            return new Rect(0, 0, w, h);
        }

        public static Rect GetRect(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
        {
            Vector2 s = (style ?? new GUIStyle()).CalcSize(content);
            return Make(style, options, s.x, s.y);
        }
        public static Rect GetRect(float width, float height, params GUILayoutOption[] options) { return Make(null, options, width, height); }
        public static Rect GetRect(float width, float height, GUIStyle style, params GUILayoutOption[] options) { return Make(style, options, width, height); }
    }
}
