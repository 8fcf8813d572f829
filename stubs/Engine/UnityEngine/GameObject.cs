// Stand-in for UnityEngine.GameObject: a named object holding components, with its own active flag, tag and layer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool isAsset;
        [NonSerialized] internal bool keepOnLoad;
        [NonSerialized] Transform _transform;
        bool _active = true;
        string _tag = "Untagged";
        int _layer;

        public GameObject(string name)
        {
            this.name = name;
            Runtime.Register(this);
            _transform = (Transform)AddComponent(typeof(Transform));
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }

        /// <summary>The object's own flag; it takes part in the frame only while its parents are active too.</summary>
        public bool active
        {
            get { return _active; }
            set
            {
                if (_active == value) return;
                _active = value;
                Runtime.Refresh(this);
            }
        }

        internal bool activeInHierarchy
        {
            get
            {
                for (Transform t = _transform; t != null; t = t._parent)
                    if (!t._gameObject._active) return false;
                return true;
            }
        }

        public string tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public int layer
        {
            get { return _layer; }
            set { _layer = value; }
        }

        public Animation animation { get { return GetComponent<Animation>(); } }

        /// <summary>Finds an active GameObject by name, or by path "a/b" from a root object.</summary>
        public static GameObject Find(string name) { return Runtime.Find(name); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c._gameObject = this;
            components.Add(c);
            Runtime.Refresh(c);
            return c;
        }

        Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public T GetComponentInChildren<T>() where T : Component
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length == 0 ? null : all[0];
        }

        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive) where T : Component
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components)
                if (c is T) found.Add((T)c);
            foreach (Transform child in _transform.children)
                child._gameObject.Collect(found, includeInactive);
        }

        /// <summary>Sets the active flag of this object and of all its children.</summary>
        public void SetActiveRecursively(bool state)
        {
            foreach (Transform child in _transform.children.ToArray())
                child._gameObject.SetActiveRecursively(state);
            active = state;
        }

        public void SendMessage(string methodName) { Runtime.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver, false); }
        public void SendMessage(string methodName, object value) { Runtime.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver, false); }
        public void SendMessage(string methodName, SendMessageOptions options) { Runtime.Send(this, methodName, null, false, options, false); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Runtime.Send(this, methodName, value, true, options, false); }
        public void BroadcastMessage(string methodName) { Runtime.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver, true); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { Runtime.Send(this, methodName, null, false, options, true); }
    }
}
