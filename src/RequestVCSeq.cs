/*
 * Reads the player's current currency from the server and then starts the follow-up sequences.
 * Begin opens a fresh session with a wait popup. On session open the connect packet is sent, and a
 * successful connect reply supplies the cash value. OnSuccess stores that cash, then either grants
 * the initial currency through UpdateVCSeq with RequestGiftSeq chained after it, or starts
 * RequestGiftSeq directly. A failure shows a retry-or-quit popup.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using JalraZo.Buffer;
using JalraZo.Net;
using CalveVan;

public class RequestVCSeq : MonoBehaviour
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
    }

    /// <summary>
    /// Set in Awake so that other components can start this sequence.
    /// </summary>
    public static RequestVCSeq _instance       = null;
    public State               _curState       = State.Null;
    public NetworkDesc         _network_desc   = new NetworkDesc((int)NetEventHandler.ServerType.RALRATIA_REQUEST_VC, WorkerType.Connector);
    /// <summary>
    /// Guards OnSuccess and OnFailed so that only the first outcome of each attempt is handled.
    /// </summary>
    protected bool             _begin          = false;
    protected int              _recvGold       = 0;
    protected int              _recvCash       = 0;

    public void Begin()
    {
        _curState = State.Connecting;
        _begin    = true;

        // Any earlier session on this server id is closed so that each attempt, including a retry,
        // connects afresh.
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
        // The endpoint and callbacks are set up here, so Begin must be called only after Start.
        _network_desc.Provider = ServiceProvider.Ralratia;
        _network_desc.IPEndPoint = new IPEndPoint(IPAddress.Parse(Setting.instance.GetStringValue("/setting/ralratia/ralratia_host")), Setting.instance.GetIntValue("/setting/ralratia/ralratia_port"));
        _network_desc.SessionOpenDelegate     = new NetworkDesc.OnSessionOpen(this.OnSessionOpen);
        _network_desc.ErrorExceptionDelegate  = new NetworkDesc.OnErrorException(this.OnErrorException);
        _network_desc.ConnectFailedDelegate   = new NetworkDesc.OnConnectFailed(this.OnConnectFailed);
        _network_desc.DisconnectDelegate      = new NetworkDesc.OnDisconnect(this.OnDisconnect);

        // Only the connect reply is bound, because it already carries the currency values.
        _network_desc.PacketBind(typeof(PG_SC_CONNECT),         new NetEventHandler.OnReceive_SC_CONNECT(         this.OnReceive_SC_CONNECT));
    }


    private void OnSuccess()
    {
        if ( _begin == false )
            return;

        _begin = false;
        _curState = State.Success;

        PopupUIGroup._instance.End();

        // The server's value overwrites the local cash before the initial-grant check below reads
        // it.
        SaveData.SetCash(_recvCash);
        NetworkFacade.Instance.CloseSession(_network_desc.ServerId);

        // The initial grant runs only when IAP_INIT has never been set and both gold and cash are
        // 0. For example, a new install with server cash 0 and local gold 0 takes this branch.
        if ( PlayerPrefsX.GetBool("IAP_INIT", false) == false && SaveData.GetGold() == 0 && SaveData.GetCash() == 0 )
        {
            // RequestGiftSeq starts only after the grant succeeds. UpdateVCSeq clears its event
            // after firing it, so this subscription runs once.
            UpdateVCSeq._instance.succeededEvent += RequestGiftSeq._instance.Begin;
            UpdateVCSeq._instance.Begin( Setting.instance.GetIntValue("/setting/iap/init/gold"), "INIT_GOLD", Setting.instance.GetIntValue("/setting/iap/init/cash"), "INIT_CASH" );
        }
        else
        {
            RequestGiftSeq._instance.Begin();
        }
    }


    private void OnFailed()
    {
        if (_begin == false)
            return;

        _begin = false;
        _curState = State.Failed;

        PopupUIGroup.PopupArgs args = new PopupUIGroup.PopupArgs();
        // Yes retries from Begin. No ends the app, killing the process when the ralratia setting
        // is enabled and calling Application.Quit otherwise.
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

        // Sending the connect packet is what prompts the reply handled by OnReceive_SC_CONNECT.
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
        Debug.Log("OnConnectFailed");
        _curState = State.Error;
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
	
	void OnReceive_SC_CONNECT( PG_SC_CONNECT packet )
    {
        _curState = State.CS_CONNECT;
        Debug.Log("OnReceive_SC_CONNECT gold=" + packet.curCash1 + ", cash=" + packet.curCash2);

        // Any ack other than ACK_OK goes to the failure popup without storing any values.
        if ( packet.ack != ACK.ACK_OK )
        {
            OnFailed();
            return;
        }

        // curCash1 is stored as cash and curCash2 as gold. Only cash is applied in OnSuccess.
        _recvCash = packet.curCash1;
        _recvGold = packet.curCash2;

        OnSuccess();
    }

	#endregion
}
