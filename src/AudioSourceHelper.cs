/*
 * Sets every listed audio source to full volume or to silence, following the saved sfx or bgm
 * switch chosen by _soundType. Refresh runs on Start, on enable and on the OnSpawned message.
 * Helpers flagged in the inspector add themselves to the static _instances list in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioSourceHelper : MonoBehaviour 
{
    public enum SoundType
    {
        Sfx,
        Bgm,
    }
    public SoundType _soundType;
    public AudioSource[] _audioSources;
    public bool _addInstanceOnAwake;

    public static List<AudioSourceHelper> _instances = new List<AudioSourceHelper>();

    private void Awake()
    {
        if (_addInstanceOnAwake)
            _instances.Add(this);
    }

    private void Start()
    {
        Refresh();
    }

    private void OnEnable()
    {
        Refresh();
    }

    private void OnSpawned()
    {
        Refresh();
    }
    
    public void Refresh()
    {
        // update volume
        float curVolume;
        if (SoundType.Sfx == _soundType)
        {
            curVolume = SaveData.GetSfxEnabled() ? 1.0f : 0.0f;
        }
        else
        {
            curVolume = SaveData.GetBgmEnabled() ? 1.0f : 0.0f;
        }

        foreach (AudioSource audioSource in _audioSources)
        {
            audioSource.volume = curVolume; 
        }
    }
}
