// Stand-in for Unity's immediate-mode GUI, fonts and TextMesh (engine not available here): nothing is drawn; each control is listed in StandIn.GUIItems, buttons are clicked and text fields typed into by the host.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextAlignment { Left, Center, Right }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    public class GUIContent
    {
        public string text = "";
        public Texture image;
        public string tooltip = "";
        public static GUIContent none { get { return new GUIContent(); } }
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
        internal string Shown() { return !string.IsNullOrEmpty(text) || image == null ? text : image.name; }
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap, richText, clipping, stretchWidth, stretchHeight;
        public float fixedWidth, fixedHeight;

        public static GUIStyle none { get { return new GUIStyle(); } }
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            GUIStyle c = other;
            name = c.name; font = c.font; fontSize = c.fontSize; fontStyle = c.fontStyle; alignment = c.alignment;
            wordWrap = c.wordWrap; richText = c.richText; clipping = c.clipping; stretchWidth = c.stretchWidth; stretchHeight = c.stretchHeight;
            fixedWidth = c.fixedWidth; fixedHeight = c.fixedHeight;
            normal = Copy(other.normal); hover = Copy(other.hover); active = Copy(other.active); focused = Copy(other.focused);
        }
        static GUIStyleState Copy(GUIStyleState s) { return new GUIStyleState { textColor = s.textColor, background = s.background }; }
    }

    public class GUISkin : Object
    {
        public Font font;
        public GUIStyle box = new GUIStyle { name = "box" }, button = new GUIStyle { name = "button" }, label = new GUIStyle { name = "label" },
            textField = new GUIStyle { name = "textfield" }, textArea = new GUIStyle { name = "textarea" }, window = new GUIStyle { name = "window" };
    }

    public class GUI
    {
        public delegate void WindowFunction(int id);

        static GUISkin skinSet;
        /// <summary>
        /// This gives an empty skin whose styles carry only names and defaults, not Unity's
        /// built-in skin with its fonts and backgrounds.
        /// </summary>
        public static GUISkin skin { get { return skinSet ?? (skinSet = new GUISkin()); } set { skinSet = value; } }
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static int depth { get; set; }
        public static bool enabled { get; set; } = true;
        public static bool changed { get; set; }

        internal static void ResetState()
        {
            color = backgroundColor = contentColor = Color.white;
            depth = 0;
            enabled = true;
            changed = false;
        }

        static void Item(string kind, string text) { StandIn.GUIItems.Add(kind + ": " + text); }
        static string Name(Texture t) { return t != null ? t.name : ""; }

        /// <summary>
        /// Position and style are ignored, since nothing is drawn. Only the kind and the shown text
        /// reach StandIn.GUIItems.
        /// </summary>
        public static void Label(Rect position, string text) { Item("Label", text); }
        public static void Label(Rect position, string text, GUIStyle style) { Item("Label", text); }
        public static void Label(Rect position, Texture image) { Item("Label", Name(image)); }
        public static void Label(Rect position, Texture image, GUIStyle style) { Item("Label", Name(image)); }
        public static void Label(Rect position, GUIContent content) { Item("Label", content.Shown()); }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { Item("Label", content.Shown()); }

        public static void Box(Rect position, string text) { Item("Box", text); }
        public static void Box(Rect position, string text, GUIStyle style) { Item("Box", text); }
        public static void Box(Rect position, Texture image) { Item("Box", Name(image)); }
        public static void Box(Rect position, GUIContent content) { Item("Box", content.Shown()); }

        // True once per host click (StandIn.ClickButton), for the first button drawn with that text.
        static bool Pressed(string text)
        {
            Item("Button", text);
            if (!enabled || StandIn.clickText == null || StandIn.clickText != text) return false;
            StandIn.clickText = null;
            changed = true;
            return true;
        }

        public static bool Button(Rect position, string text) { return Pressed(text); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Pressed(text); }
        public static bool Button(Rect position, Texture image) { return Pressed(Name(image)); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return Pressed(Name(image)); }
        public static bool Button(Rect position, GUIContent content) { return Pressed(content.Shown()); }
        public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Pressed(content.Shown()); }

        // The host's typed text (StandIn.TypeText) replaces the text of the first field drawn, cut to maxLength.
        public static string TextField(Rect position, string text) { return TextField(position, text, -1); }
        public static string TextField(Rect position, string text, GUIStyle style) { return TextField(position, text, -1); }
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return TextField(position, text, maxLength); }
        public static string TextField(Rect position, string text, int maxLength)
        {
            text = text ?? "";
            if (enabled && StandIn.typedText != null)
            {
                text = StandIn.typedText;
                if (maxLength >= 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
                StandIn.typedText = null;
                changed = true;
            }
            Item("TextField", text);
            return text;
        }

        public static void DrawTexture(Rect position, Texture image) { Item("Texture", Name(image)); }

        // The window's function runs at once, inside the caller's OnGUI.
        static Rect Win(int id, Rect r, WindowFunction func, string title)
        {
            Item("Window", title);
            func(id);
            // The rect comes back unchanged. Unity returns the window's new rect after the user
            // drags it.
            return r;
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return Win(id, clientRect, func, text); }
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { return Win(id, clientRect, func, text); }
        public static Rect Window(int id, Rect clientRect, WindowFunction func, Texture image) { return Win(id, clientRect, func, Name(image)); }
        public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content) { return Win(id, clientRect, func, content.Shown()); }

        /// <summary>
        /// Empty here. In Unity this lets the user drag the window, by the given area or by the
        /// whole window when no rect is passed.
        /// </summary>
        public static void DragWindow() { }
        public static void DragWindow(Rect position) { }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public float characterSize { get; set; } = 1f;
        public float lineSpacing { get; set; } = 1f;
        public float offsetZ { get; set; }
        public TextAnchor anchor { get; set; }
        public TextAlignment alignment { get; set; }
    }
}
