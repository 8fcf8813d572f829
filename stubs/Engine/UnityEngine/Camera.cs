// Stand-in for UnityEngine.Camera and UnityEngine.Screen: nothing is drawn; the (orthographic) camera maps screen points to the world.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>Screen pixels (origin bottom left; z = distance in front of the camera) to world space.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float perPixel = 2f * orthographicSize / Screen.height;
            var local = new Vector3((position.x - Screen.width * 0.5f) * perPixel, (position.y - Screen.height * 0.5f) * perPixel, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public sealed class Screen
    {
        /// <summary>Screen size in pixels.</summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
        public static int sleepTimeout { get; set; }
    }
}
