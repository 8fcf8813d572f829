/*
 * Title screen state. Entering shows the title panel, an optional news banner and a waiting popup,
 * then requests a notice from the configured server with game id, locale and versions in the
 * query. Update polls the request each frame; a finished reply is parsed as JSON, and when Title
 * and Msg are both non-empty they are used as StringTable.StringId names for a notice popup. Empty
 * values, errors, parse failures and a timeout close the waiting popup instead. Back asks before
 * quitting.
 */
using UnityEngine;

public class TitleState : AppState
{
    protected WWW _notice;
    protected float _noticeBeginTime;
    /// <summary>
    /// Seconds to wait for the notice before giving up.
    /// </summary>
    protected readonly float _noticeTimeout = 10.0f;
    
    public TitleState(GameManager.AppStateID ID) : base(ID) {}

    public override void OnEnterState()
    {
        base.OnEnterState();

        UIPanelManager.instance.BringInImmediate(GUIEventHandler._instance._titlePanel);

        if (Setting.instance.GetBoolValue("/setting/ralratia/enabled"))
        {
            UnityToAndroid.showNewsBanner(true, Setting.instance.GetIntValue("/setting/ralratia/newsfull1_id"));
        }

        var args = new PopupUIGroup.PopupArgs()
        { 
            stringIdTitle = StringTable.StringId.POPUP_TITLE_VC_WAIT, 
            stringIdMessage = StringTable.StringId.POPUP_MESSAGE_VC_WAIT
        };
        // This waiting popup stays until Update replaces it with the notice or ends it.
        PopupUIGroup._instance.Begin(args);

        string requestUrl = string.Format("{0}?gameid={1}&locale={2}&version={3}&clientver={4}",
            Setting.instance.GetStringValue("/setting/coco_notice/server_host"),
            Setting.instance.GetStringValue("/setting/coco_notice/game_id"),
            StringTable._instance._defaultLangId.ToString(),
            Setting.instance.GetStringValue("/setting/version_name"),
            Setting.instance.GetStringValue("/setting/build/version/bundle"));

        Debug.Log("Request coco_notice url=" + requestUrl);

        // request coco_notice
        _notice = new WWW(requestUrl);
        // Start time for the timeout check in Update.
        _noticeBeginTime = Time.time;
    }

    public override void OnLeaveState()
    {
        base.OnLeaveState();

        if (Setting.instance.GetBoolValue("/setting/ralratia/enabled"))
        {
            UnityToAndroid.hideAllNewsBanner();
        }
    }

    public override void Update()
    {
        base.Update();

        if (null != _notice)
        {
            if (_notice.isDone)
            {
                try
                {
                    // A reply that does not parse into a table with Title and Msg throws here and
                    // is handled by the catch below.
                    var response = MiniJsonExtensions.hashtableFromJson(_notice.text);
                    string title = response["Title"].ToString();
                    string message = response["Msg"].ToString();
                    Debug.Log("CocoNotice title=" + title + "msg" + message);

                    if (title.Length > 0 && message.Length > 0)
                    {
                        // Both values must be exact enum member names; anything else makes
                        // Enum.Parse throw, and the catch closes the popup.
                        StringTable.StringId stringIdTitle = (StringTable.StringId)System.Enum.Parse(typeof(StringTable.StringId), title); 
                        StringTable.StringId stringIdMessage = (StringTable.StringId)System.Enum.Parse(typeof(StringTable.StringId), message); 
                        
                        var args = new PopupUIGroup.PopupArgs()
                        { 
                            funcClose = delegate() { }, 
                            stringIdTitle = stringIdTitle, 
                            stringIdMessage = stringIdMessage
                        };
                        PopupUIGroup._instance.Begin(args);
                    }
                    else
                    {
                        PopupUIGroup._instance.End();
                    }                   
                }
                catch (System.Exception e)
                {
                    Debug.Log(e.ToString());
                    PopupUIGroup._instance.End();
                }
                // Cleared so a finished reply is handled only once.
                _notice = null;
            }
            else if (null != _notice.error)
            {
                // The popup is closed but _notice stays set, so the request is checked again on
                // later frames.
                PopupUIGroup._instance.End();   
            }
            else if (_noticeBeginTime + _noticeTimeout < Time.time)
            {
                // Example: a request begun at 3.0 seconds times out on the first frame after 13.0
                // seconds.
                Debug.Log("Notice timeout!");
                _notice.Dispose();
                _notice = null;
                PopupUIGroup._instance.End();
            }
        }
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
