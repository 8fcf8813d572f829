/*
 * Triggers one vibration at start, converting _duration seconds to milliseconds.
 */
using UnityEngine;

public class Vibrator : MonoBehaviour
{
	public float _duration = 0.2f;

	// Use this for initialization
	void Start ()
	{
		ARMUtil.Vibrate((long)(_duration * 1000.0f));
	}
}
