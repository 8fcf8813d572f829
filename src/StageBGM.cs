/*
 * Plays the boss clip on boss stages, otherwise a clip that changes every _castleAnimCycle stages;
 * the other methods forward to the AudioSource.
 */
using UnityEngine;

public class StageBGM : MonoBehaviour {
	
	public static StageBGM _instacne;

	public AudioSource _bgmSource;

	public AudioClip[] _bgmClips;
	public AudioClip _bossBgmClip;

	void Awake()
	{
		_instacne = this;
	}

	public void Begin()
	{
		if(Stage._instance.isBossStage)
		{
			_bgmSource.clip = _bossBgmClip;
		}
		else
		{
			// Stage 12 with cycle 5 and three anim names gives (11 / 5) % 3 = 2.
			int n = ((SaveData.GetCurStage()-1)/Castle._instance._castleAnimCycle) % Castle._instance._castleAnimNames.Length;
			_bgmSource.clip = _bgmClips[n];
		}

		_bgmSource.Play();
	}

	public void End()
	{
		_bgmSource.Stop();
	}

	public void Play()
	{
		_bgmSource.Play();
	}

	public void Pause()
	{
		_bgmSource.Pause();
	}
}
