// Stand-in for Unity's Input: touches, mouse button 0 and keys injected by a host or a test, delivered frame by frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Mouse0 = 323 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        static readonly List<List<Action>> pending = new List<List<Action>>();
        static readonly List<Touch> current = new List<Touch>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Touch[] touchArray = new Touch[0];
        static bool mouseHeld, mouseDown, mouseUp;
        static int touchFramesQueued;

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Always true, while Unity reports whether the device supports touch.
        /// </summary>
        public static bool touchSupported => true;
        public static int touchCount => touchArray.Length;
        public static Touch[] touches => touchArray;
        public static Touch GetTouch(int index) => touchArray[index];

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// Only button 0 is tracked, so other buttons read false, while Unity also reports the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        /// <summary>
        /// Touches injected this way leave the mouse state untouched, unlike Unity, which by
        /// default also reports a touch as mouse button 0.
        /// </summary>
        public static void InjectTouch(TouchPhase phase, Vector2 position) => At(0, () => AddTouch(phase, position, false));

        public static void Swipe(Vector2 from, Vector2 to, int frames = 3)
        {
            int start = touchFramesQueued;
            At(start, () => AddTouch(TouchPhase.Began, from, true));
            for (int i = 1; i < frames; i++)
            {
                Vector2 p = from + (to - from) * ((float)i / frames);
                At(start + i, () => AddTouch(TouchPhase.Moved, p, true));
            }
            At(start + frames, () => AddTouch(TouchPhase.Ended, to, true));
            touchFramesQueued = start + frames + 1;
        }

        public static void PressKey(KeyCode key)
        {
            At(0, () => { down.Add(key); held.Add(key); });
            At(1, () => { up.Add(key); held.Remove(key); });
        }

        static void At(int frame, Action action)
        {
            while (pending.Count <= frame) pending.Add(new List<Action>());
            pending[frame].Add(action);
        }

        static Vector2 lastTouch;

        static void AddTouch(TouchPhase phase, Vector2 position, bool mouse)
        {
            Vector2 delta = phase == TouchPhase.Began ? Vector2.zero : position - lastTouch;
            lastTouch = position;
            current.Add(new Touch { fingerId = 0, phase = phase, position = position, deltaPosition = delta });
            if (!mouse) return;
            mousePosition = new Vector3(position.x, position.y, 0f);
            if (phase == TouchPhase.Began) { mouseDown = true; mouseHeld = true; }
            if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled) { mouseUp = true; mouseHeld = false; }
        }

        internal static void BeginFrame()
        {
            if (touchFramesQueued > 0) touchFramesQueued--;
            if (pending.Count == 0) return;
            List<Action> actions = pending[0];
            pending.RemoveAt(0);
            foreach (Action a in actions) a();
            touchArray = current.ToArray();
        }

        internal static void EndFrame()
        {
            current.Clear();
            if (touchArray.Length > 0) touchArray = new Touch[0];
            down.Clear();
            up.Clear();
            mouseDown = mouseUp = false;
        }

        internal static void Reset()
        {
            EndFrame();
            pending.Clear();
            held.Clear();
            mouseHeld = false;
            touchFramesQueued = 0;
            mousePosition = Vector3.zero;
        }
    }
}
