/*
 * Fetches pending gifts from the server and shows them to the player one at a time. Begin opens a
 * fresh session and shows a wait popup. On session open a connect packet is sent, the connect
 * reply triggers the gift request, and the gift reply stores cash and the item lists and then
 * chooses success or failure from its ack. On success, ShowRewardPopup shows one popup per
 * received item, each popup's close starting the next, and when the list runs out it asks the
 * platform layer for gifts. _begin ensures that only the first outcome of each attempt is acted
 * on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using JalraZo.Buffer;
using JalraZo.Net;
using CalveVan;

public class RequestGiftSeq : MonoBehaviour
{
    public enum State
    {
        Null,
        
        Error,
        Disconnected,

        Connecting,
        Connected,
        Success,
        Failed,

        CS_CONNECT,
        SC_REQUEST_GIFT_V4,
    }

    /// <summary>
    /// Set in Awake. RequestVCSeq reads it to start this sequence.
    /// </summary>
    public static RequestGiftSeq _instance       = null;
    public State                 _curState       = State.Null;
    public NetworkDesc           _network_desc   = new NetworkDesc((int)NetEventHandler.ServerType.RALRATIA_REQUEST_GIFT, WorkerType.Connector);
    /// <summary>
    /// True from Begin until OnSuccess or OnFailed runs once. It makes any later disconnect or
    /// error for the same attempt a no-op.
    /// </summary>
    protected bool               _begin          = false;
    protected int                _recvGold       = 0;
    protected int                _recvCash       = 0;
    /// <summary>
    /// Parallel lists: position i pairs an item index with its amount. ShowRewardPopup removes from
    /// both in step.
    /// </summary>
    protected List<int>          _recvItemIndex  = new List<int>();
    protected List<int>          _recvItemMount  = new List<int>();

    public void Begin()
    {
        _curState = State.Connecting;
        _begin    = true;

        // Closing first means each attempt, including a retry from the failure popup, starts on a
        // new session.
        NetworkFacade.Instance.CloseSession(_network_desc.ServerId);
        NetworkFacade.Instance.BeginConnect(_network_desc);

        PopupUIGroup.PopupArgs args = new PopupUIGroup.PopupArgs();
        args.stringIdTitle   = StringTable.StringId.POPUP_TITLE_VC_WAIT;
        args.stringIdMessage = StringTable.StringId.POPUP_MESSAGE_VC_WAIT;
        PopupUIGroup._instance.Begin(args);
    }


    #region EVENT

    private void Awake()
    {
		_instance = this;
    }


    // Use this for initialization
    void Start()
    {
        // Start reads the host and port from settings, so Begin must not run before Start has
        // configured _network_desc.
        _network_desc.Provider = ServiceProvider.Ralratia;
        _network_desc.IPEndPoint = new IPEndPoint(IPAddress.Parse(Setting.instance.GetStringValue("/setting/ralratia/ralratia_host")), Setting.instance.GetIntValue("/setting/ralratia/ralratia_port"));
        _network_desc.SessionOpenDelegate     = new NetworkDesc.OnSessionOpen(this.OnSessionOpen);
        _network_desc.ErrorExceptionDelegate  = new NetworkDesc.OnErrorException(this.OnErrorException);
        _network_desc.ConnectFailedDelegate   = new NetworkDesc.OnConnectFailed(this.OnConnectFailed);
        _network_desc.DisconnectDelegate      = new NetworkDesc.OnDisconnect(this.OnDisconnect);

        // Only the connect reply and the gift reply are routed to this object.
        _network_desc.PacketBind(typeof(PG_SC_CONNECT),         new NetEventHandler.OnReceive_SC_CONNECT(         this.OnReceive_SC_CONNECT));
        _network_desc.PacketBind(typeof(PG_SC_REQUEST_GIFT_V4),      new NetEventHandler.OnReceive_SC_REQUEST_GIFT_V4(   this.OnReceive_SC_REQUEST_GIFT_V4));
    }


    /// <summary>
    /// updateCash is false for a no-data reply, so the stored cash is kept in that case. The
    /// session is closed before the reward popups are shown.
    /// </summary>
    private void OnSuccess(bool updateCash)
    {
        if ( _begin == false )
            return;

        _begin = false;
        _curState = State.Success;

        PopupUIGroup._instance.End();
        if(updateCash)
            SaveData.SetCash(_recvCash);
        NetworkFacade.Instance.CloseSession(_network_desc.ServerId);

        ShowRewardPopup();
    }


    void ShowRewardPopup()
    {
        // An empty list ends the chain, either at once or after the last reward popup has been
        // closed.
        if ( 0 >= _recvItemIndex.Count )
        {
            // 모두 처리함 보상 끝
            switch ( Setting.instance.GetStringValue("/setting/version_name") )
            {
                // These builds ask the Android side for gifts. On any other platform the code
                // jumps to default, so onGetGift still runs with an empty argument. Every other
                // version name goes straight to default.
                case "GOOGLEFREE":
                case "GOOGLEFREE_QA":
                case "SKTFREE":
                case "SKTFREE_QA":
                case "SKTPAID":
                case "SKTPAID_QA":
                    UnityToAndroid.requestRalratiaGift();
                    if (Application.platform != RuntimePlatform.Android) goto default; // no Android layer to answer
                    break;
                default:
            AndroidToUnity._instance.onGetGift(string.Empty);
                    break;
            }
            return;
        } // if
    
        // Takes the first pair and removes it, so each popup's close handler sees a shorter list.
        // For example, indices [0, 5] with amounts [100, 300] show a cash popup for 100, then a
        // gold popup for 300 that adds 300 to gold, and then the list is empty.
        int itemIndex = _recvItemIndex[0];
        int itemMount = _recvItemMount[0];    
        _recvItemIndex.RemoveAt(0);
        _recvItemMount.RemoveAt(0);
    
        Debug.Log(itemIndex + " / " + itemMount);
    
        string message = string.Empty;
        
        // Index 0 only shows the cash message, since cash was already set from the reply in
        // OnSuccess. Every other index is credited as gold.
        if ( itemIndex == 0 )
        {
            message = string.Format(StringTable._instance.GetItem(StringTable.StringId.POPUP_MESSAGE_GIFT_CASH), itemMount);
        }
        else
        {
            message = string.Format(StringTable._instance.GetItem(StringTable.StringId.POPUP_MESSAGE_GIFT_GOLD), itemMount);
            SaveData.SetGold( SaveData.GetGold() + itemMount );
        }
    
        PopupUIGroup.PopupArgs args = new PopupUIGroup.PopupArgs();
        // Closing the popup re-enters this method, which shows the next reward or finishes the
        // chain.
        args.funcClose       = delegate() { ShowRewardPopup(); };
        args.stringIdTitle   = StringTable.StringId.POPUP_TITLE_GIFT_GOLD;
        args.stringMessage   = message;
        PopupUIGroup._instance.Begin(args);
    }


    private void OnFailed()
    {
        if (_begin == false)
            return;

        _begin = false;
        _curState = State.Failed;

        PopupUIGroup.PopupArgs args = new PopupUIGroup.PopupArgs();
        // Yes retries the whole sequence. No ends the app, killing the process when the ralratia
        // setting is enabled and calling Application.Quit otherwise.
        args.funcYes         = delegate() { Begin(); };
        args.funcNo          = delegate() { if ( Setting.instance.GetBoolValue("/setting/ralratia/enabled") ) System.Diagnostics.Process.GetCurrentProcess().Kill();  else Application.Quit(); };
        args.stringIdTitle   = StringTable.StringId.POPUP_TITLE_VC_ERROR;
        args.stringIdMessage = StringTable.StringId.POPUP_MESSAGE_VC_ERROR;
        PopupUIGroup._instance.Begin(args);

        NetworkFacade.Instance.CloseSession(_network_desc.ServerId);
    }
	
    void OnSessionOpen( IPEndPoint remote_addr )
    {
        _curState = State.Connected;
        Debug.Log("OnSessionOpen");

        // The connect packet is built by NetEventHandler, so its _instance must exist.
        NetworkFacade.Instance.Send(_network_desc.ServerId, NetEventHandler._instance.Create_PG_CS_CONNECT());
    }
 
    public void OnErrorException( Exception exception )
    {
        _curState = State.Error;
        Debug.Log(string.Format("exception : {0}", exception).ToString());
        OnFailed();
    }
 
    public void OnConnectFailed( IPEndPoint remote_addr, SocketException exception )
    {
        _curState = State.Error;
        Debug.Log("OnConnectFailed");

        OnFailed();
    }
 
    void OnDisconnect( IPEndPoint remote_addr )
    {
        _curState = State.Disconnected;
        Debug.Log("OnDisconnect");
        
        OnFailed();
    }
	
	#endregion
	
	
	#region PACKET
	
	/// <summary>
	/// The contents of the connect reply are not read. Its arrival alone moves the sequence on to
	/// the gift request.
	/// </summary>
	void OnReceive_SC_CONNECT( PG_SC_CONNECT packet )
    {
        _curState = State.CS_CONNECT;
        Debug.Log("OnReceive_SC_CONNECT");
        
        PG_CS_REQUEST_GIFT_V4 toBeSentPacket = new PG_CS_REQUEST_GIFT_V4();
        NetworkFacade.Instance.Send(_network_desc.ServerId, toBeSentPacket);
    }

	void OnReceive_SC_REQUEST_GIFT_V4( PG_SC_REQUEST_GIFT_V4 packet )
    {
        _curState = State.SC_REQUEST_GIFT_V4;
        Debug.Log("OnReceive_SC_REQUEST_GIFT_V4 ack=" + packet.ack);

        // curCash1 goes to cash and curCash2 to gold. The lists are copied, so the reply's arrays
        // are not changed when items are removed.
        _recvCash = packet.curCash1;
        _recvGold = packet.curCash2;
        _recvItemIndex = new List<int>(packet.itemIndex);
        _recvItemMount = new List<int>(packet.itemMount);

        // ACK_OK updates cash before the rewards are shown, ACK_NO_DATA shows rewards without
        // changing cash, and any other ack goes to the failure popup.
        if ( packet.ack == ACK.ACK_OK )
        {
            OnSuccess(true);
        }
        else
        if ( (sbyte)packet.ack == ACK.ACK_NO_DATA )
        {
            OnSuccess(false);
        }
        else
        {
            OnFailed();
        }
    }

	#endregion
}
