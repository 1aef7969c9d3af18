// Stand-in for Unity's immediate-mode GUI (no drawing): controls answer the mouse as the Input stand-in reports it.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
    }

    public class GUIStyle
    {
        public float fixedHeight;
        public RectOffset margin = new RectOffset();
    }

    public class GUISkin : ScriptableObject
    {
        public GUIStyle button = new GUIStyle { margin = new RectOffset(4, 4, 4, 4) };
        public GUIStyle horizontalSliderThumb = new GUIStyle();
    }

    public static class GUI
    {
        static GUISkin defaultSkin;
        static GUISkin currentSkin;

        public static GUISkin skin
        {
            get => currentSkin ?? (currentSkin = defaultSkin ?? (defaultSkin = ScriptableObject.CreateInstance<GUISkin>()));
            set => currentSkin = value;
        }

        // GUI space has y growing downwards from the top of the screen.
        internal static Vector2 Pointer => new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        internal static bool Clicked(Rect position) => Input.GetMouseButtonDown(0) && position.Contains(Pointer);

        public static bool Button(Rect position, string text) => Clicked(position);
        public static bool Button(Rect position, string text, GUIStyle style) => Clicked(position);

        // While the button is held inside the slider, the value follows the pointer across its width.
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            if (!Input.GetMouseButton(0) || !position.Contains(Pointer) || position.width <= 0) return value;
            return Mathf.Lerp(leftValue, rightValue, (Pointer.x - position.x) / position.width);
        }

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    // Buttons in an area stack downwards, each as tall as the skin's button (21 px when not fixed) with its margins.
    public static class GUILayout
    {
        static Rect area;
        static float next;

        public static void BeginArea(Rect screenRect) { area = screenRect; next = -1f; }
        public static void EndArea() { area = new Rect(0, 0, Screen.width, Screen.height); next = -1f; }

        public static bool Button(string text)
        {
            var style = GUI.skin.button;
            float height = style.fixedHeight > 0 ? style.fixedHeight : 21f;
            float y = next < 0 ? style.margin.top : next;
            next = y + height + Mathf.Max(style.margin.bottom, style.margin.top);
            return GUI.Clicked(new Rect(area.x + style.margin.left, area.y + y, area.width - style.margin.horizontal, height));
        }
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
