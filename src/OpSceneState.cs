/*
 * Opening cutscene state. On stage 1 it shows the opening panel and instantiates the cutscene
 * prefab, then waits until no CutsceneRoot remains before moving on. Stage 1 continues to stage
 * loading and any other stage goes to the shop; leaving destroys leftover cutscenes and shakes the
 * camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class OpSceneState : AppState
{
    public OpSceneState(GameManager.AppStateID ID) : base(ID) {}

    public override void OnEnterState()
    {
        base.OnEnterState();
        
        // On other stages nothing is created, so unless a cutscene already exists, the first
        // Update moves straight on.
        if (Stage._instance.curStageIndex == 1)
        {
            UIPanelManager.instance.BringInImmediate(GUIEventHandler._instance._opScenePanel);
            if (null != GameManager._instance._opScenePrefab)
            {
                Object.Instantiate(GameManager._instance._opScenePrefab);
            }
        }
    }

    public override void OnLeaveState()
    {
        base.OnLeaveState();

        // A copy is iterated so the loop does not walk the static list directly while destroying
        // its entries.
        var cutscenes = new List<CutsceneRoot>(CutsceneRoot._instances);
        foreach (var cutscene in cutscenes)
        {
            Object.Destroy(cutscene.gameObject);
        }

        // shake camera
        GameCamera._instance.SendMessage("OnCameraShake", new GameCameraShakeArgs());
    }

    public override void Update()
    {
        base.Update();

        if (CutsceneRoot._instances.Count == 0)
        {
            NextState();
        }
    }

    public void NextState()
    {
        if (Stage._instance.curStageIndex == 1)
        {
            GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.STAGE_LOADING);
        }
        else
        {
            GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.SHOP);
        }
    }
}
