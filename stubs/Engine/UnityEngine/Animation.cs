// Stand-in for UnityEngine.Animation, AnimationState and AnimationCurve (with Keyframe): nothing is animated; they keep what is playing and queued, curves evaluate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
        readonly List<string> _queued = new List<string>();

        /// <summary>The clip that plays now (null when stopped).</summary>
        public string playing { get; private set; }

        /// <summary>Clips queued after the one that plays.</summary>
        public string[] queued { get { return _queued.ToArray(); } }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!_states.TryGetValue(name, out state)) _states[name] = state = new AnimationState();
                return state;
            }
        }

        public bool Play(string animation)
        {
            _queued.Clear();
            playing = animation;
            return true;
        }

        public void Stop()
        {
            _queued.Clear();
            playing = null;
        }

        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }

        public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation, QueueMode.CompleteOthers); }

        public AnimationState PlayQueued(string animation, QueueMode queue)
        {
            if (playing == null) Play(animation);
            else _queued.Add(animation);
            return this[animation];
        }
    }

    public sealed class AnimationState
    {
        readonly List<Transform> _mixing = new List<Transform>();

        /// <summary>The transforms (with their children when recursive) that this animation drives.</summary>
        public Transform[] mixingTransforms { get { return _mixing.ToArray(); } }

        public void AddMixingTransform(Transform mix, bool recursive)
        {
            _mixing.Add(mix);
            if (recursive)
                foreach (Transform child in mix) AddMixingTransform(child, true);
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    [Serializable]
    public sealed class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }

        public int length { get { return keys.Length; } }

        /// <summary>The curve's value at time: Hermite with flat tangents between keys, clamped before the first and after the last.</summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            Keyframe last = keys[keys.Length - 1];
            if (time >= last.time) return last.value;
            int i = 1;
            while (keys[i].time < time) i++;
            Keyframe a = keys[i - 1], b = keys[i];
            float t = (time - a.time) / (b.time - a.time), t2 = t * t, t3 = t2 * t;
            return (2 * t3 - 3 * t2 + 1) * a.value + (-2 * t3 + 3 * t2) * b.value;
        }
    }
}
