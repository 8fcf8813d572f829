// Stand-in for UnityEngine.AudioClip and AudioSource: no sound; the source keeps its clip, volume and whether it plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        float _volume = 1f;
        readonly List<AudioClip> _oneShots = new List<AudioClip>();

        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        /// <summary>The clips PlayOneShot was given, in order.</summary>
        public AudioClip[] oneShots { get { return _oneShots.ToArray(); } }

        public void Play() { isPlaying = clip != null; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { _oneShots.Add(clip); }
    }
}
