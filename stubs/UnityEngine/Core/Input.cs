// Stand-in for UnityEngine.Input: mouse, touches, keys and axes, set by the host and the tests.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        static Vector3 mouse, lastMouse;
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), tapped = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static readonly HashSet<string> buttonsUp = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly List<Touch> touchList = new List<Touch>();
        public static bool simulateMouseWithTouches = true;

        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool anyKeyDown => keysDown.Count > 0 || down.Any(d => d);
        public static int touchCount => touchList.Count;
        public static Touch[] touches => touchList.ToArray();
        public static Touch GetTouch(int index) => touchList[index];
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static bool GetKey(string name) => keys.Contains(KeyOf(name));
        public static bool GetKeyDown(string name) => keysDown.Contains(KeyOf(name));
        public static bool GetKeyUp(string name) => keysUp.Contains(KeyOf(name));
        public static bool GetButtonUp(string name) => buttonsUp.Contains(name);
        public static float GetAxis(string name)
        {
            if (name == "Mouse X") return (mouse.x - lastMouse.x) * 0.1f;
            if (name == "Mouse Y") return (mouse.y - lastMouse.y) * 0.1f;
            // An axis never set through SetAxis reads 0 here, where Unity throws for a name
            // missing from the Input Manager. No axis follows the keys the way Unity's Horizontal
            // and Vertical do.
            return axes.TryGetValue(name, out var v) ? v : 0f;
        }

        public static KeyCode KeyOf(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "escape": return KeyCode.Escape;
                case "space": return KeyCode.Space;
                case "return": case "enter": return KeyCode.Return;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "backspace": return KeyCode.Backspace;
                case "tab": return KeyCode.Tab;
            }
            // An unknown name gives KeyCode.None, so GetKey reads false where Unity throws. A
            // digit string such as "1" parses as a number rather than as Alpha1 the way Unity
            // reads it. "enter" maps to Return, while Unity's "enter" is the keypad Enter.
            return System.Enum.TryParse<KeyCode>(name, true, out var k) ? k : KeyCode.None;
        }

        // ---- feeding input (host and tests); what is set shows in the next frame ----
        public static void SetMousePosition(Vector3 position) => mouse = position;
        public static void SetMouseButton(int button, bool pressed)
        {
            if (held[button] == pressed) return;
            held[button] = pressed;
            if (pressed) down[button] = true; else up[button] = true;
        }
        public static void PressKey(KeyCode key) { keys.Add(key); keysDown.Add(key); }
        public static void ReleaseKey(KeyCode key) { if (keys.Remove(key)) keysUp.Add(key); }
        /// <summary>A key pressed and released within one frame (held for that frame).</summary>
        public static void TapKey(KeyCode key) { keysDown.Add(key); keysUp.Add(key); if (keys.Add(key)) tapped.Add(key); }
        public static void ReleaseButton(string name) => buttonsUp.Add(name);
        public static void SetAxis(string name, float value) => axes[name] = value;

        public static void SetTouch(TouchPhase phase, Vector2 position, int fingerId = 0)
        {
            int i = touchList.FindIndex(t => t.fingerId == fingerId);
            var touch = i >= 0 ? touchList[i] : new Touch { fingerId = fingerId, position = position, tapCount = 1 };
            touch.deltaPosition = position - touch.position;
            touch.position = position;
            touch.phase = phase;
            if (i >= 0) touchList[i] = touch; else touchList.Add(touch);
            if (simulateMouseWithTouches && fingerId == 0)
            {
                mouse = position;
                if (phase == TouchPhase.Began) SetMouseButton(0, true);
                if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled) SetMouseButton(0, false);
            }
        }

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) down[i] = up[i] = false;
            keys.ExceptWith(tapped); tapped.Clear();
            keysDown.Clear(); keysUp.Clear(); buttonsUp.Clear();
            lastMouse = mouse;
            touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touchList.Count; i++)
            {
                var t = touchList[i];
                t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero;
                touchList[i] = t;
            }
        }

        internal static void Reset()
        {
            EndFrame();
            touchList.Clear(); keys.Clear(); axes.Clear();
            for (int i = 0; i < 3; i++) held[i] = false;
            mouse = lastMouse = Vector3.zero;
        }
    }
}
