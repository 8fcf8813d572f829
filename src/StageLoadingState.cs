/*
 * Stage loading state. Entry shows the loading panel, resets the castle and starts the stage's
 * Load coroutine, and each Update copies Stage.loadProgress into the loading bar. When progress
 * equals exactly 1, it switches to the boss scene state.
 */
using UnityEngine;

public class StageLoadingState : AppState
{
    public StageLoadingState(GameManager.AppStateID ID) : base(ID) {}

    public override void OnEnterState()
    {
        base.OnEnterState();

        UIPanelManager.instance.BringInImmediate(GUIEventHandler._instance._stageLoadingPanel);
        
        Castle._instance.Reset(); 
        Stage._instance.StartCoroutine("Load");
    }

    public override void OnLeaveState()
    {
        base.OnLeaveState();
    }

    public override void OnBackButton()
    {
        base.OnBackButton();
    }

    public override void Update()
    {
        base.Update();

        if (Stage._instance.loadProgress == 1f)
        {
            GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.BOSS_SCENE);
        }
       
        StageLoadingUIGroup._instance._loadingPB.Value = Stage._instance.loadProgress;
    }
}
