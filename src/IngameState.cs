/*
 * Runs a stage. Entry starts the stage and its music and shows the gameplay panel, and leaving
 * ends both. Substates only swap the visible panel and the music state. The back button or an app
 * pause offers a give-up prompt.
 */
using UnityEngine;

public class IngameState : AppState
{
	public enum SubstateId
	{
		Gameplay,
		EndingScene,
		Blank,
	}
	
	protected SubstateId			_curSubstateId;
	
	public IngameState(GameManager.AppStateID ID) : base(ID){}
    
    public override void OnEnterState()
    {
        base.OnEnterState();
		
		Stage._instance.OnNormalSceneStart();
		
		GameManager._instance.StartStage();
		
		ChangeSubstate(SubstateId.Gameplay);

		if(GameUIGroup._instance._jewelIntAnimationHelper.enabled)
		{
			GameUIGroup._instance._jewelIntAnimationHelper.SendMessage("OnSet", 0, SendMessageOptions.DontRequireReceiver);
		}
		
		StageBGM._instacne.Begin();
		
		SelectWeaponButtonHelper.useCount = 0;
    }
    
    public override void OnLeaveState()
    {
        base.OnLeaveState();
		
		GameManager._instance.EndStage();
		
		// Leaving always clears Time2.pause, so a pause set by the give-up prompt never carries
		// into the next state.
		Time2.pause = false;
		
		StageBGM._instacne.End();
    }
    
    public void ChangeSubstate(SubstateId substateId)
    {
        _curSubstateId = substateId;
		
		switch(substateId)
		{
		case SubstateId.Gameplay:
			UIPanelManager.instance.BringInImmediate(GUIEventHandler._instance._ingamePanel);
			StageBGM._instacne.Play();
			break;
		case SubstateId.EndingScene:
			UIPanelManager.instance.BringInImmediate(GUIEventHandler._instance._endingScenePanel);
			// Only the ending scene pauses the music; gameplay and blank resume it.
			StageBGM._instacne.Pause();
			break;
		case SubstateId.Blank:
			UIPanelManager.instance.BringInImmediate(GUIEventHandler._instance._blankScenePanel);
			StageBGM._instacne.Play();
			break;
		}
    }
	
    public override void OnBackButton()
    {
		base.OnBackButton();
		
		//リザルト画面が出てなくて
		//ポップアップが出てなかったら
		if(null == GameResultUIGroup._instance && false == PopupUIGroup._instance.isShow)
		{
			Time2.pause = true;
			
			PopupUIGroup._instance.Begin(null, ()=>
			{
				Time2.pause = false;
				CologBinding.STAGE_RESULT("GIVE_UP");
				GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.MAINMENU);
			},()=>
			{
				Time2.pause = false;
			}, StringTable.StringId.POPUP_TITLE_DO_YOU_WANT_TO_GIVE_UP, StringTable.StringId.POPUP_MESSAGE_DO_YOU_WANT_TO_GIVE_UP, true);
		}
    }
	
	public override void OnApplicationPause(bool pause)
	{
		base.OnApplicationPause(pause);
		
		// This runs for both pausing and resuming the app, so either one can raise the give-up
		// prompt under the same conditions.
		OnBackButton();
	}
}
