/*
 * Shop app state with substates: the main shop panel, seven help panels, and two purchase panels
 * whose names come from settings. Entering resets to Main, selects the weapon category, starts
 * unfinished stage tutorials and shop music, and may show the review and final stage popups;
 * leaving stops the music and closes any popup. OnBackButton reads _curSubstateId, so panels must
 * be switched through ChangeSubstate to keep it accurate. Back from a help or purchase panel
 * returns to Main, and back from Main goes to the main menu.
 */
using UnityEngine;

public class ShopState : AppState
{
    public enum SubstateId
    {
        Main,
        Help1,
        Help2,
        Help3,
        Help4,
        Help5,
        Help6,
        Help7,
        GoldIap,
        CashIap
    }
    /// <summary>
    /// Written only by ChangeSubstate and read by OnBackButton.
    /// </summary>
    protected SubstateId _curSubstateId = SubstateId.Main;
        
    public ShopState(GameManager.AppStateID ID) : base(ID) {}

    public override void OnEnterState()
    {
        base.OnEnterState();

        // init common substate
        ChangeSubstate(SubstateId.Main);

        // refresh main menu
        ShopUIGroup._instance._weaponRadioBtn.Value = true;
        // Runs the category handler after the weapon button has been selected.
        ShopUIGroup._instance.SendMessage("OnCategoryRadioBtnTab");
     
        // tutorial
        foreach (GameManager.TutorialData tutoData in GameManager._instance._tutorialDatas)
        {
            // The finished flag is saved before the tutorial is created, so each stage's tutorial
            // starts at most once. A second entry for the same stage is skipped because the flag
            // is already set when it is checked.
            if (tutoData._beginStageIndex == Stage._instance.curStageIndex && !SaveData.GetTutorialFinished(Stage._instance.curStageIndex))
            {
                SaveData.SetTutorialFinished(Stage._instance.curStageIndex, true);
                TutorialUIGroup.CreateTutorial(tutoData._tutorialId);
            }
        }
      
        ShopBGM._instacne.Begin();
        
        // show review popup
        ShowReviewPopup();

        // Runs on every shop entry at or past the final stage index, but ShowFinalStageNotice
        // shows the notice only once.
        if (SaveData.GetCurStage() >= GameManager._instance._finalStageIndex)
        {
            ShowFinalStageNotice();
        }
    }
    
    public override void OnLeaveState()
    {
        base.OnLeaveState();

        ShopBGM._instacne.End();
        PopupUIGroup._instance.End();
    }

    public override void Update()
    {
        base.Update();
    }

    public void ChangeSubstate(SubstateId substateId)
    {
        _curSubstateId = substateId;
        // Main also refreshes the shop contents; the other cases only swap the visible panel.
        switch (substateId)
        {
            case SubstateId.Main:
                UIPanelManager.instance.BringInImmediate(GUIEventHandler._instance._shopPanel);
                ShopUIGroup._instance.Refresh();
                break;
            case SubstateId.Help1:
                UIPanelManager.instance.BringInImmediate(GUIEventHandler._instance._help1Panel);
                break;
            case SubstateId.Help2:
                UIPanelManager.instance.BringInImmediate(GUIEventHandler._instance._help2Panel);
                break;
            case SubstateId.Help3:
                UIPanelManager.instance.BringInImmediate(GUIEventHandler._instance._help3Panel);
                break;
            case SubstateId.Help4:
                UIPanelManager.instance.BringInImmediate(GUIEventHandler._instance._help4Panel);
                break;
            case SubstateId.Help5:
                UIPanelManager.instance.BringInImmediate(GUIEventHandler._instance._help5Panel);
                break;
            case SubstateId.Help6:
                UIPanelManager.instance.BringInImmediate(GUIEventHandler._instance._help6Panel);
                break;
            case SubstateId.Help7:
                UIPanelManager.instance.BringInImmediate(GUIEventHandler._instance._help7Panel);
                break;
            case SubstateId.GoldIap:
                // Purchase panel names are read from settings at the time of the call.
                UIPanelManager.instance.BringInImmediate(Setting.instance.GetStringValue("/setting/iap/gold_panel_name"));
                break;
            case SubstateId.CashIap:
                UIPanelManager.instance.BringInImmediate(Setting.instance.GetStringValue("/setting/iap/cash_panel_name"));
                break;
        }
    }

    public override void OnBackButton()
    {
        base.OnBackButton();

        // Help and purchase panels both return to Main; only Main leaves the shop state.
        switch (_curSubstateId)
        {
            case SubstateId.Main:
                GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.MAINMENU);
                break;
            case SubstateId.Help1:
            case SubstateId.Help2:
            case SubstateId.Help3:
            case SubstateId.Help4:
            case SubstateId.Help5:
            case SubstateId.Help6:
            case SubstateId.Help7:
                ChangeSubstate(SubstateId.Main);
                break;
            case SubstateId.GoldIap:
            case SubstateId.CashIap:
                ChangeSubstate(SubstateId.Main);
                break;
        }
    }
   
    // show review popup
    private void ShowReviewPopup()
    {
        // already reviewed, don't show popup
        if (PlayerPrefsX.GetBool("REVIEW_POPUP_COMPLETE")) return;

        // check here is review stage
        bool isReviewStage = false;
        // The popup is offered only on stages listed in reviewPopupStages.
        foreach (int stageNo in GameManager._instance.reviewPopupStages)
        {
            if (Stage._instance.curStageIndex == stageNo)
            {
                isReviewStage = true;
                break;
            }
        }
        if (!isReviewStage) return;

        // check stage already asked (Yes / No)
        if (PlayerPrefsX.GetBool("REVIEW_POPUP_ASK_" + Stage._instance.curStageIndex)) return;
        // The per-stage flag is saved before the popup opens, so each listed stage asks once
        // whatever the answer. Only Yes sets the completion flag that stops asking on all later
        // stages.
        PlayerPrefsX.SetBool("REVIEW_POPUP_ASK_" + Stage._instance.curStageIndex, true);

        PopupUIGroup.PopupArgs args = new PopupUIGroup.PopupArgs()
        {
            funcNo = delegate()
            {
                // continue to play, do nothing
            },

            funcYes = delegate()
            {
                // give 1-5 stars, goto app store/market
                string url = Setting.instance.GetStringValue("/setting/review_url");
                // The review address is read from settings.
                Application.OpenURL(url);
                PlayerPrefsX.SetBool("REVIEW_POPUP_COMPLETE", true);
            },

            stringIdTitle = StringTable.StringId.POPUP_TITLE_REVIEW,
            stringIdMessage = StringTable.StringId.POPUP_MESSAGE_REVIEW,
            force = true
        };
        PopupUIGroup._instance.Begin(args);
    }

    // show for one time
    private void ShowFinalStageNotice()
    {
        // The flag is set before the popup is shown, so the notice appears only once, even if it
        // is dismissed at once.
        if (PlayerPrefsX.GetBool("FINALE_STAGE_POPUP_ASK", false))
            return;
        
        PlayerPrefsX.SetBool("FINALE_STAGE_POPUP_ASK", true);

        PopupUIGroup.PopupArgs args = new PopupUIGroup.PopupArgs()
        {
            funcClose = delegate()
            {
                // do nothing
            },

            stringIdTitle = StringTable.StringId.POPUP_TITLE_LASTSTAGE_NOTICE,
            stringIdMessage = StringTable.StringId.POPUP_MESSAGE_LASTSTAGE_NOTICE,
            force = true
        };
        PopupUIGroup._instance.Begin(args);
    }
}
