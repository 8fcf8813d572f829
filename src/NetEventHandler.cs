/*
 * Sets up and drives the shared network layer for the scene. Awake publishes the instance,
 * initializes NetworkFacade with a KeyTable and attaches the global logging callbacks. Update
 * pumps NetworkFacade once per frame. Create_PG_CS_CONNECT builds the login packet that the
 * request sequences send through _instance, so this object must be awake before any of them opens
 * a session.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using JalraZo.Net;
using JalraZo.Buffer;
using CalveVan;

public partial class NetEventHandler : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and read by the sequences when they build their connect packet.
	/// </summary>
	public static NetEventHandler _instance = null;
	
	/// <summary>
	/// Combines device identifiers with values from the settings file and the last purchase
	/// sequence number, which defaults to 0 if none has been stored. The byte casts keep only the
	/// low 8 bits, so a setting of 300 would be sent as 44.
	/// </summary>
	public PG_CS_CONNECT Create_PG_CS_CONNECT( )
	{
		PG_CS_CONNECT packet = new PG_CS_CONNECT();
		packet.uuid         = SystemInfo2.uuid;
        packet.phoneNumber  = SystemInfo2.phoneNumber;
        packet.udid         = SystemInfo2.udid;
        packet.phoneModel   = UnityEngine.SystemInfo.deviceModel;
        packet.appVer       = Setting.instance.GetStringValue("/setting/build/version/bundle");
        packet.saleCode     = (byte)Setting.instance.GetIntValue("/setting/ralratia/sales_code");
        packet.companyCode  = (byte)Setting.instance.GetIntValue("/setting/ralratia/company_code");
        packet.gid          = Setting.instance.GetIntValue("/setting/ralratia/gid");
        packet.lastBuySeq   = PlayerPrefsX.GetInt("RALRATIA_BUY_SEQ", 0);
		return packet;
	}
	
	
	#region UNITY_EVENT

	private void Awake( )
	{
		_instance = this;
		
		// Runs before the delegates are assigned, so that the global callbacks are set on an
		// initialized facade.
		NetworkFacade.Instance.Initialize<KeyTable>( );
		
        NetworkFacade.Instance.ErrorExceptionDelegate = new NetEventDesc.OnErrorException(OnErrorException);
        NetworkFacade.Instance.ConnectFailedDelegate  = new NetEventDesc.OnConnectFailed(OnConnectFailed);
        NetworkFacade.Instance.DisconnectDelegate     = new NetEventDesc.OnDisconnect(OnDisconnect);
        NetworkFacade.Instance.SessionOpenDelegate    = new NetEventDesc.OnSessionOpen(OnSessionOpen);
	}
	
	
	private void OnDestroy( )
	{
    }


	// Use this for initialization
	private void Start( )
	{
	}


	// Update is called once per frame
	private void Update( )
	{
		// The network layer is advanced only from here, once per frame.
		NetworkFacade.Instance.Update();
	}

	#endregion
	
	
	#region OTHER
	
    /// <summary>
    /// The global callbacks only log. The per-sequence callbacks set in each NetworkDesc do the
    /// actual recovery.
    /// </summary>
    public void OnErrorException( int server_id, Exception exception )
    {
        Debug.Log(string.Format("exception : {0}", exception).ToString());
    }
 
    public void OnConnectFailed( int server_id, IPEndPoint remote_addr, SocketException exception )
    {
        Debug.Log("OnConnectFailed");

    }
 
    public void OnDisconnect( int server_id, IPEndPoint remote_addr )
    {
        Debug.Log("OnDisconnect");
    }

    public void OnSessionOpen( int server_id, IPEndPoint remote_addr )
    {
        Debug.Log("OnSessionOpen");
    }
	
	#endregion
}
