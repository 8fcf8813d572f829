// Stand-in for UnityEngine.Collider, SphereCollider and BoxCollider: shapes in world space, centred on their object (boxes axis-aligned), for Physics.
using System;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger { get; set; }

        /// <summary>Distance from a point to the shape (0 inside).</summary>
        internal abstract float DistanceTo(Vector3 point);

        /// <summary>Distance along a normalised ray to where it enters the shape, or -1.</summary>
        internal abstract float Raycast(Vector3 origin, Vector3 dir);

        internal bool Touches(Collider other)
        {
            var sphere = other as SphereCollider;
            if (sphere != null) return DistanceTo(sphere.worldCenter) <= sphere.worldRadius;
            if (!(this is BoxCollider)) return other.Touches(this);
            BoxCollider a = (BoxCollider)this, b = (BoxCollider)other;
            Vector3 d = a.worldCenter - b.worldCenter, h = a.worldHalf + b.worldHalf;
            return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y && Math.Abs(d.z) <= h.z;
        }

        internal static float MaxAbs(Vector3 v) { return Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z))); }
    }

    public class SphereCollider : Collider
    {
        float _radius = 0.5f;

        public float radius { get { return _radius; } set { _radius = value; } }

        internal Vector3 worldCenter { get { return transform.position; } }
        internal float worldRadius { get { return _radius * MaxAbs(transform.lossyScale); } }

        internal override float DistanceTo(Vector3 point) { return Math.Max(0f, Vector3.Distance(point, worldCenter) - worldRadius); }

        internal override float Raycast(Vector3 origin, Vector3 dir)
        {
            Vector3 m = origin - worldCenter;
            float r = worldRadius, b = Vector3.Dot(m, dir), c = m.sqrMagnitude - r * r;
            if (c <= 0f) return -1f;
            float disc = b * b - c;
            if (b > 0f || disc < 0f) return -1f;
            return -b - (float)Math.Sqrt(disc);
        }
    }

    public class BoxCollider : Collider
    {
        Vector3 _size = Vector3.one;

        public Vector3 size { get { return _size; } set { _size = value; } }

        internal Vector3 worldCenter { get { return transform.position; } }

        internal Vector3 worldHalf
        {
            get
            {
                Vector3 s = Vector3.Scale(_size, transform.lossyScale) * 0.5f;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        internal override float DistanceTo(Vector3 point)
        {
            Vector3 c = worldCenter, h = worldHalf;
            float dx = Math.Max(0f, Math.Abs(point.x - c.x) - h.x);
            float dy = Math.Max(0f, Math.Abs(point.y - c.y) - h.y);
            float dz = Math.Max(0f, Math.Abs(point.z - c.z) - h.z);
            return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        internal override float Raycast(Vector3 origin, Vector3 dir)
        {
            if (DistanceTo(origin) <= 0f) return -1f;
            Vector3 c = worldCenter, h = worldHalf;
            float near = 0f, far = float.MaxValue;
            if (!Slab(origin.x, dir.x, c.x - h.x, c.x + h.x, ref near, ref far)
                || !Slab(origin.y, dir.y, c.y - h.y, c.y + h.y, ref near, ref far)
                || !Slab(origin.z, dir.z, c.z - h.z, c.z + h.z, ref near, ref far)) return -1f;
            return near;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
            near = Math.Max(near, t1);
            far = Math.Min(far, t2);
            return near <= far;
        }
    }
}
