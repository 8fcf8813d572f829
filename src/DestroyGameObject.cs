/*
 * Destroys _destGameObject once _destroyTime seconds have passed since Start. Time is measured
 * either in scaled game time or, with _realTime set, in real time that ignores time scale.
 */
using UnityEngine;

[AddComponentMenu("Common/DestroyGameObject")]
public class DestroyGameObject : MonoBehaviour
{
	#region Inspector Properties
	public float _destroyTime;
	public GameObject _destGameObject;
	public bool _realTime;
	#endregion
	protected float _startTime;
	
	// Use this for initialization
	void Start ()
	{
		if(_realTime)
		{
			_startTime = Time.realtimeSinceStartup;
		}
		else
		{
			_startTime = Time.time;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(_realTime)
		{
			if(_startTime + _destroyTime < Time.realtimeSinceStartup)
			{
				Destroy(_destGameObject);
				return;
			}
		}
		else
		{
			if(_startTime + _destroyTime < Time.time)
			{
				Destroy(_destGameObject);
				return;
			}
		}
	}
}
