/*
 * Applies a gold and cash change and has the server record it. The public Begin stores both deltas
 * and adds the gold locally at once. The private Begin shows a wait popup and either finishes
 * immediately when there is no cash change, or opens a session, sends both deltas and waits for
 * the server's updated totals. On success, cash is updated if it changed, succeededEvent is fired
 * once and cleared, and IAP_INIT is set. A failure offers a retry that resends the stored deltas.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using JalraZo.Buffer;
using JalraZo.Net;
using CalveVan;

public class UpdateVCSeq : MonoBehaviour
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

        SC_CASH_INCREASE_DECREASE,
    }

    /// <summary>
    /// Set in Awake. RequestVCSeq reads it to run the initial grant.
    /// </summary>
    public static UpdateVCSeq _instance       = null;
    public State              _curState       = State.Null;
    public NetworkDesc        _network_desc   = new NetworkDesc((int)NetEventHandler.ServerType.RALRATIA_UPDATE_VC, WorkerType.Connector);
    protected bool            _begin          = false;
    /// <summary>
    /// The deltas and descriptions are kept so that a retry resends the same request.
    /// </summary>
    protected int             _goldDelta      = 0;
    protected string          _goldDesc       = null;
    protected int             _cashDelta      = 0;
    protected string          _cashDesc       = null;
    protected int             _recvGold       = 0;
    protected int             _recvCash       = 0;

    /// <summary>
    /// Fired once on success and then cleared, so every subscriber runs at most once per
    /// subscription.
    /// </summary>
    public event Action succeededEvent;

    /// <summary>
    /// Gold changes locally before any server call. For example, Begin(100, "INIT_GOLD", 0,
    /// "INIT_CASH") adds 100 gold, skips the server because the cash delta is 0, and succeeds at
    /// once.
    /// </summary>
    public void Begin( int goldDelta, string goldDesc, int cashDelta, string cashDesc )
    {
        _goldDelta = goldDelta;
        _goldDesc  = goldDesc;
        _cashDelta = cashDelta;
        _cashDesc  = cashDesc;
        if(0 != _goldDelta)
            SaveData.SetGold( SaveData.GetGold() + _goldDelta );
        Begin();
    }
    /// <summary>
    /// The retry handler calls this overload, so a retry does not add the gold delta a second time.
    /// </summary>
    void Begin()
    {
        // 네트워크 상태는 연결중인 상태로
        _curState = State.Connecting;
        _begin = true;

        // 연결중 PopupUI Enable
        PopupUIGroup.PopupArgs args = new PopupUIGroup.PopupArgs();
        args.stringIdTitle   = StringTable.StringId.POPUP_TITLE_VC_WAIT;
        args.stringIdMessage = StringTable.StringId.POPUP_MESSAGE_VC_WAIT;
        PopupUIGroup._instance.Begin(args);

        if ( 0 == _cashDelta ) // 캐시 보상이 없으면 서버 교신을 생략
        {
            OnSuccess();
        }
        else
        {
            // Any earlier session on this server id is closed so that each attempt connects
            // afresh.
            NetworkFacade.Instance.CloseSession(_network_desc.ServerId);
            NetworkFacade.Instance.BeginConnect(_network_desc);
        }
    }


    #region EVENT

    private void Awake()
    {
		_instance = this;
    }


    // Use this for initialization
    void Start()
    {
        // Start configures the connection, so Begin must not run before it.
        _network_desc.Provider = ServiceProvider.Ralratia;
        _network_desc.IPEndPoint = new IPEndPoint(IPAddress.Parse(Setting.instance.GetStringValue("/setting/ralratia/ralratia_host")), Setting.instance.GetIntValue("/setting/ralratia/ralratia_port"));
        _network_desc.SessionOpenDelegate     = new NetworkDesc.OnSessionOpen(this.OnSessionOpen);
        _network_desc.ErrorExceptionDelegate  = new NetworkDesc.OnErrorException(this.OnErrorException);
        _network_desc.ConnectFailedDelegate   = new NetworkDesc.OnConnectFailed(this.OnConnectFailed);
        _network_desc.DisconnectDelegate      = new NetworkDesc.OnDisconnect(this.OnDisconnect);

        // Only the cash change reply is handled here.
        _network_desc.PacketBind(typeof(PG_SC_CASH_INCREASE_DECREASE),  new NetEventHandler.OnReceive_SC_CASH_INCREASE_DECREASE(this.OnReceive_SC_CASH_INCREASE_DECREASE));
    }


    private void OnSuccess()
    {
        if ( _begin == false )
            return;

        _begin = false;
        _curState = State.Success;

        PopupUIGroup._instance.End();

        // When no server call was made, _recvCash was never filled, so cash is left unchanged.
        if (0 != _cashDelta)
            SaveData.SetCash(_recvCash);
        NetworkFacade.Instance.CloseSession(_network_desc.ServerId);

        // Subscribers run before IAP_INIT is set, and the event is then cleared so they cannot
        // fire again.
        if ( null != succeededEvent )
            succeededEvent();
        // This flag is set after every success, not only after the initial grant, which stops
        // RequestVCSeq from granting again.
        PlayerPrefsX.SetBool("IAP_INIT", true);
        succeededEvent = null;
    }


    private void OnFailed()
    {
        if (_begin == false)
            return;

        _begin = false;
        _curState = State.Failed;

        PopupUIGroup.PopupArgs args = new PopupUIGroup.PopupArgs();
        // Yes calls the private Begin, so the stored deltas are resent. No ends the app, killing
        // the process when the ralratia setting is enabled and calling Application.Quit otherwise.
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

        // The packet carries the device identity and settings, with the cash delta in slot 1, the
        // gold delta in slot 2, and slot 3 set to zero.
        PG_CS_CASH_INCREASE_DECREASE packet = new PG_CS_CASH_INCREASE_DECREASE();
        packet.uuid          = SystemInfo2.uuid;
        packet.phoneNumber   = SystemInfo2.phoneNumber;
        packet.udid          = SystemInfo2.udid;
        packet.appVer        = Setting.instance.GetStringValue("/setting/build/version/bundle");
        packet.saleCode      = (byte)Setting.instance.GetIntValue("/setting/ralratia/sales_code");
        packet.companyCode   = (byte)Setting.instance.GetIntValue("/setting/ralratia/company_code");
        packet.gid           = Setting.instance.GetIntValue("/setting/ralratia/gid");
        packet.inDecreaseValue1 = _cashDelta;
        packet.descript1        = _cashDesc;
        packet.inDecreaseValue2 = _goldDelta;
        packet.descript2        = _goldDesc;
        packet.inDecreaseValue3 = 0;
        packet.descript3        = string.Empty;
        
        NetworkFacade.Instance.Send(_network_desc.ServerId, packet);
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
	
	void OnReceive_SC_CASH_INCREASE_DECREASE( PG_SC_CASH_INCREASE_DECREASE packet )
    {
        _curState = State.SC_CASH_INCREASE_DECREASE;
        Debug.Log("OnReceive_SC_CASH_INCREASE_DECREASE ack=" + packet.ack);
        
        // Any ack other than ACK_OK goes to the failure popup, and no totals are stored.
        if ( packet.ack != ACK.ACK_OK )
        {
            OnFailed();
            return;
        }

        // curCash1 is stored as cash and curCash2 as gold. OnSuccess applies only the cash.
        _recvCash = packet.curCash1;
        _recvGold = packet.curCash2;

        OnSuccess();
    }

	#endregion
}
