/*
 * Keeps a single live scene root by destroying any previous one, wires its close buttons to send
 * an FSM event, and can hold Time2 paused while it is alive.
 */
using UnityEngine;

public class SceneRoot : MonoBehaviour
{
	public string _fsmEvent_close_button_tab = "Scene_close_button_tab";
	protected PlayMakerFSM _curFsm;
	protected Transform _curTransform;
	public static SceneRoot _instance;
	public bool _gamePause = false;

	public UIButton[] _closeButtons;
	public SpriteTextHelper[] _messageSTHs;

	void Awake()
	{
		if(null != _instance) {
			GameObject.Destroy(_instance.gameObject);
		}
		_instance = this;

		_curFsm = GetComponent<PlayMakerFSM>();
		_curTransform = transform;

		foreach(UIButton btn in _closeButtons) {
			btn.scriptWithMethodToInvoke = this;
			// The button calls this method by name, so the string must match OnCloseButtonTab.
			btn.methodToInvoke = "OnCloseButtonTab";
		}

		if(_gamePause) {
			Time2.pause = true;
		}
	}
	void OnDestroy()
	{
		// A replacement's Awake has already reassigned the static, so clear it only when it still
		// points here.
		if(this == _instance) {
			_instance = null;
		}

		// A pausing root that replaced this one keeps its pause.
		if(_gamePause && (null == _instance || false == _instance._gamePause)) {
			Time2.pause = false;
		}
	}
	void OnCloseButtonTab()
	{
		if(null != _curFsm) {
			_curFsm.Fsm.Event(_fsmEvent_close_button_tab);
		}
	}
}
