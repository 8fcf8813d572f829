/*
 * Plays the current boss's intro cutscene, then hands over to the in-game state. Entry shows the
 * boss panel and clears _start. The first Update either spawns the cutscene or jumps straight to
 * INGAME, and later Updates wait until no CutsceneRoot remains. Leaving destroys any leftover
 * cutscene roots and sends a camera shake.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossSceneState : AppState
{
	protected bool				_start;
	
	public BossSceneState(GameManager.AppStateID ID) : base(ID){}
    
    public override void OnEnterState()
    {
        base.OnEnterState();
		
		_start = false;
		UIPanelManager.instance.BringInImmediate(GUIEventHandler._instance._bossScenePanel);
    }
    
    public override void OnLeaveState()
    {
        base.OnLeaveState();
		
		//CutsceneRootがいたら消す
		List<CutsceneRoot> cutsceneRoots = new List<CutsceneRoot>(CutsceneRoot._instances);
		// The loop walks a copy, so destroying roots cannot disturb iteration over the shared
		// registry.
		foreach(CutsceneRoot cutsceneRoot in cutsceneRoots)
		{
			Object.Destroy(cutsceneRoot.gameObject);
		}
		
		GameCamera._instance.SendMessage("OnCameraShake", new GameCameraShakeArgs());
    }
    
    public override void Update()
    {
        base.Update();
		
		// _start limits setup to one frame. A non-boss stage, a missing cached prefab or a missing
		// cutscene each skip straight to gameplay.
		if(false == _start)
		{
			_start = true;
			
			if(false == Stage._instance.isBossStage)
			{
				GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.INGAME);
				return;
			}
			
			if(null == Stage._instance.bossPrefabCache)
			{
				GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.INGAME);
				return;
			}
			Mob boss = Stage._instance.bossPrefabCache.GetComponent<Mob>();
			

			if(null == boss._bossCutscenePrefab)
			{
				GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.INGAME);
				return;
			}
			
			Object.Instantiate(boss._bossCutscenePrefab);

		}else
		{
			//演出終了
			if(0 == CutsceneRoot._instances.Count)
			{
				GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.INGAME);
			}
		}
    }
}
