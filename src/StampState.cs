/*
 * Stamp screen state: entering shows the stamp panel, and the back button returns to the main
 * menu.
 */
using UnityEngine;

public class StampState : AppState
{
    public StampState(GameManager.AppStateID ID) : base(ID) {}
    
    public override void OnEnterState()
    {
        base.OnEnterState();

        UIPanelManager.instance.BringInImmediate(GUIEventHandler._instance._stampPanel);
    }

    public override void OnLeaveState()
    {
        base.OnLeaveState();
    }

    public override void OnBackButton()
    {
        base.OnBackButton();

        GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.MAINMENU);
    }
}
