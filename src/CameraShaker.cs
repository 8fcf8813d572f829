/*
 * Waits _waitTime seconds after the component starts or is re-enabled, then asks the game camera
 * once to shake. It does this by sending GameCamera._instance an OnCameraShake message whose
 * GameCameraShakeArgs carry this component's strength and duration.
 */
using UnityEngine;

[AddComponentMenu("Common/CameraShaker")]
public class CameraShaker : MonoBehaviour
{
	#region Inspector Properties
	public float _waitTime;
	public float _strength;
	public float _duration;
	#endregion
	protected float _startTime;
	protected bool _wait;
	
	void Awake()
	{
		_wait = true;
	}
	
	void OnEnable()
	{
		_startTime = Time.time;
		_wait = true;
	}
	
	// Use this for initialization
	void Start ()
	{
		_startTime = Time.time;
		_wait = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Fires on the first frame after the wait has passed, and clearing _wait keeps it to one
		// shake per enable.
		if(_wait && _startTime+_waitTime < Time.time)
		{
			Do();
			_wait = false;
		}
	}

	void Do()
	{
		GameCamera gameCamera = GameCamera._instance;
		if(null != gameCamera)
		{
			GameCameraShakeArgs args = new GameCameraShakeArgs();
			args._strength = _strength;
			args._duration = _duration;
			GameCamera._instance.SendMessage("OnCameraShake", args);
		}
	}
}
