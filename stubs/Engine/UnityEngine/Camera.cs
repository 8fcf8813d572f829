// Stand-in for UnityEngine.Camera and UnityEngine.Screen: nothing is drawn; the camera maps screen points to the world.
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Runtime.objects)
                    if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        /// <summary>Screen pixels (origin bottom left; z = distance in front of the camera) to world space.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float half = orthographic ? orthographicSize : position.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float perPixel = 2f * half / Screen.height;
            var local = new Vector3((position.x - Screen.width * 0.5f) * perPixel, (position.y - Screen.height * 0.5f) * perPixel, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public sealed class Screen
    {
        static int _width = 800, _height = 480;

        /// <summary>Screen size in pixels (settable by the player).</summary>
        public static int width { get { return _width; } set { _width = value; } }
        public static int height { get { return _height; } set { _height = value; } }
        public static int sleepTimeout { get; set; }
    }
}
