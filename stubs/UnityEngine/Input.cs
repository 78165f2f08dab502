// Stand-in for the Unity engine: Input. Not Unity's code. There is no device: the player sets the
// state below frame by frame from the commands typed at it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        /// <summary>
        /// Keys held this frame, pressed this frame and released this frame.
        /// </summary>
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static HashSet<KeyCode> released = new HashSet<KeyCode>();
        /// <summary>
        /// Mouse buttons (0 left, 1 right) held, pressed and released this frame.
        /// </summary>
        public static bool[] mouseHeld = new bool[2];
        public static bool[] mousePressed = new bool[2];
        public static bool[] mouseReleased = new bool[2];
        /// <summary>
        /// Wheel this frame: positive away from the user (up), negative toward the user (down).
        /// </summary>
        public static float wheel;
        /// <summary>
        /// The mouse in GUI pixels, origin top left.
        /// </summary>
        public static Vector2 pointer;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return mousePressed[button]; }
        public static bool GetMouseButtonUp(int button) { return mouseReleased[button]; }

        public static bool anyKey
        {
            get { return held.Count > 0 || mouseHeld[0] || mouseHeld[1]; }
        }

        public static bool anyKeyDown
        {
            get { return pressed.Count > 0 || mousePressed[0] || mousePressed[1]; }
        }

        public static float GetAxis(string axisName)
        {
            return axisName == "Mouse ScrollWheel" ? wheel : 0f;
        }
    }
}
