// Stand-in for the Unity engine's Input: keys and mouse button 0 as the host sets them, one frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32, P = 112, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static bool nextHeld, held, wasHeld;
        static Vector3 nextPos;

        public static Vector3 mousePosition { get; private set; }
        public static DeviceOrientation deviceOrientation => DeviceOrientation.Unknown;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;

        internal static void Press(KeyCode key) => pressed.Add(key);
        internal static void Pointer(Vector3 pos, bool isDown) { nextPos = pos; nextHeld = isDown; }

        // At the start of a frame: what the host set becomes this frame's input.
        internal static void Latch()
        {
            down.UnionWith(pressed);
            pressed.Clear();
            held = nextHeld;
            mousePosition = nextPos;
        }

        // At the end of a frame the edges are spent.
        internal static void Clear()
        {
            down.Clear();
            wasHeld = held;
        }

        internal static void Reset()
        {
            pressed.Clear(); down.Clear();
            nextHeld = held = wasHeld = false;
            nextPos = mousePosition = Vector3.zero;
        }
    }
}
