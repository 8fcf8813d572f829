// Stand-in for UnityEngine.Object: the base of engine objects (name, Destroy, Instantiate; a destroyed object equals null).
using System;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        string _name = "";

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>Destroys a GameObject (with its children) or a component at the end of the frame (at once outside a frame).</summary>
        public static void Destroy(Object obj) { Runtime.Destroy(obj); }

        /// <summary>Keeps the object's root GameObject alive when a level loads.</summary>
        public static void DontDestroyOnLoad(Object target) { Runtime.DontDestroyOnLoad(target); }

        /// <summary>Copies a GameObject hierarchy (or the GameObject of a component, returning the copied component, or any other object).</summary>
        public static Object Instantiate(Object original) { return Runtime.Instantiate(original, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Runtime.Instantiate(original, position, rotation);
        }

        internal Object Copy() { return (Object)MemberwiseClone(); }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
    }
}
