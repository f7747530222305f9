// Stand-in for the Unity engine's Input: the mouse state the host sets, with per-frame button edges; no touches.
namespace UnityEngine
{
    public static class Input
    {
        static bool nextHeld, held, down, up;
        static readonly Touch[] noTouches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return noTouches; } }
        public static Touch GetTouch(int index) { return noTouches[index]; }

        /// <summary>
        /// Only button 0 is tracked here, so buttons 1 and 2 always give false, unlike Unity, which
        /// reports each mouse button.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        internal static void Set(Vector3 position, bool isHeld)
        {
            mousePosition = position;
            nextHeld = isHeld;
        }

        internal static void BeginFrame()
        {
            down = nextHeld && !held;
            up = !nextHeld && held;
            held = nextHeld;
        }

        internal static void Reset()
        {
            nextHeld = held = down = up = false;
            mousePosition = Vector3.zero;
        }
    }
}
