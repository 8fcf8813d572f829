// Stand-in for the engine's player loop: the live objects, Unity's call order, messages, Instantiate/Destroy and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop that the player and the tests drive. A frame (<see cref="Step"/>) advances Time by
    /// <see cref="StepSeconds"/> (scaled by Time.timeScale) and calls, on active and enabled scripts:
    /// Start (once, before the first update), FixedUpdate, trigger enter, Update, due Invokes, coroutines,
    /// LateUpdate; then it destroys what Destroy marked and loads a level that Application.LoadLevel asked for.
    /// Awake and OnEnable run when a script is added to an active object, or when its object becomes active;
    /// inside <see cref="BuildScene"/> they wait until the builder returns, so a scene's fields are set first.
    /// </summary>
    public static class Runtime
    {
        /// <summary>Length of one frame in unscaled seconds.</summary>
        public static float StepSeconds = 1f / 30f;

        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<Object> _toDestroy = new List<Object>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> _methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        static int _hold;
        static int _assetDepth;
        static bool _inStep;
        static string _pendingLevel;
        static AsyncOperation _pendingOp;

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            _inStep = true;
            try
            {
                Time.Advance(StepSeconds);
                RunStarts();
                ForEachLive("FixedUpdate");
                Physics.Step();
                RunStarts();
                ForEachLive("Update");
                RunInvokes();
                RunCoroutines();
                ForEachLive("LateUpdate");
                while (_toDestroy.Count > 0)
                {
                    Object o = _toDestroy[0];
                    _toDestroy.RemoveAt(0);
                    DestroyNow(o);
                }
            }
            finally
            {
                _inStep = false;
                Input.EndFrame();
            }
            if (_pendingLevel != null)
            {
                string level = _pendingLevel;
                AsyncOperation op = _pendingOp;
                _pendingLevel = null;
                _pendingOp = null;
                LoadNow(level, op);
            }
        }

        /// <summary>Runs frames for the given unscaled seconds, stopping early once Application.Quit was called.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / StepSeconds - 1e-4);
            for (int i = 0; i < frames && !Application.hasQuit; i++) Step();
        }

        /// <summary>Builds a scene: objects made in build get Awake/OnEnable (in creation order) only after build returns.</summary>
        public static void BuildScene(Action build)
        {
            _hold++;
            try { build(); }
            finally { _hold--; }
            if (_hold > 0) return;
            foreach (GameObject go in _objects.ToArray())
                foreach (Component c in go.components.ToArray()) Refresh(c);
        }

        /// <summary>Builds a prefab: objects made in build are templates for Instantiate, never live themselves.</summary>
        public static T BuildPrefab<T>(Func<T> build) where T : Object
        {
            _assetDepth++;
            try { return build(); }
            finally { _assetDepth--; }
        }

        /// <summary>For tests: destroys every object and clears Time, Input, Resources' registry, levels and quit state.</summary>
        public static void Reset()
        {
            _toDestroy.Clear();
            foreach (GameObject go in _objects.ToArray())
                if (!go.destroyed && go.transform._parent == null) DestroyNow(go);
            _objects.Clear();
            _hold = 0;
            _assetDepth = 0;
            _inStep = false;
            _pendingLevel = null;
            _pendingOp = null;
            Time.Reset();
            Input.EndFrame();
            Resources.Clear();
            Application.Reset();
            Physics.Reset();
        }

        /// <summary>The live GameObjects in creation order (the player lists the screen from them).</summary>
        public static IEnumerable<GameObject> objects { get { return _objects; } }

        internal static void Register(GameObject go)
        {
            if (_assetDepth > 0) go.isAsset = true;
            else _objects.Add(go);
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            foreach (GameObject go in _objects.ToArray())
                foreach (Component c in go.components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb != null && !mb.destroyed) yield return mb;
                }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in Scripts())
                if (mb.live && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start", null, false);
                }
        }

        static void ForEachLive(string method)
        {
            foreach (MonoBehaviour mb in Scripts())
                if (mb.live && mb.started) Call(mb, method, null, false);
        }

        static void RunInvokes()
        {
            foreach (MonoBehaviour mb in Scripts())
                foreach (MonoBehaviour.Invocation i in mb.invokes.ToArray())
                {
                    if (mb.destroyed || i.time > Time.time || !mb.invokes.Contains(i)) continue;
                    if (i.repeat > 0f) i.time += i.repeat;
                    else mb.invokes.Remove(i);
                    if (Find(mb.GetType(), i.method) == null)
                        Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + i.method + " couldn't be called.");
                    else Call(mb, i.method, null, false);
                }
        }

        static void RunCoroutines()
        {
            foreach (MonoBehaviour mb in Scripts())
            {
                foreach (Coroutine c in mb.coroutines.ToArray()) c.Resume();
                mb.coroutines.RemoveAll(c => c.done);
            }
        }

        /// <summary>Brings a script's Awake/OnEnable/OnDisable up to date with its object's active state and its enabled flag.</summary>
        internal static void Refresh(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || _hold > 0 || mb.destroyed || mb._gameObject.isAsset) return;
            bool active = mb._gameObject.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null, false);
                active = mb._gameObject.activeInHierarchy;
            }
            bool run = active && mb.enabled && mb.awoken && !mb.destroyed;
            if (run && !mb.live)
            {
                mb.live = true;
                Call(mb, "OnEnable", null, false);
            }
            else if (!run && mb.live)
            {
                mb.live = false;
                Call(mb, "OnDisable", null, false);
            }
            if (!active) mb.coroutines.Clear();
        }

        internal static void Refresh(GameObject go)
        {
            if (_hold > 0 || go.isAsset) return;
            foreach (Component c in go.components.ToArray()) Refresh(c);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child._gameObject);
        }

        static MethodInfo[] Find(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!_methods.TryGetValue(type, out byName)) _methods[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] found;
            if (!byName.TryGetValue(name, out found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
                byName[name] = found = list.ToArray();
            }
            return found.Length == 0 ? null : found;
        }

        /// <summary>Calls a script's method by name (any visibility; one with a parameter gets value), logging what it throws.
        /// Returns the method's result, or null when the script has no such method.</summary>
        internal static object Call(MonoBehaviour target, string name, object value, bool withValue)
        {
            MethodInfo[] found = Find(target.GetType(), name);
            if (found == null) return null;
            MethodInfo pick = null;
            foreach (MethodInfo m in found)
            {
                ParameterInfo[] ps = m.GetParameters();
                bool fits = ps.Length == 0 ? !withValue
                    : withValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value));
                if (fits) { pick = m; break; }
                if (pick == null) pick = m;
            }
            ParameterInfo[] p = pick.GetParameters();
            object[] args = p.Length == 0 ? null : new[] { withValue && p[0].ParameterType.IsInstanceOfType(value) ? value : null };
            try { return pick.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        /// <summary>SendMessage / BroadcastMessage: calls the method on every script of the object (and, broadcasting, of its children); inactive objects get nothing.</summary>
        internal static void Send(GameObject go, string method, object value, bool withValue, SendMessageOptions options, bool broadcast)
        {
            bool received = false;
            SendTo(go, method, value, withValue, broadcast, ref received);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        static void SendTo(GameObject go, string method, object value, bool withValue, bool broadcast, ref bool received)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed || Find(mb.GetType(), method) == null) continue;
                received = true;
                Call(mb, method, value, withValue);
            }
            if (broadcast)
                foreach (Transform child in go.transform.children.ToArray())
                    SendTo(child._gameObject, method, value, withValue, true, ref received);
        }

        internal static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in _objects)
            {
                if (go.destroyed || go.name != parts[0] || !go.activeInHierarchy) continue;
                if (parts.Length == 1) return go;
                if (go.transform._parent != null) continue;
                Transform t = go.transform.Find(parts[1]);
                if (t != null && t._gameObject.activeInHierarchy) return t._gameObject;
            }
            return null;
        }

        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (!(obj is GameObject) && !(obj is Component)) obj.destroyed = true;
            else if (!_inStep) DestroyNow(obj);
            else if (!_toDestroy.Contains(obj)) _toDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var c = (Component)obj;
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                Ended(c);
                c._gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child._gameObject);
            foreach (Component c in go.components.ToArray()) Ended(c);
            foreach (Component c in go.components) c.destroyed = true;
            go.transform.SetParent(null);
            _objects.Remove(go);
            go.destroyed = true;
        }

        static void Ended(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null) return;
            if (mb.live) { mb.live = false; Call(mb, "OnDisable", null, false); }
            if (mb.awoken) Call(mb, "OnDestroy", null, false);
            mb.invokes.Clear();
            mb.coroutines.Clear();
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target)._gameObject : null);
            if (go == null) return;
            while (go.transform._parent != null) go = go.transform._parent._gameObject;
            go.keepOnLoad = true;
        }

        internal static void LoadLevel(string name, AsyncOperation op)
        {
            if (_inStep)
            {
                _pendingLevel = name;
                _pendingOp = op;
            }
            else LoadNow(name, op);
        }

        static void LoadNow(string name, AsyncOperation op)
        {
            Action build = Application.Level(name);
            if (build == null)
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
            else
            {
                foreach (GameObject go in _objects.ToArray())
                    if (!go.destroyed && go.transform._parent == null && !go.keepOnLoad) DestroyNow(go);
                Application.loadedLevelName = name;
                BuildScene(build);
            }
            if (op != null) op.Finish();
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original is Component ? ((Component)original)._gameObject : null);
            if (source == null)
            {
                Object copy = original.Copy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(new SameObject());
            GameObject root;
            _hold++;
            try
            {
                root = MakeCopies(source, map);
                foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                    if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, 0);
                root.name = source.name + "(Clone)";
                root.transform.localPosition = position ?? source.transform.position;
                root.transform.localRotation = rotation ?? source.transform.rotation;
            }
            finally { _hold--; }
            Refresh(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject MakeCopies(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name);
            go.active = source.active;
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy._gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                MakeCopies(child._gameObject, map).transform.SetParent(go.transform);
            return go;
        }

        sealed class SameObject : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }

        static bool EngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        /// <summary>Copies the fields that the engine would serialise: public ones of scripts (all of the engine's own
        /// types), skipping [NonSerialized], readonly, delegates and types it cannot serialise; references into the copied
        /// hierarchy are pointed at the copies, lists/arrays and serialisable classes are copied too.</summary>
        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || !f.IsPublic && !EngineType(t)) continue;
                    object value;
                    if (CopyValue(f.GetValue(src), map, depth, EngineType(t), out value)) f.SetValue(dst, value);
                }
        }

        static bool CopyValue(object value, Dictionary<object, object> map, int depth, bool engine, out object copy)
        {
            copy = value;
            if (value == null || value is string || value.GetType().IsValueType) return true;
            object mapped;
            if (map.TryGetValue(value, out mapped)) { copy = mapped; return true; }
            Type type = value.GetType();
            if (value is Object) return true;
            if (value is Delegate || depth > 10) return false;
            var array = value as Array;
            if (array != null)
            {
                Array a = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) a.SetValue(Element(array.GetValue(i), map, depth, engine), i);
                copy = a;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(Element(item, map, depth, engine));
                copy = list;
                return true;
            }
            if (type.Assembly != typeof(object).Assembly && (type.IsSerializable || EngineType(type)))
            {
                copy = FormatterServices.GetUninitializedObject(type);
                ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (ctor != null) ctor.Invoke(copy, null);
                map[value] = copy;
                CopyFields(value, copy, map, depth + 1);
                return true;
            }
            return engine;
        }

        static object Element(object item, Dictionary<object, object> map, int depth, bool engine)
        {
            object copy;
            return CopyValue(item, map, depth + 1, engine, out copy) ? copy : item;
        }
    }
}
