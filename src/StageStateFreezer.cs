/*
 * Pooled objects that, while registered between OnSpawned and OnDespawned, freeze stage
 * transitions and chicken spawning for a window measured from their spawn time; spawned at 10 s
 * with begin 2 and duration 3, one freezes from 12 to 15 s inclusive.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageStateFreezer : MonoBehaviour {

	public float _beginTime = 0.0f;
	public float _duration;

	protected float _gameObjectStartTime = 0.0f;

	public static List<StageStateFreezer> _instances = new List<StageStateFreezer>();
	public static bool IsFreezeActived()
	{
		foreach (StageStateFreezer s in _instances)
		{
			if(s._IsFreezeActived())
			{
				return true;
			}
		}

		return false;
	}

	public bool _IsFreezeActived()
	{
		float fromTime = _gameObjectStartTime + _beginTime;
		float toTime = _gameObjectStartTime + _beginTime + _duration;

		return	(Time.time >= fromTime && Time.time <= toTime);
	}


	public void OnSpawned()
	{
		_instances.Add(this);
		_gameObjectStartTime = Time.time;
	}

	public void OnDespawned()
	{
		_instances.Remove(this);
	}

}
