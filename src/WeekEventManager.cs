using System;
using UnityEngine;

public class NetDateTime
{
	public static TimeSpan NetTimeSpan { get; set; }

	public static DateTime Now {  get { return DateTime.Now.Subtract( NetTimeSpan ); } }
	public static DateTime NetTime { set { NetTimeSpan = DateTime.Now - value; } }
}

public class WeekEventManager : MonoBehaviour {
	public static WeekEventManager instance;
	public bool _todayAttendEnd = false;
	public int[] _goldState = new int[3];
	public int[] _starState = new int[3];
	public WeekEventState weekEventState = WeekEventState.NONE;
	public WeekEventResult weekEventResult = WeekEventResult.OK;
	protected bool[] _rewardStateCHK = new bool[7];
	protected int[] _rewardNumber = new int[7];
	
	public PopupUIGroup.PopupArgs Event_Loding = new PopupUIGroup.PopupArgs() {
		stringIdTitle = StringTable.StringId.POPUP_TITLE_VC_WAIT, 
		stringIdMessage = StringTable.StringId.POPUP_MESSAGE_VC_WAIT,
	};

	public enum WeekEventState
	{
		NONE,
		EVENT_HIDDEN,
		EVENT_START,
		EVENT_USEREVENTINFO,
		EVENT_ATTENDANCE
	}

	public enum WeekEventResult
	{
		ERROR_REGISTER = -2,
		ERROR_INPUT = -1,
		OK = 0,
		NOT_EVENT = 1,
		INVALID_VERSION = 2,
		NOT_YET = 3,
		FULL = 4,
		ZERO_EVENT = 6, // 준비된 이벤트가 없는 경우, 이벤트가 있는 순간 오픈됨
		ERROR_UNKNOWN = 7,
	}
	
	void Awake()
	{
		instance = this;
	}
	
	void Start () {

	}
	
	public void Attend_HiddenStart()
	{
		PopupUIGroup._instance.Begin( Event_Loding );
		weekEventState = WeekEventState.EVENT_HIDDEN;
		WeekEventService.instance.Init();
	}
	
	public void AttendButton_OnTab()
	{
		PopupUIGroup._instance.Begin( Event_Loding );
		weekEventState = WeekEventState.EVENT_START;
		WeekEventService.instance.Init();
	}
	
	public void WeekAtten_EventPopUP()
	{
		StringTable.StringId messageId;
		try
		{
		messageId = (StringTable.StringId)Enum.Parse(typeof(StringTable.StringId),WeekEventService.instance._eventMsg);
		
		PopupUIGroup.PopupArgs eventPopupArgs = new PopupUIGroup.PopupArgs {
			funcClose = new PopupUIGroup.Func1( WeekAttend_ViewOn ),
			stringIdTitle = StringTable.StringId.DailyEvent_Notify_Title_Normal, 
			stringIdMessage = messageId,
			force = true
		};
		
		PopupUIGroup._instance.Begin( eventPopupArgs );
		}
		catch
		{
			PopupUIGroup.PopupArgs eventPopupArgs = new PopupUIGroup.PopupArgs {
			funcClose = new PopupUIGroup.Func1( WeekAttend_ViewOn ),
			stringIdTitle = StringTable.StringId.DailyEvent_Notify_Title_Normal, 
			stringIdMessage = StringTable.StringId.DailyEvent_Notify_Desc_Normal,
			force = true
			};
			PopupUIGroup._instance.Begin( eventPopupArgs );
		}
	}
	

	
	public void WeekAttend_ViewOn()
	{
		PopupUIGroup._instance.Begin( Event_Loding );
		weekEventState = WeekEventState.EVENT_USEREVENTINFO;
		WeekEventService.instance.Init();
	}
		
	public void GUI_ViewSetting()
	{
		GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.STAMP);
		for(int i = 0 ; i < AttendanceUIGroup.instance._gui_TodayCheck.Length ; i++)
		{
			AttendanceUIGroup.instance._gui_TodayCheck[i].gameObject.SetActiveRecursively(false);
			
			string item = WeekEventService.instance._itemList[i+1];
			if(item.Substring(0,1) == "C")
			{
				_rewardStateCHK[i] = true;
			}
			else
			{
				_rewardStateCHK[i] = false;
			}
			AttendanceUIGroup.instance._gui_DayRewardText[i].Text = "+"+item.Substring(1);
			_rewardNumber[i] = int.Parse(item.Substring(1));
			Reward_Setting(i);
		}
		
		
		if(_todayAttendEnd || WeekEventService.instance._userAttendCount == 7)
		{
			AttendanceUIGroup.instance._gui_TodayCheck[WeekEventService.instance._userAttendCount - 1].gameObject.SetActiveRecursively(true);
		}
		else
		{
		AttendanceUIGroup.instance._gui_TodayCheck[WeekEventService.instance._userAttendCount].gameObject.SetActiveRecursively(true);
		}
		
