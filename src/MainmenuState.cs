/*
 * Main menu app state. On entry it brings in the main menu panel and, when the ralratia setting is
 * enabled, shows news banners and the live button, which leaving hides again. Only the first entry
 * also shows the second full news banner and starts the RequestVCSeq sequence; _firstEnter then
 * stays false for the rest of the run. Back asks for confirmation before quitting.
 */
using UnityEngine;

public class MainmenuState : AppState
{
    protected bool _firstEnter = true;

    public MainmenuState(GameManager.AppStateID ID) : base(ID) {}

    public override void OnEnterState()
    {
        base.OnEnterState();

        UIPanelManager.instance.BringInImmediate(GUIEventHandler._instance._mainmenuPanel);
        
        if (Setting.instance.GetBoolValue("/setting/ralratia/enabled"))
        {
            UnityToAndroid.showNewsBanner(true, Setting.instance.GetIntValue("/setting/ralratia/news_id")); 
            // Shown only on the first visit, on top of the regular news banner.
            if (_firstEnter)
            {
                UnityToAndroid.showNewsBanner(true, Setting.instance.GetIntValue("/setting/ralratia/newsfull2_id"));
            }
        }
        
        if (Setting.instance.GetBoolValue("/setting/ralratia/enabled"))
        {
            UnityToAndroid.showRalratiaLiveButton(true);
        }

        // Cleared after the sequence starts, so later returns to the main menu skip it.
        if (_firstEnter)
        {
            RequestVCSeq._instance.Begin();
            _firstEnter = false;
        }
    }
    
    public override void OnLeaveState()
    {
        base.OnLeaveState();

        if (Setting.instance.GetBoolValue("/setting/ralratia/enabled"))
        {
            UnityToAndroid.showRalratiaLiveButton(false);
        }

        UnityToAndroid.hideAllNewsBanner();
    }

    public override void OnBackButton()
    {
        base.OnBackButton();

        // ask if user wants to exit game
        PopupUIGroup._instance.Begin(null, QuitPopup_OnYesButtonTab, delegate () { }, StringTable.StringId.POPUP_TITLE_DO_YOU_WANT_TO_QUIT, 
            StringTable.StringId.POPUP_MESSAGE_DO_YOU_WANT_TO_QUIT, true);
    }

    // exit application if user presses the YES button in quit popup 
    private void QuitPopup_OnYesButtonTab()
    {
        if (Setting.instance.GetBoolValue("/setting/ralratia/enabled"))
        {
            // With ralratia enabled, the process is killed outright instead of asking the engine
            // to quit.
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }
        else
        {
            Application.Quit();
        }
    }
}
