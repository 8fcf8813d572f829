/*
 * Plays a timed sequence of on/off switches on child objects. Awake deactivates the whole
 * hierarchy under this object but leaves the object itself active. Each frame after that, every
 * action whose time has passed since the last enable sets its object, emitter and renderer to its
 * _on value, once. Re-enabling resets the clock and every action's done flag, so the sequence
 * plays again.
 */
using UnityEngine; 

public class Cutscene : MonoBehaviour
{
	#region Inspector Properties
	public OnOffAction[] _onoffActions;
	public float _beginTime = 0f;
	#endregion

	protected float _instanceStartTime;
	protected GameObject _curGameObject;
	
	[System.Serializable]
	public class OnOffAction
	{
		public float _beginTime;
		public GameObject _dest;
		public ParticleEmitter _destEmitter;
		public Renderer _destRenderer;
		public bool _on;
		/// <summary>
		/// Not saved with the scene; marks that the action has run since the last OnEnable.
		/// </summary>
		[System.NonSerialized]public bool _processed;
	}
	
	// Use this for initialization
	void Awake ()
	{
		_curGameObject = gameObject;
		_curGameObject.SetActiveRecursively(false);
		_curGameObject.active = true;
	}
	
	void Start()
	{
		_instanceStartTime = Time.time;
	}
	
	void OnEnable()
	{
		_instanceStartTime = Time.time;
		
		foreach(var item in _onoffActions)
		{
			item._processed = false;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		foreach(var item in _onoffActions)
		{
			if(item._processed)
			{
				continue;
			}
			
			// With a component _beginTime of 1 and an action _beginTime of 0.5, the action fires
			// 1.5 seconds after enable.
			if(Time.time - _instanceStartTime >= item._beginTime+_beginTime)
			{
				if(null != item._dest)
				{
					item._dest.SetActiveRecursively(item._on);
				}
				if(null != item._destEmitter)
				{
					item._destEmitter.emit = item._on;
				}
				if(null != item._destRenderer)
				{
					item._destRenderer.enabled = item._on;
				}
				item._processed = true;
			}
		}
	}
}
