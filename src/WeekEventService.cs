/*
 * Talks to a weekly attendance-event server and drives the event popups and UI from its answers.
 * Init reads settings and, by WeekEventManager's current state, starts one of four POST requests
 * whose body is the AES-encrypted device id. Each frame Update counts down a frame timeout, polls
 * the four request handles and passes each finished JSON answer to WeekEventResult.
 * WeekEventResult reads the fields for the state still set on WeekEventManager and then opens
 * popups or calls the manager. Update also runs a countdown to the next attendance and reopens
 * today's slot when it ends.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using JalraZo.Security;

public class WeekEventService : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if more than one instance wakes, the last one wins.
    /// </summary>
    public static WeekEventService instance;

    public bool _debugMode = false;
    
    protected string main_url;
    /// <summary>
    /// Relative URL templates; Awake prefixes them with the server host, and each Event_ method
    /// fills the {n} slots with string.Format. In the attend template {3} is the attend index, not
    /// the client version.
    /// </summary>
    protected string _backURL = "/eventcheck?locale={0}&gameVer={1}&gameID={2}&clientVer={3}";
    protected string _startURL = "/event?locale={0}&gameVer={1}&gameID={2}&clientVer={3}";
    protected string _infoURL = "/eventHistory?locale={0}&gameVer={1}&gameID={2}&clientVer={3}&eventCode={4}";
    protected string _attendURL = "/UserAttend?locale={0}&gameVer={1}&gameID={2}&attendIdx={3}&eventCode={4}";

    protected string _locale;
    protected string _gameVer;
    protected string _gameId;
    protected string _uuid;
    protected string _clientVer;
       
    /// <summary>
    /// One handle per request kind. A non-null handle means that request is in flight or finished
    /// but not yet read, and UpdateEventCheckResult sets it to null after reading.
    /// </summary>
    protected WWW2 _eventCheckWWW;
    protected WWW2 _eventStartWWW;
    protected WWW2 _eventUserInfoWWW;
    protected WWW2 _eventAttendanceWWW;
    /// <summary>
    /// Created in Init; every Event_ method uses it, so Init must run before any of them is called
    /// directly.
    /// </summary>
    protected AESCipher _aesCipher;

    /// <summary>
    /// Set once a FULL result is seen. Nothing in this class sets it back to false, so every later
    /// start answer shows the full-exist popup.
    /// </summary>
    protected bool _eventFullExist = false;

    protected System.DateTime _currentTime;
    protected System.DateTime _nextAttendTime;

    /// <summary>
    /// Read from the hidden-check answer; if that answer has no Available key, the previous value
    /// stays.
    /// </summary>
    public bool _available;
    protected string _eventCode;
    public string _eventMsg;
    public bool _isZeroStamp;
    
    protected string _eventTitle;
    public System.DateTime _startTime;
    public System.DateTime _endTime;
    public System.DateTime _nextTime;
    public System.DateTime _nowTime;
    /// <summary>
    /// Target of the attendance countdown shown by Update, copied from nextTime in the user-info
    /// answer.
    /// </summary>
    public System.DateTime _setTime;

    protected int _totalAttendCount;
    public int _userAttendCount;
    protected int _itemCount;
    /// <summary>
    /// Rebuilt from each user-info answer that carries itemList, keyed by slot index.
    /// </summary>
    public Dictionary<int, string> _itemList;
    public string _itemCode;

    #region ##### Awake #####
    void Awake()
    {
        instance = this;

        // Awake must run before Init, because the templates only become full URLs here.
        main_url = Setting.instance.GetStringValue("/setting/weekevent_service/server_host");
        _backURL = main_url + _backURL;
        _startURL = main_url + _startURL;
        _infoURL = main_url + _infoURL;
        _attendURL = main_url + _attendURL;
    }
    #endregion

    #region ##### Time Out #####
    /// <summary>
    /// Frames left before TimeOut fires; counted only while _timeout_CHK is set. At 60 frames per
    /// second the 5000 frames set by Init are about 83 seconds, so the real limit depends on frame
    /// rate.
    /// </summary>
    private int _timeoutFrames = 5000;
    private bool _timeout_CHK;
    void Update()
    {
        //타임아웃 처리
        if (_timeoutFrames > 0 && _timeout_CHK)
        {
            _timeoutFrames--;
            // This fires once: TimeOut clears _timeout_CHK, so the outer test fails from the next
            // frame on.
            if (_timeoutFrames == 0)
            {
                TimeOut();
            }
        }

        //이벤트 상태 Check
        UpdateEventCheckResult();

        //타이틀 새로고침 처리
        if (WeekEventManager.instance._todayAttendEnd)
        {
            // While the next attendance time is ahead of the server-synced clock, message text 1
            // shows the time left. A TimeSpan prints as hh:mm:ss plus fractions, and the first
            // eight characters keep hh:mm:ss, e.g. 01:02:03.4560000 gives 01:02:03.
            if (_setTime > NetDateTime.Now)
            {
                AttendanceUIGroup.instance._gui_MsgText[1].Refresh(new object[] { ((_setTime - NetDateTime.Now).ToString()).Substring(0, 8) });
            }
            else
            {
                // Once the time is up, today's slot opens only once, because showing the OK button
                // makes this test fail on later frames.
                if (AttendanceUIGroup.instance._attendOKButton.gameObject.active == false)
                {
                    if (WeekEventManager.instance.weekEventState == WeekEventManager.WeekEventState.NONE)
                    {
                        // The count is the number of days attended. With it in 1..6 the mark moves
                        // from the last attended slot to the next, e.g. a count of 3 hides mark 2
                        // and shows mark 3 (zero-based). At 0 or 7 nothing changes.
                        if (_userAttendCount < 7 && _userAttendCount > 0)
                        {
                            AttendanceUIGroup.instance._gui_TodayCheck[_userAttendCount - 1].gameObject.SetActiveRecursively(false);
                            AttendanceUIGroup.instance._gui_TodayCheck[_userAttendCount].gameObject.SetActiveRecursively(true);
                            AttendanceUIGroup.instance._attendOKButton.gameObject.SetActiveRecursively(true);
                            AttendanceUIGroup.instance._gui_MsgText[1].gameObject.SetActiveRecursively(false);
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region ##### Init #####
    public void Init()
    {
        // Each Init restarts the timeout, which also rearms a counter left nonzero by an earlier
        // request error.
        _timeoutFrames = 5000;
        _timeout_CHK = true;

        // In the Windows editor the machine name is used as the device id, so editor runs on one
        // machine share one id.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            _uuid = System.Environment.MachineName;
        }
        else
        {
            _uuid = SystemInfo2.uuid;
        }
        _locale = StringTable._instance._defaultLangId.ToString();
        _gameVer = Setting.instance.GetStringValue("/setting/version_name");
        _gameId = Setting.instance.GetStringValue("/setting/weekevent_service/game_id");
        _clientVer = Setting.instance.GetStringValue("/setting/build/version/bundle");
        _aesCipher = new AESCipher("AES_KEY_PLACEHOLDER", "AES_IV_PLACEHOLDER");

        // Sends the request for the manager's current state. That state must stay the same until
        // the answer arrives, because WeekEventResult reads the answer by the same state. Other
        // states send nothing.
        switch (WeekEventManager.instance.weekEventState)
        {
            case WeekEventManager.WeekEventState.EVENT_HIDDEN:              //이벤트 유무 체크
                Event_Hidden();
                break;
            case WeekEventManager.WeekEventState.EVENT_START:              //이벤트 시작
                Event_Start();
                break;
            case WeekEventManager.WeekEventState.EVENT_USEREVENTINFO:    //유저 참여 이벤트 정보 조회
                Event_UserEventInfo();
                break;
            case WeekEventManager.WeekEventState.EVENT_ATTENDANCE:        //출석체크
                Event_Attendance();
                break;
        }
    }
    #endregion

    #region ##### Hidden #####
    public bool Event_Hidden()
    {
        // Every request posts the same body: the device id encrypted with _aesCipher, as UTF-8
        // bytes.
        string contents = _aesCipher.Encrypt(_uuid);
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(contents);

        string url = string.Format(_backURL, _locale, _gameVer, _gameId, _clientVer);
        // Creating the handle starts the request. Update polls it, so this method returns before
        // any answer.
        _eventCheckWWW = new WWW2(url, bytes);

        if (_debugMode)
            Debug.Log("URL=" + _eventCheckWWW.url);

        return true;
    }
    #endregion

    #region ##### Start #####
    public bool Event_Start()
    {
        string contents = _aesCipher.Encrypt(_uuid);
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(contents);

        string url = string.Format(_startURL, _locale, _gameVer, _gameId, _clientVer);
        _eventStartWWW = new WWW2(url, bytes);

        if (_debugMode)
            Debug.Log("URL=" + _eventStartWWW.url);
        return true;
    }
    #endregion

    #region ##### UserEventInfo #####
    public bool Event_UserEventInfo()
    {
        string contents = _aesCipher.Encrypt(_uuid);
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(contents);

        // Uses the event code taken from an earlier answer. Until some answer supplies one it is
        // null, and string.Format writes null as empty.
        string url = string.Format(_infoURL, _locale, _gameVer, _gameId, _clientVer, _eventCode);
        _eventUserInfoWWW = new WWW2(url, bytes);

        if (_debugMode)
            Debug.Log("URL=" + _eventUserInfoWWW.url);
        return true;
    }
    #endregion

    #region ##### Attendance #####
    public bool Event_Attendance()
    {
        // The index asked for is the next day: with 2 days attended the request carries
        // attendIdx=3. A failed request undoes this, and an answer with userAttendCount overwrites
        // it.
        _userAttendCount++;

        string contents = _aesCipher.Encrypt(_uuid);
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(contents);

        string url = string.Format(_attendURL, _locale, _gameVer, _gameId, _userAttendCount, _eventCode);
        _eventAttendanceWWW = new WWW2(url, bytes);

        if (_debugMode)
            Debug.Log("URL=" + _eventAttendanceWWW.url);

        return true;
    }
    #endregion
    

    #region ===== Update MonoBehaviour =====
    /// <summary>
    /// Each of the four blocks below handles its request once. After an error or a result the
    /// handle is disposed and set to null, so later frames skip it.
    /// </summary>
    void UpdateEventCheckResult()
    {
        //이벤트유무체크
        if (_eventCheckWWW != null && _eventCheckWWW.isDone == true)
        {
            if (_eventCheckWWW.error != null)
            {
                Debug.Log("[Request Complete] _eventCheckWWW.error=" + _eventCheckWWW.error);

                PopupUIGroup.PopupArgs arg = new PopupUIGroup.PopupArgs
                {
                    funcClose = delegate { },
                    stringIdTitle = StringTable.StringId.DailyEvent_Notify_Title_NetworkConnectFail,
                    stringIdMessage = StringTable.StringId.DailyEvent_Notify_Desc_NetworkConnectFail,
                    force = true
                };
                PopupUIGroup._instance.Begin(arg);

                // An error stops the timeout but leaves _timeoutFrames as it is; the next Init
                // resets it. The manager's state is not changed on this path.
                _timeout_CHK = false;
                _eventCheckWWW.Dispose();
                _eventCheckWWW = null;
            }
            else
            {
                if (_debugMode)
                    Debug.Log("[Request Complete] _eventCheckWWW.text=" + _eventCheckWWW.text);

                _timeout_CHK = false;
                // With both the flag off and the frames at zero, Update's countdown test fails
                // until Init sets them again.
                _timeoutFrames = 0;
                        //이벤트 유무
                Hashtable jsonObject = (Hashtable)MiniJSON.jsonDecode(_eventCheckWWW.text);

                WeekEventResult(jsonObject);

                _eventCheckWWW.Dispose();
                _eventCheckWWW = null;
            }
        }
        //이벤트 시작
        if (_eventStartWWW != null && _eventStartWWW.isDone == true)
        {
            if (_eventStartWWW.error != null)
            {
                Debug.Log("[Request Complete] _eventStartWWW.error=" + _eventStartWWW.error);

                PopupUIGroup.PopupArgs arg = new PopupUIGroup.PopupArgs
                {
                    funcClose = delegate { },
                    stringIdTitle = StringTable.StringId.DailyEvent_Notify_Title_NetworkConnectFail,
                    stringIdMessage = StringTable.StringId.DailyEvent_Notify_Desc_NetworkConnectFail,
                    force = true
                };
                PopupUIGroup._instance.Begin(arg);

                _timeout_CHK = false;
                _eventStartWWW.Dispose();
                _eventStartWWW = null;
            }
            else
            {
                if (_debugMode)                    
                    Debug.Log("[Request Complete] _eventStartWWW.text=" + _eventStartWWW.text);
               
                _timeout_CHK = false;
                _timeoutFrames = 0;

                // The cast to Hashtable needs the body to decode as a JSON object.
                Hashtable jsonObject = (Hashtable)MiniJSON.jsonDecode(_eventStartWWW.text);

                WeekEventResult(jsonObject);

                _eventStartWWW.Dispose();
                _eventStartWWW = null;
            }
        }
        //이벤트 참여 정보 조회
        if (_eventUserInfoWWW != null && _eventUserInfoWWW.isDone == true)
        {
            if (_eventUserInfoWWW.error != null)
            {
                Debug.Log("[Request Complete] _eventUserInfoWWW.error=" + _eventUserInfoWWW.error);

                PopupUIGroup.PopupArgs arg = new PopupUIGroup.PopupArgs
                {
                    funcClose = delegate { },
                    stringIdTitle = StringTable.StringId.DailyEvent_Notify_Title_NetworkConnectFail,
                    stringIdMessage = StringTable.StringId.DailyEvent_Notify_Desc_NetworkConnectFail,
                    force = true
                };
                PopupUIGroup._instance.Begin(arg);

                _timeout_CHK = false;
                _eventUserInfoWWW.Dispose();
                _eventUserInfoWWW = null;
            }
            else
            {
                if (_debugMode)
                    Debug.Log("[Request Complete] _eventUserInfoWWW.text=" + _eventUserInfoWWW.text);

                _timeout_CHK = false;
                _timeoutFrames = 0;
                
                Hashtable jsonObject = (Hashtable)MiniJSON.jsonDecode(_eventUserInfoWWW.text);

                WeekEventResult(jsonObject);

                _eventUserInfoWWW.Dispose();
                _eventUserInfoWWW = null;
            }
        }
        //출석체크
        if (_eventAttendanceWWW != null && _eventAttendanceWWW.isDone == true)
        {
            if (_eventAttendanceWWW.error != null)
            {
                Debug.Log("[Request Complete] _eventAttendanceWWW.error=" + _eventAttendanceWWW.error);

                PopupUIGroup.PopupArgs arg = new PopupUIGroup.PopupArgs
                {
                    funcClose = delegate { },
                    stringIdTitle = StringTable.StringId.DailyEvent_Notify_Title_NetworkConnectFail,
                    stringIdMessage = StringTable.StringId.DailyEvent_Notify_Desc_NetworkConnectFail,
                    force = true
                };
                PopupUIGroup._instance.Begin(arg);

                // The attend failed: the count goes back to the days attended, so the next attend
                // asks for the same day.
                _userAttendCount--;
                _timeout_CHK = false;
                _eventAttendanceWWW.Dispose();
                _eventAttendanceWWW = null;
            }
            else
            {
                if (_debugMode)
                    Debug.Log("[Request Complete] _eventAttendanceWWW.text=" + _eventAttendanceWWW.text);

                _timeout_CHK = false;
                _timeoutFrames = 0;

                Hashtable jsonObject = (Hashtable)MiniJSON.jsonDecode(_eventAttendanceWWW.text);

                WeekEventResult(jsonObject);


                _eventAttendanceWWW.Dispose();
                _eventAttendanceWWW = null;
            }
        }
    }

    void WeekEventResult(Hashtable jsonObject)
    {
        // A body that is not a JSON object answers nothing: each request takes its unknown-error way.
        if (jsonObject == null)
            jsonObject = new Hashtable();
        // Chooses how to read the answer by the manager's current state, not by which request
        // finished. Numbers arrive as double and are cast down, so a field holding a non-number
        // makes its cast throw.
        switch (WeekEventManager.instance.weekEventState)
        {
            case WeekEventManager.WeekEventState.EVENT_HIDDEN:
                // This answer uses capitalised keys (ResultCode, CurrentTime, NextAttendTime,
                // Available), while the other answers use lower-case ones; Hashtable keys are
                // case-sensitive.
                if (jsonObject.ContainsKey("ResultCode"))
                {
                    // The number maps straight onto a WeekEventResult value, e.g. 3.0 becomes enum
                    // value 3.
                    WeekEventManager.instance.weekEventResult = (WeekEventManager.WeekEventResult)((int)(double)jsonObject["ResultCode"]);
                }
                else
                {
                    WeekEventManager.instance.weekEventResult = WeekEventManager.WeekEventResult.ERROR_UNKNOWN;
                }

                if (jsonObject.ContainsKey("CurrentTime"))
                {
                    // Times come as .NET ticks, 100-nanosecond units counted from 0001-01-01,
                    // carried through a double.
                    long ticks = (long)((double)jsonObject["CurrentTime"]);
                    _currentTime = new System.DateTime(ticks);
                }

                if (jsonObject.ContainsKey("NextAttendTime"))
                {
                    long ticks = (long)((double)jsonObject["NextAttendTime"]);
                    _nextAttendTime = new System.DateTime(ticks);                    
                }

                if (jsonObject.ContainsKey("Available"))
                {
                    // bool.Parse takes only true or false, in any letter case, and throws
                    // FormatException on other text; empty text counts as false. A false value
                    // marks today's attendance as done.
                    string availableText = jsonObject["Available"].ToString();
                    if (string.IsNullOrEmpty(availableText) == false)
                    {
                        _available = bool.Parse(availableText);
                    }
                    else {
                        _available = false;
                    }
                    if (_available == false)
                    {
                        WeekEventManager.instance._todayAttendEnd = true;                        
                    }                    
                }

                if (jsonObject.ContainsKey("eventCode"))
                {
                    _eventCode = jsonObject["eventCode"].ToString();
                }

                if (_debugMode)
                    Debug.LogWarning(WeekEventManager.instance.weekEventResult);

                // Only an available, OK answer goes on to the attend step through the manager.
                // FULL, or anything else, ends the flow with state NONE and closes the open popup;
                // FULL is also remembered for the start answer.
                if (_available == true && WeekEventManager.instance.weekEventResult == WeekEventManager.WeekEventResult.OK)
                {
                    WeekEventManager.instance.AttendButton_OnTab();
                }
                else if (WeekEventManager.instance.weekEventResult == WeekEventManager.WeekEventResult.FULL)
                {
                    //이미 이벤트가 있으니 더이상 올수없슴
                    WeekEventManager.instance.weekEventState = WeekEventManager.WeekEventState.NONE;
                    PopupUIGroup._instance.End();

                    _eventFullExist = true;
                }
                else
                {
                    //팝업 처리
                    WeekEventManager.instance.weekEventState = WeekEventManager.WeekEventState.NONE;
                    PopupUIGroup._instance.End();
                }
                break;
            case WeekEventManager.WeekEventState.EVENT_START:
                // From here on the result key is lower-case resultCode.
                if (jsonObject.ContainsKey("resultCode"))
                {
                    WeekEventManager.instance.weekEventResult = (WeekEventManager.WeekEventResult)((int)(double)jsonObject["resultCode"]);
                }
                else
                {
                    WeekEventManager.instance.weekEventResult = WeekEventManager.WeekEventResult.ERROR_UNKNOWN;
                }

                if (jsonObject.ContainsKey("eventCode"))
                {
                    _eventCode = jsonObject["eventCode"].ToString();
                }

                if (jsonObject.ContainsKey("eventMsg"))
                {
                    _eventMsg = jsonObject["eventMsg"].ToString();
                    if (string.IsNullOrEmpty(_eventMsg) == false)
                    {
                        // Each #NL# in the message becomes a newline for the popup text.
                        _eventMsg = _eventMsg.Replace("#NL#", "\n");
                    }
                }

                if (jsonObject.ContainsKey("isZeroStamp"))
                {
                    string isZeroStampText = jsonObject["isZeroStamp"].ToString();
                    if (string.IsNullOrEmpty(isZeroStampText) == false)
                    {
                        _isZeroStamp = bool.Parse(isZeroStampText);
                    }
                    else
                    {
                        _isZeroStamp = false;
                    }
                }
                                
                if (_debugMode)
                    Debug.LogWarning(WeekEventManager.instance.weekEventResult);

                // A FULL seen earlier outranks this answer's result: the full-exist popup shows
                // and, when it closes, the manager's WeekAttend_ViewOn runs.
                if (_eventFullExist == true)
                {
                    PopupUIGroup.PopupArgs arg = new PopupUIGroup.PopupArgs
                    {
                        funcClose = WeekEventManager.instance.WeekAttend_ViewOn,
                        stringIdTitle = StringTable.StringId.DailyEvent_Notify_Title_FullExist,
                        stringIdMessage = StringTable.StringId.DailyEvent_Notify_Desc_FullExist,
                        force = true
                    };

                    PopupUIGroup._instance.Begin(arg);
                }
                else if (WeekEventManager.instance.weekEventResult == WeekEventManager.WeekEventResult.OK)
                {
                    WeekEventManager.instance.WeekAtten_EventPopUP();
                }
                else if (WeekEventManager.instance.weekEventResult == WeekEventManager.WeekEventResult.INVALID_VERSION)
                {                    
                    // An outdated client gets a yes/no popup; yes opens the update URL from
                    // settings, and no just closes it.
                    PopupUIGroup.PopupArgs arg = new PopupUIGroup.PopupArgs
                    {
                        funcNo = delegate { },
                        funcYes = delegate
                        {
                            string updateUrl = Setting.instance.GetStringValue("/setting/weekevent_service/update_url");
                            Application.OpenURL(updateUrl);
                        },
                        stringIdTitle = StringTable.StringId.DailyEvent_Notify_Title_InvaildClientVersion,
                        stringIdMessage = StringTable.StringId.DailyEvent_Notify_Desc_InvaildClientVersion,
                        force = true
                    };
                    PopupUIGroup._instance.Begin(arg);
                }
                else if (WeekEventManager.instance.weekEventResult == WeekEventManager.WeekEventResult.NOT_EVENT || WeekEventManager.instance.weekEventResult == WeekEventManager.WeekEventResult.NOT_YET)
                {
                    // No event and not-yet-started share the not-exist popup.
                    PopupUIGroup.PopupArgs arg = new PopupUIGroup.PopupArgs
                    {
                        funcClose = delegate { },
                        stringIdTitle = StringTable.StringId.DailyEvent_Notify_Title_NotExist,
                        stringIdMessage = StringTable.StringId.DailyEvent_Notify_Desc_NotExist,
                        force = true
                    };
                    PopupUIGroup._instance.Begin(arg);
                }
                else if (WeekEventManager.instance.weekEventResult == WeekEventManager.WeekEventResult.FULL)
                {
                    _eventFullExist = true;
                    PopupUIGroup.PopupArgs arg = new PopupUIGroup.PopupArgs
                    {
                        funcClose = WeekEventManager.instance.WeekAttend_ViewOn,
                        stringIdTitle = StringTable.StringId.DailyEvent_Notify_Title_FullExist,
                        stringIdMessage = StringTable.StringId.DailyEvent_Notify_Desc_FullExist,
                        force = true
                    };

                    PopupUIGroup._instance.Begin(arg);
                }
                else
                {
                    // Any other result, including ERROR_UNKNOWN from a missing resultCode, shows
                    // the network-failure popup.
                    PopupUIGroup.PopupArgs arg = new PopupUIGroup.PopupArgs
                    {
                        funcClose = delegate { },
                        stringIdTitle = StringTable.StringId.DailyEvent_Notify_Title_NetworkConnectFail,
                        stringIdMessage = StringTable.StringId.DailyEvent_Notify_Desc_NetworkConnectFail,
                        force = true
                    };
                    PopupUIGroup._instance.Begin(arg);
                }
                // This branch leaves the manager's state unchanged.
                break;
            case WeekEventManager.WeekEventState.EVENT_USEREVENTINFO:
                if (jsonObject.ContainsKey("resultCode"))
                {
                    WeekEventManager.instance.weekEventResult = (WeekEventManager.WeekEventResult)(int)(double)jsonObject["resultCode"];
                }
                else
                {
                    WeekEventManager.instance.weekEventResult = WeekEventManager.WeekEventResult.ERROR_UNKNOWN;
                }

                if (jsonObject.ContainsKey("eventCode"))
                {
                    _eventCode = jsonObject["eventCode"].ToString();
                }

                if (jsonObject.ContainsKey("eventMsg"))
                {
                    _eventMsg = jsonObject["eventMsg"].ToString();
                    if (string.IsNullOrEmpty(_eventMsg) == false)
                    {
                        _eventMsg = _eventMsg.Replace("#NL#", "\n");
                    }
                }

                if (jsonObject.ContainsKey("eventTitle"))
                {
                    _eventTitle = jsonObject["eventTitle"].ToString();
                }

                if (jsonObject.ContainsKey("startTime"))
                {
                    long ticks = (long)((double)jsonObject["startTime"]);
                    _startTime = new System.DateTime(ticks);
                }

                if (jsonObject.ContainsKey("endTime"))
                {
                    long ticks = (long)((double)jsonObject["endTime"]);
                    _endTime = new System.DateTime(ticks);
                }
                
                if (jsonObject.ContainsKey("nextTime"))
                {
                    long ticks = (long)((double)jsonObject["nextTime"]);
                    _nextTime = new System.DateTime(ticks);
                }

                if (jsonObject.ContainsKey("nowTime"))
                {
                    long ticks = (long)((double)jsonObject["nowTime"]);
                    _nowTime = new System.DateTime(ticks);
                }

                if (jsonObject.ContainsKey("totalAttendCount"))
                {
                    _totalAttendCount = (int)((double)jsonObject["totalAttendCount"]);
                }

                if (jsonObject.ContainsKey("userAttendCount"))
                {
                    _userAttendCount = (int)((double)jsonObject["userAttendCount"]);
                }

                if (jsonObject.ContainsKey("itemCount"))
                {
                    _itemCount = (int)((double)jsonObject["itemCount"]);
                }
                
                if (jsonObject.ContainsKey("itemList"))
                {
                    _itemList = new Dictionary<int, string>();
                    // Each entry must be an object with both slotIndex and itemCode; entries
                    // missing either are skipped. A slotIndex that does not parse becomes 0, and a
                    // slot index already in the list makes Add throw.
                    ArrayList table = (ArrayList)jsonObject["itemList"];
                    
                    foreach (object o in table)
                    {
                        Hashtable item = (Hashtable)o;

                        if (item.ContainsKey("slotIndex") == false || item.ContainsKey("itemCode") == false)
                            continue;
                        
                        int slotIndex;
                        int.TryParse(item["slotIndex"].ToString(), out slotIndex);
                        string itemCode = item["itemCode"].ToString();
                        _itemList.Add(slotIndex, itemCode);
                    }
                }

                if (_debugMode)
                    Debug.LogWarning(WeekEventManager.instance.weekEventResult);

                if (WeekEventManager.instance.weekEventResult == WeekEventManager.WeekEventResult.OK)
                {
                    //팝업처리
                    PopupUIGroup._instance.End();

                    // Syncs the game clock to the server's now and sets the countdown target. If
                    // the next attendance is less than a second away or already past, today opens
                    // again: now 10:00:00 and next 09:59:30 give -30 s, which clears
                    // _todayAttendEnd.
                    System.TimeSpan untilNext = _nextTime - _nowTime;
                    _setTime = _nextTime;
                    NetDateTime.NetTime = _nowTime;

                    if (untilNext.TotalSeconds < 1 && WeekEventManager.instance._todayAttendEnd == true)
                    {
                        WeekEventManager.instance._todayAttendEnd = false;
                    }

                    WeekEventManager.instance.GUI_ViewSetting();
                }
                else
                {
                    PopupUIGroup.PopupArgs arg = new PopupUIGroup.PopupArgs
                    {
                        funcClose = delegate { },
                        stringIdTitle = StringTable.StringId.DailyEvent_Notify_Title_NetworkConnectFail,
                        stringIdMessage = StringTable.StringId.DailyEvent_Notify_Desc_NetworkConnectFail,
                        force = true
                    };
                    PopupUIGroup._instance.Begin(arg);
                }
                // This request always ends the flow with state NONE, whether the answer was OK or
                // not.
                WeekEventManager.instance.weekEventState = WeekEventManager.WeekEventState.NONE;
                break;
            case WeekEventManager.WeekEventState.EVENT_ATTENDANCE:
                if (jsonObject.ContainsKey("resultCode"))
                {
                    WeekEventManager.instance.weekEventResult = (WeekEventManager.WeekEventResult)(int)(double)jsonObject["resultCode"];
                }
                else
                {
                    WeekEventManager.instance.weekEventResult = WeekEventManager.WeekEventResult.ERROR_UNKNOWN;
                }

                if (jsonObject.ContainsKey("eventCode"))
                {
                    _eventCode = jsonObject["eventCode"].ToString();
                }

                if (jsonObject.ContainsKey("itemCode"))
                {
                    _itemCode = jsonObject["itemCode"].ToString();
                }

                // Attendance answers use lower-case nextAttendTime, unlike the hidden check's
                // NextAttendTime.
                if (jsonObject.ContainsKey("nextAttendTime"))
                {
                    long ticks = (long)((double)jsonObject["nextAttendTime"]);
                    _nextAttendTime = new System.DateTime(ticks);
                }

                if (jsonObject.ContainsKey("userAttendCount"))
                {
                    // When present, the server's count replaces the one raised in
                    // Event_Attendance.
                    _userAttendCount = (int)((double)jsonObject["userAttendCount"]);
                }

                if (_debugMode)
                    Debug.LogWarning(WeekEventManager.instance.weekEventResult);

                // On OK the manager shows the reward; this branch leaves the state as it is.
                if (WeekEventManager.instance.weekEventResult == WeekEventManager.WeekEventResult.OK)
                {                    
                    WeekEventManager.instance.Reward_Popup1();
                }
                else
                {
                    //팝업처리
                    PopupUIGroup.PopupArgs arg = new PopupUIGroup.PopupArgs
                    {
                        funcClose = delegate { },
                        stringIdTitle = StringTable.StringId.DailyEvent_Notify_Title_NetworkConnectFail,
                        stringIdMessage = StringTable.StringId.DailyEvent_Notify_Desc_NetworkConnectFail,
                        force = true
                    };
                    PopupUIGroup._instance.Begin(arg);
                }
                break;
            // An answer that arrives while the state is NONE, e.g. after TimeOut's popup has
            // closed, only logs a warning.
            default:
                Debug.LogWarning("None - Not Event");
                break;
        }
    }

    /// <summary>
    /// Stops the countdown and shows the network-failure popup; closing it runs Network_Fail. The
    /// request handle stays, so a late answer is still read by UpdateEventCheckResult.
    /// </summary>
    public void TimeOut()
    {
        if (_debugMode)
        {
            Debug.LogWarning("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            Debug.Log("TimeOut = " + WeekEventManager.instance.weekEventState);
        }
        _timeout_CHK = false;
        _timeoutFrames = 0;

        PopupUIGroup.PopupArgs arg = new PopupUIGroup.PopupArgs
        {
            funcClose = Network_Fail,
            stringIdTitle = StringTable.StringId.DailyEvent_Notify_Title_NetworkConnectFail,
            stringIdMessage = StringTable.StringId.DailyEvent_Notify_Desc_NetworkConnectFail,
            force = true
        };
        PopupUIGroup._instance.Begin(arg);
    }

    /// <summary>
    /// Leaves the event flow: closes the popup, switches the app to the main menu and sets the
    /// manager's state to NONE.
    /// </summary>
    void Network_Fail()
    {
        PopupUIGroup._instance.End();
        GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.MAINMENU);
        WeekEventManager.instance.weekEventState = WeekEventManager.WeekEventState.NONE;
    }
    #endregion
}
