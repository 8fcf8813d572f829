/*
 * Wires the attendance screen's three buttons to handlers that pass control to the week-event
 * manager, the popup group and the app state machine. The static instance points at the last
 * awakened copy.
 */
using UnityEngine;

public class AttendanceUIGroup : MonoBehaviour {
    public static AttendanceUIGroup instance = null;

    public UIButton _attendButton;
    public UIButton _attendCloseButton;
    public UIButton _attendOKButton;
    public PackedSprite[] _gui_DayReward = new PackedSprite[7];
    public SpriteText[] _gui_DayRewardText = new SpriteText[7];
    public GameObject[] _gui_TodayCheck = new GameObject[7];
    public GameObject[] _gui_Complete = new GameObject[14];
    public SpriteTextHelper[] _gui_MsgText = new SpriteTextHelper[2];
    
    void Awake() {
        instance = this;

        // Each UIButton calls the method named in methodToInvoke on this script, so these strings
        // must match the handler names below exactly.
        _attendButton.scriptWithMethodToInvoke = this;
        _attendButton.methodToInvoke = "AttendButton_OnTab";
        _attendCloseButton.scriptWithMethodToInvoke = this;
        _attendCloseButton.methodToInvoke = "AttendCloseBtn_OnTab";
        _attendOKButton.scriptWithMethodToInvoke = this;
        _attendOKButton.methodToInvoke = "AttendButton_OKTab";
    }

    void AttendButton_OnTab() {

        WeekEventManager.instance.AttendButton_OnTab();

    }

    void AttendCloseBtn_OnTab() {
        GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.MAINMENU);
        // Leaving the screen also resets the week-event state to NONE, so no event stays marked as
        // current.
        WeekEventManager.instance.weekEventState = WeekEventManager.WeekEventState.NONE;
    }

    void AttendButton_OKTab() {
        // Order on OK: hide the button, show the loading popup, mark attendance as the current
        // week event, and only then initialise the week-event service.
        _attendOKButton.gameObject.SetActiveRecursively(false);
        PopupUIGroup._instance.Begin(WeekEventManager.instance.Event_Loding);
        WeekEventManager.instance.weekEventState = WeekEventManager.WeekEventState.EVENT_ATTENDANCE;
        WeekEventService.instance.Init();

    }

}
