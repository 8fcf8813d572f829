/*
 * A tappable star placed under the GUI camera with a random offset, which forwards taps as an
 * event to its state machine component. Live instances are kept in a static list.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarButtonHelper : MonoBehaviour
{
	public static List<StarButtonHelper> _instances = new List<StarButtonHelper>();
	
	protected GameObject		_curGameObject;
	protected Transform			_curTransform;
	protected PlayMakerFSM		_curFsm;
	protected Collider			_curCollider;
	
	protected bool				_tabbed;
	
	protected UIButton			_button;
	
	public bool                 _drawGizmos;
	public Vector3				_spawnRange = new Vector3(1f,1f,0f);
	public string				_fsmEvent_tab = "StarButtonHelper_tab";
	public float                _mp;
	
	public GameObject curGameObject
	{
		get{return _curGameObject;}
	}
	
	public Transform curTransform
	{
		get{return _curTransform;}
	}
	
	public bool tabbed
	{
		get{return _tabbed;}
	}
	
	private void Awake()
	{
		_instances.Add(this);
		
		_curGameObject = gameObject;
		_curTransform = transform;
		_curFsm = GetComponent<PlayMakerFSM>();
		
		// The spawn-range cube is drawn only while the field is set in the editor; running
		// instances clear it.
		_drawGizmos = false;
		
        _button = GetComponent<UIButton>();
        _button.scriptWithMethodToInvoke = this;
        _button.methodToInvoke = "OnButtonTab";
		
		Vector3 oldPos = _curTransform.position;
		
		// After reparenting, the old world position is reused as the local position under the GUI
		// camera. It is then jittered by up to half of _spawnRange on each axis, so a range of 1
		// by 1 allows ±0.5 in x and y.
		_curTransform.parent = GUIEventHandler._instance._guiCamera.transform;
		_curTransform.localPosition = oldPos;
		
		_curTransform.position += new Vector3(Random.Range(-_spawnRange.x/2, _spawnRange.x/2), Random.Range(-_spawnRange.y/2, _spawnRange.y/2), Random.Range(-_spawnRange.z/2, _spawnRange.z/2));
		// z is set equal to y, so depth follows height.
		_curTransform.position = new Vector3(_curTransform.position.x, _curTransform.position.y, _curTransform.position.y);
	}
	
	private void OnDestroy()
	{
		_instances.Remove(this);
	}
	
	private void OnDrawGizmos()
	{
		if(_drawGizmos)
		{
			Gizmos.color = new Color(0f, 1f, 0f, 0.25f);
			Gizmos.DrawCube(transform.position, _spawnRange);
		}
	}
	
	private void OnButtonTab()
	{
		_curFsm.Fsm.Event(_fsmEvent_tab);
	}
}
