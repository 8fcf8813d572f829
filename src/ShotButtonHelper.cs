/*
 * Turns pointer events on this button into shot begin, move and end calls on the game manager,
 * tracking whether a press is in progress.
 */
using UnityEngine;

public class ShotButtonHelper : MonoBehaviour
{
	protected bool				_pressed;
	protected UIButton			_curButton;
	
	void Awake ()
	{
		_curButton = GetComponent<UIButton>();
	
		_curButton.AddInputDelegate(OnInput);
	}
	
	public void OnInput( ref POINTER_INFO ptr )
    {
		// While pressed, moves or drags steer the shot, and any release or leaving the button ends
		// it. While not pressed, only PRESS starts one.
		if(_pressed)
		{
			switch(ptr.evt)
			{
			case POINTER_INFO.INPUT_EVENT.NO_CHANGE:
			case POINTER_INFO.INPUT_EVENT.MOVE:
			case POINTER_INFO.INPUT_EVENT.DRAG:
				GameManager._instance.MoveShot(ref ptr);
				break;
			case POINTER_INFO.INPUT_EVENT.RELEASE:
			case POINTER_INFO.INPUT_EVENT.TAP:
			case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
			case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
				GameManager._instance.EndShot(ref ptr);
				_pressed = false;
				break;
			}
		}else
		{
			switch(ptr.evt)
			{
			case POINTER_INFO.INPUT_EVENT.PRESS:
				GameManager._instance.BeginShot(ref ptr);
				_pressed = true;
				break;
			}
		}
    }
}