		for(int i = 0 ; i < AttendanceUIGroup.instance._gui_Complete.Length ; i++)
		{
			AttendanceUIGroup.instance._gui_Complete[i].gameObject.SetActiveRecursively(false);
		}
		
		for(int i = WeekEventService.instance._userAttendCount + (WeekEventService.instance._userAttendCount - 1) ; i > -1 ; i--)
		{
			AttendanceUIGroup.instance._gui_Complete[i].gameObject.SetActiveRecursively(true);
		}
		
		
		
		AttendanceUIGroup.instance._gui_MsgText[0].Refresh(
			WeekEventService.instance._startTime.ToString("yyyy"), 
			WeekEventService.instance._startTime.ToString("MM"), 
			WeekEventService.instance._startTime.ToString("dd"), 
			WeekEventService.instance._startTime.ToString("HH:mm:ss"),
			WeekEventService.instance._endTime.ToString("yyyy"), 
			WeekEventService.instance._endTime.ToString("MM"), 
			WeekEventService.instance._endTime.ToString("dd"), 
			WeekEventService.instance._endTime.ToString("HH:mm:ss"));
		if(_todayAttendEnd)
		{
			AttendanceUIGroup.instance._attendOKButton.gameObject.SetActiveRecursively(false);
			AttendanceUIGroup.instance._gui_MsgText[1].gameObject.SetActiveRecursively(true);
		}
		else if (WeekEventService.instance._userAttendCount == 7 )
		{
			AttendanceUIGroup.instance._attendOKButton.gameObject.SetActiveRecursively(false);
			AttendanceUIGroup.instance._gui_MsgText[1].gameObject.SetActiveRecursively(false);
		}
		else
		{
			AttendanceUIGroup.instance._gui_MsgText[1].gameObject.SetActiveRecursively(false);
		}
	}
	
	private void Reward_Setting(int num)
	{
		if(_rewardStateCHK[num]) {
				if(_starState[0] > _rewardNumber[num])
				{
					AttendanceUIGroup.instance._gui_DayReward[num].DoAnim(4);
				}
				else if(_starState[1] > _rewardNumber[num])
				{
					AttendanceUIGroup.instance._gui_DayReward[num].DoAnim(5);
				}
				else if(_starState[2] > _rewardNumber[num])
				{
					AttendanceUIGroup.instance._gui_DayReward[num].DoAnim(6);
				}
				else
				{
					AttendanceUIGroup.instance._gui_DayReward[num].DoAnim(7); //NO STAR
				}
			}
			else
			{
				if(_goldState[0] > _rewardNumber[num])
				{
					AttendanceUIGroup.instance._gui_DayReward[num].DoAnim(0);
				}
				else if(_goldState[1] > _rewardNumber[num])
				{
					AttendanceUIGroup.instance._gui_DayReward[num].DoAnim(1);
				}
				else if(_goldState[2] > _rewardNumber[num])
				{
					AttendanceUIGroup.instance._gui_DayReward[num].DoAnim(2);
				}
				else
				{
					AttendanceUIGroup.instance._gui_DayReward[num].DoAnim(3); //NO GOLD
				}
			}
	}
	
	public void Reward_Popup1()
	{
		_todayAttendEnd = true;
		string itemCode = WeekEventService.instance._itemCode;
		int amount = int.Parse(itemCode.Substring(1));
		UpdateVCSeq._instance.succeededEvent += Reward_Popup2;
		
		if(itemCode.Substring(0,1) == "C")
		{
			UpdateVCSeq._instance.Begin(0,string.Empty,amount,"COCO_STAMP");
		}
		else
		{
			UpdateVCSeq._instance.Begin(amount,"COCO_STAMP",0,string.Empty);
		}
	}
	
	private void Reward_Popup2()
	{
		string msg;
		string itemCode = WeekEventService.instance._itemCode;
		int amount = int.Parse(itemCode.Substring(1));
		if(itemCode.Substring(0,1) == "C")
		{
			msg = string.Format(StringTable._instance.GetItem(StringTable.StringId.DailyEvent_Reward_CashMsg), amount);
		}
		else
		{
			msg = string.Format(StringTable._instance.GetItem(StringTable.StringId.DailyEvent_Reward_GoldMsg), amount);
		}
		
		PopupUIGroup.PopupArgs rewardPopupArgs = new PopupUIGroup.PopupArgs {
			funcClose = new PopupUIGroup.Func1( Event_UserInfo ),
			stringIdTitle = StringTable.StringId.DailyEvent_Reward_Title, 
			stringMessage = msg,
			force = true
		};
		PopupUIGroup._instance.Begin( rewardPopupArgs );
	}
	
	private void Event_UserInfo()
	{
		PopupUIGroup._instance.Begin( Event_Loding );
		weekEventState = WeekEventState.EVENT_USEREVENTINFO;
		WeekEventService.instance.Init();
	}
}
