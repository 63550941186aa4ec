// Stand-in for Unity's Input (UnityEngine): mouse, axes, keys and touches, set each frame by the
// console player that plays the device.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Tab = 9, Escape = 27 }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static Vector3 sMousePosition;
        internal static bool[] sDown = new bool[3], sHeld = new bool[3], sUp = new bool[3];
        internal static Dictionary<string, float> sAxes = new Dictionary<string, float>();
        internal static HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();
        internal static Touch[] sTouches = new Touch[0];

        /// <summary>Clears what lasts one frame only: presses, releases, keys and axes.</summary>
        internal static void NextFrame()
        {
            for (int i = 0; i < 3; i++) sDown[i] = sUp[i] = false;
            sKeysDown.Clear();
            sAxes.Clear();
        }

        public static bool mousePresent { get { return true; } }
        public static Vector3 mousePosition { get { return sMousePosition; } }
        public static bool GetMouseButtonDown(int _button) { return sDown[_button]; }
        public static bool GetMouseButtonUp(int _button) { return sUp[_button]; }
        public static bool GetMouseButton(int _button) { return sHeld[_button]; }
        public static float GetAxis(string _axis) { return sAxes.TryGetValue(_axis, out float v) ? v : 0f; }
        public static bool GetKeyDown(KeyCode _key) { return sKeysDown.Contains(_key); }
        public static bool anyKeyDown { get { return sKeysDown.Count > 0 || sDown[0] || sDown[1] || sDown[2]; } }
        public static int touchCount { get { return sTouches.Length; } }
        public static Touch[] touches { get { return (Touch[])sTouches.Clone(); } }
        public static Touch GetTouch(int _index) { return sTouches[_index]; }
    }
}
