/*
 * Drives game speed from an animation curve, sampled each frame at the time since Start, and
 * resets the speed to 1 when destroyed.
 */
using UnityEngine;

[AddComponentMenu("Common/TimeScaler")]
public class TimeScaler : MonoBehaviour
{
	public AnimationCurve _timeScaleCurve;
	protected float _startTime;
	
	void OnDestroy()
	{
		Time2.timeScale = 1.0f;
	}
	
	// Use this for initialization
	void Start()
	{
		_startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update()
	{
		float curTime = Time.time - _startTime;
		
		Time2.timeScale = _timeScaleCurve.Evaluate(curTime);
	}
}
