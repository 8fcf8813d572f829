/*
 * Keeps the most recently awakened instance in a static field; Begin and End play or stop its
 * assigned audio source.
 */
using UnityEngine;

public class ShopBGM : MonoBehaviour
{
    public static ShopBGM _instacne;

    public AudioSource _bgmSource;

    void Awake()
    {
        _instacne = this;
    }

    public void Begin()
    {
        _bgmSource.Play();
    }
    public void End()
    {
        _bgmSource.Stop();
    }
}
