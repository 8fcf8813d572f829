/*
 * Options screen state: entering shows the option panel, and the back button returns to the main
 * menu.
 */
using UnityEngine;

public class OptionState : AppState
{
    public OptionState(GameManager.AppStateID ID) : base(ID) {}

    public override void OnEnterState()
    {
        base.OnEnterState();

        UIPanelManager.instance.BringInImmediate(GUIEventHandler._instance._optionPanel);
    }
    
    public override void OnBackButton()
    {
        base.OnBackButton();

        GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.MAINMENU);
    }
}
