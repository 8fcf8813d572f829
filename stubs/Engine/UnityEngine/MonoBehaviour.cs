// Stand-in for UnityEngine.MonoBehaviour (with Coroutine and WaitForSeconds): a game script; timed calls (Invoke) and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal sealed class Invocation
        {
            public string method;
            public float time;
            public float repeat;
        }

        [NonSerialized] internal List<Invocation> invokes = new List<Invocation>();
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal bool live;

        /// <summary>Calls the named method of this script after time seconds of game time.</summary>
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

        /// <summary>Calls the named method after time seconds, then every repeatRate seconds (repeatRate 0: once).</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Invocation { method = methodName, time = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke() { invokes.Clear(); }

        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }

        public bool IsInvoking(string methodName) { return invokes.Exists(i => i.method == methodName); }

        /// <summary>Starts the named method (returning IEnumerator) as a coroutine.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            object routine = Runtime.Call(this, methodName, null, false);
            if (!(routine is IEnumerator))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)routine);
        }

        /// <summary>Runs the routine to its first yield now; the runtime resumes it (yield null: next frame;
        /// WaitForSeconds: after game time; WWW/AsyncOperation: when done; Coroutine/IEnumerator: when it ends).</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(routine);
            coroutines.Add(c);
            c.Resume();
            return c;
        }
    }

    public sealed class Coroutine
    {
        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        object _wait;
        int _waitFrame = -1;
        internal bool done;

        internal Coroutine(IEnumerator routine) { _stack.Push(routine); }

        bool Ready()
        {
            var seconds = _wait as WaitForSeconds;
            if (seconds != null) return Time.time >= seconds.until;
            var www = _wait as WWW;
            if (www != null) return www.isDone;
            var op = _wait as AsyncOperation;
            if (op != null) return op.isDone;
            var other = _wait as Coroutine;
            if (other != null) return other.done;
            return Time.frameCount > _waitFrame;
        }

        /// <summary>Runs the routine on if what it waits for is over.</summary>
        internal void Resume()
        {
            if (done || _waitFrame >= 0 && !Ready()) return;
            while (_stack.Count > 0)
            {
                IEnumerator top = _stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    more = false;
                    _stack.Clear();
                }
                if (!more)
                {
                    if (_stack.Count > 0) _stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    _stack.Push((IEnumerator)current);
                    continue;
                }
                var seconds = current as WaitForSeconds;
                if (seconds != null) seconds.until = Time.time + seconds.seconds;
                _wait = current;
                _waitFrame = Time.frameCount;
                return;
            }
            done = true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        internal float until;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
