/*
 * Forces a full garbage collection at once in Start, and then again every _updateCycle seconds.
 */
using UnityEngine;

public class GarbageCollector : MonoBehaviour {
	#region Inspector Properties
	public float _updateCycle = 0.5f;
	#endregion
	
	void Start()
	{
		InvokeRepeating("Refresh", 0, _updateCycle);
	}
	
	void Refresh()
	{
		System.GC.Collect();
	}
}
