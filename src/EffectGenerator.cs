/*
 * Spawns and removes pooled effect prefabs on a timeline that starts at Start and again at each
 * OnSpawned. Each Unit waits until its _spawnTime, then spawns its prefab at the prefab's local
 * offset from this object's position. It despawns the prefab at its _destroyTime and stays idle
 * after that. OnSpawned resets units to waiting, and OnDespawned returns any live instance to
 * CustomPoolManager. Both also keep the static _instances list up to date.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Common/EffectGenerator")]
public class EffectGenerator : MonoBehaviour
{
	#region Inspector Properties
	public Unit[] _units;
	#endregion
	
	[System.Serializable]
	public class Unit
	{
		public float _spawnTime;
		public float _destroyTime;
		public GameObject _prefab;
		
		protected Status _currStatus;
		protected GameObject _go;		//Live
		
		public enum Status
		{
			Wait,
			Live,
			/// <summary>
			/// Final state; Update does nothing for a unit in Destory until OnSpawned resets it.
			/// </summary>
			Destory,
		}
		
		public void Update(Transform curTransform, float startTime)
		{
			switch(_currStatus)
			{
				case Status.Wait:
				{
					if(startTime + _spawnTime < Time.time)
					{
						_currStatus = Status.Live;
						
						_go = CustomPoolManager.Spawn(_prefab, true);
						Transform inst_tr = _go.transform;
						Transform prefab_tr = _prefab.transform;
						// Only the position is offset by this object; rotation and scale are
						// copied from the prefab, so rotating the generator doesn't rotate the
						// effect.
						inst_tr.position = prefab_tr.localPosition + curTransform.position;
						inst_tr.rotation = prefab_tr.localRotation;
						inst_tr.localScale = prefab_tr.localScale;
					}
				}
				break;
			case Status.Live:
				{
					// Both times count from the same startTime, so a spawn time of 0.5 and a
					// destroy time of 2 keep the instance alive for about 1.5 seconds.
					if(startTime + _destroyTime < Time.time)
					{
						_currStatus = Status.Destory;
						CustomPoolManager.Despawn(_go);
						_go = null;
					}
				}
				break;
			}
		}
		
		public void OnSpawned()
		{
			_currStatus = Status.Wait;
		}
		
		public void OnDespawned()
		{
			if(null != _go)
			{
				CustomPoolManager.Despawn(_go);
				_go = null;
			}
		}
	}
	
	
	public static List<EffectGenerator> _instances = new List<EffectGenerator>();
	protected float _startTime;
	protected Transform _curTransform;
	
	// Use this for initialization
	void Awake ()
	{
		_curTransform = transform;
	}
	
	void OnDestroy()
	{
	}
	
	void Start () {
		// Sets the clock for the first run; OnSpawned resets it on each later spawn.
		_startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update ()
	{
		foreach(var item in _units)
		{
			item.Update(_curTransform, _startTime);
		}
	}
	
	void OnDrawGizmos() {
		Gizmos.color = new Color(1, 0, 0, 0.5F);
		Gizmos.DrawCube(transform.position, Vector3.one);
	}
	
	void OnSpawned()
	{
		_instances.Add(this);
		
		_startTime = Time.time;
		foreach(var item in _units)
		{
			item.OnSpawned();
		}
	}
	
	void OnDespawned()
	{
		_instances.Remove(this);
		
		foreach(var item in _units)
		{
			item.OnDespawned();
		}
	}
}
