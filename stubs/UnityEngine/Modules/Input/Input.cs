// Stand-in for the Unity engine (input module): Input, KeyCode, Touch. An input state that a test or a host sets
// through the Simulate* calls (keys, mouse, touches, and taps, drags (with their screen points) and typing on UI
// objects); by default nothing is pressed. A change is seen from the next frame on, as Unity samples input at the
// start of a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Percent = 37, Ampersand = 38, Quote = 39, LeftParen = 40,
        RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47, Alpha0 = 48,
        Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56,
        Alpha9 = 57, Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96, A = 97, B = 98,
        C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106,
        K = 107, L = 108, M = 109, N = 110, O = 111, P = 112, Q = 113, R = 114,
        S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        LeftCurlyBracket = 123, Pipe = 124, RightCurlyBracket = 125, Tilde = 126, Delete = 127, Keypad0 = 256, Keypad1 = 257, Keypad2 = 258,
        Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265, KeypadPeriod = 266,
        KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272, UpArrow = 273, DownArrow = 274,
        RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281, F1 = 282,
        F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290,
        F10 = 291, F11 = 292, F12 = 293, F13 = 294, F14 = 295, F15 = 296, Numlock = 300, CapsLock = 301,
        ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308, RightCommand = 309,
        RightApple = 309, LeftCommand = 310, LeftApple = 310, LeftWindows = 311, RightWindows = 312, AltGr = 313, Help = 315, Print = 316,
        SysReq = 317, Break = 318, Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327,
        Mouse5 = 328, Mouse6 = 329, JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333, JoystickButton4 = 334, JoystickButton5 = 335,
        JoystickButton6 = 336, JoystickButton7 = 337, JoystickButton8 = 338, JoystickButton9 = 339, JoystickButton10 = 340, JoystickButton11 = 341, JoystickButton12 = 342, JoystickButton13 = 343,
        JoystickButton14 = 344, JoystickButton15 = 345, JoystickButton16 = 346, JoystickButton17 = 347, JoystickButton18 = 348, JoystickButton19 = 349
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public enum TouchType { Direct = 0, Indirect = 1, Stylus = 2 }
    public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }
    public enum IMECompositionMode { Auto = 0, On = 1, Off = 2 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public float pressure { get; set; }
        public float maximumPossiblePressure { get; set; }
        public TouchType type { get; set; }
        public float altitudeAngle { get; set; }
        public float azimuthAngle { get; set; }
        public float radius { get; set; }
        public float radiusVariance { get; set; }
    }

    public sealed class Input
    {
        // key -> frame from which it is held; released keys keep the frame they went up in.
        private static readonly Dictionary<KeyCode, int> downSince_ = new Dictionary<KeyCode, int>();
        private static readonly Dictionary<KeyCode, int> upAt_ = new Dictionary<KeyCode, int>();
        private static readonly Dictionary<string, float> axes_ = new Dictionary<string, float>();
        private static Vector3 mousePosition_;
        private static Touch[] touches_ = new Touch[0];
        private static int touchesFrom_;
        private static readonly List<Action> pointerEvents_ = new List<Action>();

        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static bool backButtonLeavesApp { get; set; }
        public static bool imeIsSelected { get { return false; } }
        public static IMECompositionMode imeCompositionMode { get; set; }
        public static Vector2 compositionCursorPos { get; set; }
        /// <summary>
        /// compositionString and inputString are always empty here; in Unity, inputString holds the
        /// characters typed this frame, so keys given through SimulateKey never show up in it.
        /// </summary>
        public static string compositionString { get { return ""; } }
        public static string inputString { get { return ""; } }
        /// <summary>
        /// mousePresent and touchSupported are fixed at true; Unity reports them from the devices
        /// it finds, so touchSupported is false there on a machine without a touch screen.
        /// </summary>
        public static bool mousePresent { get { return true; } }
        public static bool touchSupported { get { return true; } }
        public static bool touchPressureSupported { get { return false; } }
        public static bool stylusTouchSupported { get { return false; } }
        public static Vector3 acceleration { get; private set; }
        public static DeviceOrientation deviceOrientation { get; private set; } = DeviceOrientation.Unknown;
        /// <summary>
        /// mouseScrollDelta keeps the last simulated value from frame to frame, while Unity gives
        /// only the current frame's scroll, zero in a frame without scrolling.
        /// </summary>
        public static Vector2 mouseScrollDelta { get; private set; }
        public static Vector3 mousePosition { get { return mousePosition_; } }

        private static int Frame { get { return Time.frameCount; } }

        // ---- set by a test or host ----

        public static void SimulateKey(KeyCode key, bool down)
        {
            if (down) { if (!downSince_.ContainsKey(key)) { downSince_[key] = Frame + 1; upAt_.Remove(key); } }
            else if (downSince_.Remove(key)) upAt_[key] = Frame + 1;
        }

        public static void SimulateMouseButton(int button, bool down) { SimulateKey(KeyCode.Mouse0 + button, down); }
        public static void SimulateMousePosition(Vector3 position) { mousePosition_ = position; }
        public static void SimulateMouseScroll(Vector2 delta) { mouseScrollDelta = delta; }
        public static void SimulateAxis(string axisName, float value) { axes_[axisName] = value; }
        public static void SimulateAcceleration(Vector3 value) { acceleration = value; }
        public static void SimulateDeviceOrientation(DeviceOrientation value) { deviceOrientation = value; }

        public static void SimulateTouches(params Touch[] touches)
        {
            touches_ = touches ?? new Touch[0];
            touchesFrom_ = Frame + 1;
        }

        // A tap on a UI object: at the start of the next frame the event system sends it pointer down, up and click,
        // each to the nearest handler at or above it, as the input module does for the object under the pointer.
        public static void SimulateClick(GameObject target)
        {
            pointerEvents_.Add(() => Tap(target));
        }

        // A drag from one UI object onto another: at the start of the next frame the pointer goes down on the first, the
        // nearest drag handler at or above it begins a drag and is dragged, the nearest drop handler at or above the
        // second takes the drop (pointerDrag names the dragged object), the drag ends and the pointer goes up.
        public static void SimulateDrag(GameObject source, GameObject target)
        {
            SimulateDrag(source, target, mousePosition_, mousePosition_);
        }

        // The same drag with its screen points: the pointer goes down and the drag begins at from, and it is dragged,
        // dropped, ended and lifted at to (so the drag has a direction, to - from).
        public static void SimulateDrag(GameObject source, GameObject target, Vector2 from, Vector2 to)
        {
            pointerEvents_.Add(() =>
            {
                if (source == null || !source.activeInHierarchy) return;
                var data = new EventSystems.PointerEventData(EventSystems.EventSystem.current) { position = from };
                Send(source, data, EventSystems.ExecuteEvents.pointerDownHandler);
                for (Transform t = source.transform; t != null && data.pointerDrag == null; t = t.parent)
                    if (t.GetComponent<EventSystems.IBeginDragHandler>() != null) data.pointerDrag = t.gameObject;
                if (data.pointerDrag != null)
                {
                    EventSystems.ExecuteEvents.Execute(data.pointerDrag, data, EventSystems.ExecuteEvents.beginDragHandler);
                    data.delta = to - from;
                    data.position = to;
                    EventSystems.ExecuteEvents.Execute(data.pointerDrag, data, EventSystems.ExecuteEvents.dragHandler);
                    if (target != null) Send(target, data, EventSystems.ExecuteEvents.dropHandler);
                    EventSystems.ExecuteEvents.Execute(data.pointerDrag, data, EventSystems.ExecuteEvents.endDragHandler);
                }
                Send(source, data, EventSystems.ExecuteEvents.pointerUpHandler);
            });
        }

        // Typing into an input field: a tap on it (it takes the focus), the text replacing its own (its value-changed
        // event fires), then the focus leaving it (its end-edit event fires), at the start of the next frame.
        public static void SimulateTyping(GameObject target, string text)
        {
            pointerEvents_.Add(() =>
            {
                Tap(target);
                UI.InputField field = target.GetComponentInParent<UI.InputField>();
                if (field == null || !field.isFocused) return;
                field.text = text;
                field.DeactivateInputField();
            });
        }

        internal static void DeliverPointerEvents()
        {
            Action[] events = pointerEvents_.ToArray();
            pointerEvents_.Clear();
            foreach (Action e in events)
            {
                try { e(); }
                catch (Exception ex) { Debug.LogException(ex); }
            }
        }

        private static void Tap(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return;
            var data = new EventSystems.PointerEventData(EventSystems.EventSystem.current) { position = mousePosition_ };
            Send(target, data, EventSystems.ExecuteEvents.pointerDownHandler);
            Send(target, data, EventSystems.ExecuteEvents.pointerUpHandler);
            Send(target, data, EventSystems.ExecuteEvents.pointerClickHandler);
        }

        private static void Send<T>(GameObject target, EventSystems.BaseEventData data, EventSystems.ExecuteEvents.EventFunction<T> f)
            where T : EventSystems.IEventSystemHandler
        {
            for (Transform t = target.transform; t != null; t = t.parent)
                if (EventSystems.ExecuteEvents.Execute(t.gameObject, data, f)) return;
        }

        /// <summary>
        /// This clears keys, axes, touches and queued taps until they are simulated again, while
        /// Unity zeroes axes and buttons for one frame; mouse position, scroll delta and
        /// acceleration are left as they are here.
        /// </summary>
        public static void ResetInputAxes()
        {
            pointerEvents_.Clear();
            downSince_.Clear();
            upAt_.Clear();
            axes_.Clear();
            touches_ = new Touch[0];
        }

        // ---- read by scripts ----

        public static bool GetKey(KeyCode key) { int f; return downSince_.TryGetValue(key, out f) && Frame >= f; }
        public static bool GetKeyDown(KeyCode key) { int f; return downSince_.TryGetValue(key, out f) && Frame == f; }
        public static bool GetKeyUp(KeyCode key) { int f; return upAt_.TryGetValue(key, out f) && Frame == f; }
        public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        public static bool anyKey
        {
            get
            {
                foreach (KeyValuePair<KeyCode, int> kv in downSince_) if (Frame >= kv.Value) return true;
                return false;
            }
        }

        public static bool anyKeyDown
        {
            get
            {
                foreach (KeyValuePair<KeyCode, int> kv in downSince_) if (Frame == kv.Value) return true;
                return false;
            }
        }

        public static float GetAxis(string axisName) { float v; return axes_.TryGetValue(axisName, out v) ? v : 0f; }
        /// <summary>
        /// Only the sign of the simulated value comes back, so 0.3 gives 1; in Unity a raw joystick
        /// axis can lie anywhere between -1 and 1.
        /// </summary>
        public static float GetAxisRaw(string axisName) { float v = GetAxis(axisName); return v > 0f ? 1f : v < 0f ? -1f : 0f; }
        public static bool GetButton(string buttonName) { return GetAxis(buttonName) != 0f; }
        /// <summary>
        /// GetButtonDown and GetButtonUp are always false, even in the frame GetButton turns true
        /// from a simulated axis; Unity gives true in the frame the virtual button goes down or up.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return false; }
        public static bool GetButtonUp(string buttonName) { return false; }
        public static string[] GetJoystickNames() { return new string[0]; }

        public static int touchCount { get { return Frame >= touchesFrom_ ? touches_.Length : 0; } }
        public static Touch[] touches { get { return Frame >= touchesFrom_ ? (Touch[])touches_.Clone() : new Touch[0]; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchCount) throw new ArgumentException("Index out of bounds.");
            return touches_[index];
        }

        private static KeyCode KeyFromName(string name)
        {
            switch (name)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "escape": return KeyCode.Escape;
                case "return": case "enter": return KeyCode.Return;
                case "space": return KeyCode.Space;
                case "left shift": return KeyCode.LeftShift;
                case "right shift": return KeyCode.RightShift;
                case "left ctrl": return KeyCode.LeftControl;
                case "right ctrl": return KeyCode.RightControl;
            }
            KeyCode k;
            // Enum.TryParse also takes numeric text, so "1" gives KeyCode value 1 rather than
            // Unity's Alpha1. Names that Unity knows, such as "mouse 0" or "[1]", match no case
            // here and throw.
            if (Enum.TryParse(name, true, out k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }
}
