/*
 * Counts an integer readout from its previous value to a new goal over _updateDuration seconds and
 * shows it through a sprite text. A _beginTime of 0 means no count is running, and the last value
 * is shown steadily.
 */
using UnityEngine;

public class IntAnimationHelper : MonoBehaviour
{
	protected int _lastValue = 0;
	protected int _goalValue = 0;
	
	protected float _beginTime = 0.0f;
	public float _updateDuration = 3.0f;
	
	public SpriteTextHelper _destSTH = null;
	
	void OnSpawned()
	{
		_beginTime = 0.0f;
	}
	
	void OnDespawned()
	{
	}
	
	void Update()
	{
		if( _beginTime > 0.0f )
		{
			float elapsed = Time.time - _beginTime;

			float rate = elapsed / _updateDuration;
			rate = Mathf.Min(1.0f, rate);
			
			int value = Mathf.RoundToInt(Mathf.Lerp( _lastValue, _goalValue, rate ));
			_destSTH.Refresh( value.ToString() );
			
			if( rate >= 1.0f )
			{
				_beginTime = 0.0f;
				_lastValue = _goalValue;
			}
		}
		else
		{
			_destSTH.Refresh( _lastValue.ToString() );
		}
	}
	
	void OnGoal( int value )
	{
		_lastValue = _goalValue;
		_goalValue = value;
		_beginTime = Time.time;
	}
	
	void OnAdd( int value )
	{
		// The count starts from the previous goal, not from the number on screen. With goal 100,
		// OnAdd(50) counts from 100 to 150, and halfway through a 3-second run it shows 125.
		_lastValue = _goalValue;
		_goalValue = _lastValue + value;
		_beginTime = Time.time;
	}
	
	void OnSet( int value )
	{
		_lastValue = value;
		_goalValue = value;
		_beginTime  = 0.0f;
	}
	
}
