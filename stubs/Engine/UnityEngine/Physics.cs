// Stand-in for UnityEngine.Physics (with RaycastHit and LayerMask): ray casts, overlap tests and trigger enter on the simple collider shapes.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public struct LayerMask
    {
        public int value { get; set; }

        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public class Physics
    {
        static HashSet<KeyValuePair<Collider, Collider>> _touching = new HashSet<KeyValuePair<Collider, Collider>>();

        static List<Collider> Live(int layerMask)
        {
            var found = new List<Collider>();
            foreach (GameObject go in Runtime.objects)
                if (!go.destroyed && (layerMask & 1 << go.layer) != 0 && go.activeInHierarchy)
                    foreach (Component c in go.components)
                    {
                        var col = c as Collider;
                        if (col != null) found.Add(col);
                    }
            return found;
        }

        /// <summary>Every collider in the layers of layerMask that the ray meets within distance, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
        {
            Vector3 dir = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (Collider c in Live(layerMask))
            {
                float d = c.Raycast(origin, dir);
                if (d >= 0f && d <= distance) hits.Add(new RaycastHit { point = origin + dir * d, distance = d, collider = c });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        /// <summary>Every collider in the layers of layerMask that touches the sphere.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            var found = new List<Collider>();
            foreach (Collider c in Live(layerMask))
                if (c.DistanceTo(position) <= radius) found.Add(c);
            return found.ToArray();
        }

        /// <summary>Sends OnTriggerEnter(other) to both objects of each pair of colliders (one a trigger) that began to touch.</summary>
        internal static void Step()
        {
            List<Collider> all = Live(-1);
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !a.Touches(b)) continue;
                    var pair = new KeyValuePair<Collider, Collider>(a, b);
                    now.Add(pair);
                    if (_touching.Contains(pair)) continue;
                    Runtime.Send(a.gameObject, "OnTriggerEnter", b, true, SendMessageOptions.DontRequireReceiver, false);
                    Runtime.Send(b.gameObject, "OnTriggerEnter", a, true, SendMessageOptions.DontRequireReceiver, false);
                }
            _touching = now;
        }

        internal static void Reset() { _touching.Clear(); }
    }
}
