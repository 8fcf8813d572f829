// Stand-in for UnityEngine.Input (with Touch): touches and keys that the player feeds in for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public sealed class Input
    {
        static readonly List<Touch> _touches = new List<Touch>();
        static readonly List<KeyCode> _keysDown = new List<KeyCode>();

        public static int touchCount { get { return _touches.Count; } }
        public static Touch[] touches { get { return _touches.ToArray(); } }

        public static bool GetKeyDown(KeyCode key) { return _keysDown.Contains(key); }

        /// <summary>Player: the key goes down in the next frame (GetKeyDown is true during that frame only).</summary>
        public static void PressKey(KeyCode key) { _keysDown.Add(key); }

        /// <summary>Player: a touch at a screen position (pixels, origin bottom left) in the next frame.</summary>
        public static void SetTouch(Vector2 position, TouchPhase phase)
        {
            _touches.Add(new Touch { position = position, phase = phase });
        }

        internal static void EndFrame()
        {
            _touches.Clear();
            _keysDown.Clear();
        }
    }
}
