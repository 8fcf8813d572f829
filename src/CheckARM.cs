/*
 * Runs a startup check through ARMUtil before the game goes on, as a small state machine driven
 * from Update. On Android with a chosen parameter set, it starts the check and polls its state
 * each frame. On other platforms, or with no index chosen, it passes at once. Success loads
 * _loadingScene, or shows a success message and quits on touch if that name is empty. Failure
 * shows ARMUtil's result text and quits on the next touch.
 */
using UnityEngine;

public class CheckARM : MonoBehaviour {
	#region Inspector Properties
	public string _loadingScene;
	public GUIText _messageGUIText;
	public SpriteText _messageSpriteText;
	
	public ARMUtil.ARMParam[] _armParams;
	/// <summary>
	/// -1 means no entry of _armParams is used, and Start then treats the check as passed.
	/// </summary>
	public int _selectedArmIndex = -1;
	#endregion
	protected StateEnum _curState;
	
	public enum StateEnum
	{
		NONE,
		ARM_WAITING,
		ARM_FAILED,
		ARM_SUCCESS,
	}
	
	void Start()
	{
		if(null != _messageGUIText) _messageGUIText.text = "Check ARM...";
		if(null != _messageSpriteText) _messageSpriteText.Text = "ARM을 체크중...";
		
		if(Application.platform == RuntimePlatform.Android)
		{
			if(-1 != _selectedArmIndex)
			{
				ARMUtil.StartARM(_armParams[_selectedArmIndex]);
				_curState = StateEnum.ARM_WAITING;
			}
			else
			{	// Unity Callback ARM
				_curState = StateEnum.ARM_SUCCESS;
			}
		}
		else
		{
			_curState = StateEnum.ARM_SUCCESS;
		}
	}
	
	void CheckArm()
	{
		// Any state other than INVALID, FAILED and SUCCEEDED leaves _curState at ARM_WAITING, so
		// polling goes on next frame.
		switch(ARMUtil.GetARMState())
		{
		case ARMUtil.StateEnum.INVALID:
		case ARMUtil.StateEnum.FAILED:
			_curState = StateEnum.ARM_FAILED;
			if(null != _messageGUIText) _messageGUIText.text = ARMUtil.GetARMResult();
			if(null != _messageSpriteText) _messageSpriteText.Text = ARMUtil.GetARMResultKR();
			break;
		case ARMUtil.StateEnum.SUCCEEDED:
			_curState = StateEnum.ARM_SUCCESS;
			break;
		}
	}
	
	void Update()
	{
		switch(_curState)
		{
		case StateEnum.ARM_WAITING:
			CheckArm();
			break;
		
		case StateEnum.ARM_FAILED:
			#region Touch
			if(0 < Input.touchCount)
			{
				if(TouchPhase.Began == Input.touches[0].phase)
				{
					ARMUtil.Vibrate(100);
					ARMUtil.Finish();
					Application.Quit();
				}
			}
			#endregion
			break;
		case StateEnum.ARM_SUCCESS:
			// An empty scene name keeps the component on this screen, waiting for a touch instead
			// of loading.
			if(0 < _loadingScene.Length)
			{
				Application.LoadLevel(_loadingScene);
			}
			else
			{
				if(null != _messageGUIText) _messageGUIText.text = "ARM Success";
				if(null != _messageSpriteText) _messageSpriteText.Text = "ARM 성공";
				
				#region Touch
				if(0 < Input.touchCount)
				{
					if(TouchPhase.Began == Input.touches[0].phase)
					{
						ARMUtil.Finish();
						Application.Quit();
					}
				}
				#endregion
			}
			break;
		}//switch(_curState) {
	}//void Update()
}
