/*
 * Base for app states on the game manager's state machine, adding back-button and app-pause hooks
 * that do nothing by default.
 */
using UnityEngine;

public class AppState : State<GameManager.AppStateID>
{
	public AppState(GameManager.AppStateID ID) : base (GameManager._instance.appStateMachine, ID){}
    
    public override void OnLeaveState()
    {
        base.OnLeaveState();
    }
	
	public virtual void OnBackButton()
	{
	}
	
	public virtual void OnApplicationPause(bool pause)
	{
	}
}
