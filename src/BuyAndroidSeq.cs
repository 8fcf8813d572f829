/*
 * Runs one Android in-app purchase as a chain of server messages and store callbacks, with a wait
 * popup shown over it. Begin opens a fresh session. The session opening sends a connect packet,
 * the connect answer sends a buy request, and an accepted request starts the store purchase; on
 * Windows builds, or with simulation on, the purchase counts as made at once. The store's outcome
 * goes back to the server as a result packet, and the server's answer ends the run in OnSuccess or
 * OnFailed. The _begin flag lets only the first ending act, and the server's sequence number
 * travels between steps in PlayerPrefsX keys.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using JalraZo.Buffer;
using JalraZo.Net;
using CalveVan;
using UnityEngine;

public class BuyAndroidSeq : MonoBehaviour
{
	/// <summary>
	/// Last step reached; each network and packet handler sets it on entry.
	/// </summary>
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
		CS_BUY_ITEM_ANDROID_REQUEST_V4,
		CS_BUY_ITEM_ANDROID_RESULT_V4
	}

	/// <summary>
	/// Set in Awake; if several instances awake, the last one is held.
	/// </summary>
	public static BuyAndroidSeq _instance;

	public BuyAndroidSeq.State _curState;

	/// <summary>
	/// Start fills in its endpoint, callbacks and packet bindings; its ServerId names the session
	/// that every close and send here uses.
	/// </summary>
	public NetworkDesc _network_desc = new NetworkDesc(2, WorkerType.Connector);

	/// <summary>
	/// True from Begin until the first OnSuccess or OnFailed. Both return at once when it is false,
	/// so an error or disconnect after the run has ended shows no second popup.
	/// </summary>
	protected bool _begin;

	protected string _itemName = string.Empty;

	protected string _itemPaycode = string.Empty;

	protected int _itemType;

	protected int _itemPrice;

	protected int _itemAmount;

	protected int _recvGold;

	/// <summary>
	/// Cash total from the server's result answer; OnSuccess writes it to SaveData as the new
	/// balance.
	/// </summary>
	protected int _recvCash;

	/// <summary>
	/// Only PurchaseSucceeded sets this, and Begin clears it. OnSuccess grants and announces the
	/// item only when it is true, so a cancel or failure report that the server acknowledges ends
	/// quietly.
	/// </summary>
	protected bool _isPurchaseSucceeded;

	public string itemPayCode
	{
		get
		{
			return this._itemPaycode;
		}
	}

	/// <summary>
	/// Stores the item details for the request packet and the paid popup, then starts a run; a
	/// retry from the error popup reuses these stored values.
	/// </summary>
	public void Begin(int itemType, string itemName, string itemPaycode, int itemPrice, int itemMount)
	{
		this._itemType = itemType;
		this._itemName = itemName;
		this._itemPaycode = itemPaycode;
		this._itemPrice = itemPrice;
		this._itemAmount = itemMount;
		this.Begin();
	}

	/// <summary>
	/// Resets the per-run state and closes any session left from an earlier run before connecting
	/// again. It also shows the wait popup, which later steps replace or end.
	/// </summary>
	private void Begin()
	{
		this._curState = BuyAndroidSeq.State.Connecting;
		this._begin = true;
		this._isPurchaseSucceeded = false;
		NetworkFacade.Instance.CloseSession(this._network_desc.ServerId);
		NetworkFacade.Instance.BeginConnect(this._network_desc);
		PopupUIGroup.PopupArgs args = new PopupUIGroup.PopupArgs();
		args.stringIdTitle = StringTable.StringId.POPUP_TITLE_VC_WAIT;
		args.stringIdMessage = StringTable.StringId.POPUP_MESSAGE_VC_WAIT;
		PopupUIGroup._instance.Begin(args);
	}

	private void Awake()
	{
		BuyAndroidSeq._instance = this;
	}

	/// <summary>
	/// Reads host and port from settings; IPAddress.Parse accepts only an IP literal and throws on
	/// a host name. The three bindings route each server answer to the handler for the next step.
	/// </summary>
	private void Start()
	{
		this._network_desc.Provider = ServiceProvider.Ralratia;
		this._network_desc.IPEndPoint = new IPEndPoint(IPAddress.Parse(Setting.instance.GetStringValue("/setting/ralratia/ralratia_host")), Setting.instance.GetIntValue("/setting/ralratia/ralratia_port"));
		this._network_desc.SessionOpenDelegate = new NetworkDesc.OnSessionOpen(this.OnSessionOpen);
		this._network_desc.ErrorExceptionDelegate = new NetworkDesc.OnErrorException(this.OnErrorException);
		this._network_desc.ConnectFailedDelegate = new NetworkDesc.OnConnectFailed(this.OnConnectFailed);
		this._network_desc.DisconnectDelegate = new NetworkDesc.OnDisconnect(this.OnDisconnect);
		this._network_desc.PacketBind(typeof(PG_SC_CONNECT), new NetEventHandler.OnReceive_SC_CONNECT(this.OnReceive_SC_CONNECT));
		this._network_desc.PacketBind(typeof(PG_SC_BUY_ITEM_ANDROID_REQUEST_V4), new NetEventHandler.OnReceive_SC_BUY_ITEM_ANDROID_REQUEST_V4(this.OnReceive_SC_BUY_ITEM_ANDROID_REQUEST_V4));
		this._network_desc.PacketBind(typeof(PG_SC_BUY_ITEM_ANDROID_RESULT_V4), new NetEventHandler.OnReceive_SC_BUY_ITEM_ANDROID_RESULT_V4(this.OnReceive_SC_BUY_ITEM_ANDROID_RESULT_V4));
	}

	// The billing plugin's answers: the inventory answered, the item is bought; the purchase's answer ends the buy.
	private void OnEnable()
	{
		GoogleIABManager.queryInventorySucceededEvent += this.OnQueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent += this.OnQueryInventoryFailed;
		GoogleIABManager.purchaseSucceededEvent += this.OnPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += this.OnPurchaseFailed;
	}

	private void OnDisable()
	{
		GoogleIABManager.queryInventorySucceededEvent -= this.OnQueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent -= this.OnQueryInventoryFailed;
		GoogleIABManager.purchaseSucceededEvent -= this.OnPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= this.OnPurchaseFailed;
	}

	/// <summary>
	/// The inventory answer is only a first step: it starts the real purchase of the stored pay
	/// code, whose outcome arrives in OnPurchaseSucceeded or OnPurchaseFailed.
	/// </summary>
	private void OnQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		GoogleIAB.purchaseProduct(this._itemPaycode);
	}

	private void OnQueryInventoryFailed(string error)
	{
		this.PurchaseFailed();
	}

	private void OnPurchaseSucceeded(GooglePurchase purchase)
	{
		this.PurchaseSucceeded();
	}

	/// <summary>
	/// A user cancel is reported as errCode 1 and any other store failure as errCode 2. Both are
	/// sent to the server, whose answer then ends the run.
	/// </summary>
	private void OnPurchaseFailed(string error, int response)
	{
		if (response == GoogleIAB.BILLING_RESPONSE_RESULT_USER_CANCELED)
		{
			this.PurchaseCancelled();
		}
		else
		{
			this.PurchaseFailed();
		}
	}

	/// <summary>
	/// Final step, run after the server acknowledges a result report. For type 1 items the amount
	/// is added to local gold: 500 gold plus a 100 gold item gives 600. The server's cash total
	/// then replaces local cash for any type.
	/// </summary>
	private void OnSuccess()
	{
		if (!this._begin)
		{
			return;
		}
		this._begin = false;
		this._curState = BuyAndroidSeq.State.Success;
		NetworkFacade.Instance.CloseSession(this._network_desc.ServerId);
		// Removes the wait popup; if nothing was bought, the run ends here with no further
		// message.
		PopupUIGroup._instance.End();
		if (this._isPurchaseSucceeded)
		{
			if (this._itemType == 1)
			{
				SaveData.SetGold(SaveData.GetGold() + this._itemAmount);
			}
			SaveData.SetCash(this._recvCash);
			if (this._itemType == 1)
			{
				string stringMessage = string.Format(StringTable._instance.GetItem(StringTable.StringId.POPUP_MESSAGE_IAP_GOLD_WAS_PAID), this._itemAmount);
				PopupUIGroup.PopupArgs args = new PopupUIGroup.PopupArgs();
				args.funcClose = delegate
				{
				};
				args.stringIdTitle = StringTable.StringId.POPUP_TITLE_IAP_GOLD_WAS_PAID;
				args.stringMessage = stringMessage;
				PopupUIGroup._instance.Begin(args);
			}
			else
			{
				string stringMessage = string.Format(StringTable._instance.GetItem(StringTable.StringId.POPUP_MESSAGE_IAP_CASH_WAS_PAID), this._itemAmount);
				PopupUIGroup.PopupArgs args = new PopupUIGroup.PopupArgs();
				args.funcClose = delegate
				{
				};
				args.stringIdTitle = StringTable.StringId.POPUP_TITLE_IAP_CASH_WAS_PAID;
				args.stringMessage = stringMessage;
				PopupUIGroup._instance.Begin(args);
			}
			CologBinding.BUY_INAPP(this._itemName);
		}
	}

	/// <summary>
	/// Shows a Yes/No error popup. Yes reruns Begin with the same item; No exits, killing the
	/// process when the ralratia setting is enabled and otherwise calling Application.Quit. The
	/// session is closed afterwards, and because _begin is already false, callbacks it raises add
	/// no popups.
	/// </summary>
	private void OnFailed()
	{
		if (!this._begin)
		{
			return;
		}
		this._begin = false;
		this._curState = BuyAndroidSeq.State.Failed;
		PopupUIGroup.PopupArgs args = new PopupUIGroup.PopupArgs();
		args.funcYes = delegate
		{
			this.Begin();
		};
		args.funcNo = delegate
		{
			if (Setting.instance.GetBoolValue("/setting/ralratia/enabled"))
			{
				System.Diagnostics.Process.GetCurrentProcess().Kill();
			}
			else
			{
				Application.Quit();
			}
		};
		args.stringIdTitle = StringTable.StringId.POPUP_TITLE_VC_ERROR;
		args.stringIdMessage = StringTable.StringId.POPUP_MESSAGE_VC_ERROR;
		PopupUIGroup._instance.Begin(args);
		NetworkFacade.Instance.CloseSession(this._network_desc.ServerId);
	}

	/// <summary>
	/// First step once connected: sends the connect packet from NetEventHandler, and its SC_CONNECT
	/// answer triggers the buy request.
	/// </summary>
	private void OnSessionOpen(IPEndPoint remote_addr)
	{
		this._curState = BuyAndroidSeq.State.Connected;
		Debug.Log("OnSessionOpen");
		NetworkFacade.Instance.Send(this._network_desc.ServerId, NetEventHandler._instance.Create_PG_CS_CONNECT());
	}

	/// <summary>
	/// Any error, failed connect or disconnect ends the run through OnFailed; after the run has
	/// ended, these handlers only change _curState.
	/// </summary>
	public void OnErrorException(Exception exception)
	{
		this._curState = BuyAndroidSeq.State.Error;
		Debug.Log(string.Format("exception : {0}", exception));
		this.OnFailed();
	}

	public void OnConnectFailed(IPEndPoint remote_addr, SocketException exception)
	{
		this._curState = BuyAndroidSeq.State.Error;
		Debug.Log("OnConnectFailed");
		this.OnFailed();
	}

	private void OnDisconnect(IPEndPoint remote_addr)
	{
		this._curState = BuyAndroidSeq.State.Disconnected;
		Debug.Log("OnDisconnect");
		this.OnFailed();
	}

	/// <summary>
	/// The answer's ack and balances are not checked; its arrival alone sends the buy request.
	/// lvStage and curSlot are fixed at "0" and 0. itemType is cast to byte, so a value of 256
	/// would go out as 0.
	/// </summary>
	private void OnReceive_SC_CONNECT(PG_SC_CONNECT packet)
	{
		this._curState = BuyAndroidSeq.State.CS_CONNECT;
		Debug.Log("OnReceive_SC_CONNECT");
		PG_CS_BUY_ITEM_ANDROID_REQUEST_V4 request = new PG_CS_BUY_ITEM_ANDROID_REQUEST_V4();
		request.itemType = (byte)this._itemType;
		request.itemName = this._itemName;
		request.itemPaycode = this._itemPaycode;
		request.itemPrice = this._itemPrice;
		request.itemAmount = this._itemAmount;
		request.lvStage = "0";
		request.curSlot = 0;
		NetworkFacade.Instance.Send(this._network_desc.ServerId, request);
	}

	private void OnReceive_SC_BUY_ITEM_ANDROID_REQUEST_V4(PG_SC_BUY_ITEM_ANDROID_REQUEST_V4 packet)
	{
		this._curState = BuyAndroidSeq.State.CS_BUY_ITEM_ANDROID_REQUEST_V4;
		Debug.Log("OnReceive_SC_BUY_ITEM_ANDROID_REQUEST_V4");
		// ack is a byte; the sbyte cast turns 255 into -1 so it compares against ACK's signed
		// codes, while 1 stays 1.
		if ((sbyte)packet.ack != ACK.ACK_OK)
		{
			this.OnFailed();
			return;
		}
		// The temp key holds this buy's sequence number until the store answers. PurchaseSucceeded
		// copies it to the committed key, while cancel and failure reports read it directly.
		PlayerPrefsX.SetInt("RALRATIA_BUY_SEQ_TEMP", packet.buySeq);
		bool boolValue = Setting.instance.GetBoolValue("/setting/iap/simulation");
		// On Windows builds, or with the simulation setting on, no store is called and the
		// purchase counts as made at once.
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || boolValue)
		{
			this.PurchaseSucceeded();
		}
		else
		{
			PopupUIGroup.PopupArgs args = new PopupUIGroup.PopupArgs();
			args.stringTitle = StringTable._instance.GetItem(StringTable.StringId.POPUP_TITLE_VC_WAIT) + " 2/3";
			args.stringIdMessage = StringTable.StringId.POPUP_MESSAGE_VC_WAIT;
			PopupUIGroup._instance.Begin(args);
			// version_name picks the store path. The two GOOGLEFREE names query the inventory
			// through GoogleIAB, the four SKT names call a method on the Unity activity, and any
			// other name calls nothing here.
			string stringValue = Setting.instance.GetStringValue("/setting/version_name");
			switch (stringValue)
			{
			case "GOOGLEFREE":
			case "GOOGLEFREE_QA":
			{
				string[] products = new string[]
				{
					this._itemPaycode
				};
				GoogleIAB.queryInventory(products);
				break;
			}
			default:
				switch (stringValue)
				{
				case "SKTFREE":
				case "SKTFREE_QA":
				case "SKTPAID":
				case "SKTPAID_QA":
				{
					// Fetches the current Unity activity and calls its SKT_InAPP method with the
					// pay code; both Java handles are disposed in finally blocks even if the call
					// throws.
					AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					try
					{
						AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
						try
						{
							androidJavaObject.Call("SKT_InAPP", new object[]
							{
								this._itemPaycode
							});
						}
						finally
						{
							if (androidJavaObject != null)
							{
								((IDisposable)androidJavaObject).Dispose();
							}
						}
					}
					finally
					{
						if (androidJavaClass != null)
						{
							((IDisposable)androidJavaClass).Dispose();
						}
					}
					break;
				}
				}
				break;
			}
		}
	}

	/// <summary>
	/// The server's answer to the result report. On OK it copies the balances, clears the committed
	/// sequence key and ends in OnSuccess; any other ack ends in OnFailed.
	/// </summary>
	private void OnReceive_SC_BUY_ITEM_ANDROID_RESULT_V4(PG_SC_BUY_ITEM_ANDROID_RESULT_V4 packet)
	{
		this._curState = BuyAndroidSeq.State.CS_BUY_ITEM_ANDROID_RESULT_V4;
		Debug.Log("OnReceive_SC_BUY_ITEM_ANDROID_RESULT_V4");
		if ((sbyte)packet.ack != ACK.ACK_OK)
		{
			this.OnFailed();
		}
		else
		{
			this._recvCash = packet.curCash1;
			this._recvGold = packet.curCash2;
			Debug.Log("Cash1 " + packet.curCash1 + " Cash2 " + packet.curCash2);
			// With this reset, the committed key is non-zero only between a reported store success
			// and the server's OK.
			PlayerPrefsX.SetInt("RALRATIA_BUY_SEQ", 0);
			this.OnSuccess();
		}
	}

	/// <summary>
	/// Reports a store success: shows the 3/3 wait popup, marks success for OnSuccess, and commits
	/// the temp sequence number before sending result 1 with it. For example, temp 42 is committed
	/// as 42 and sent as buySeq 42. A missing temp key gives 0.
	/// </summary>
	public void PurchaseSucceeded()
	{
		PopupUIGroup.PopupArgs args = new PopupUIGroup.PopupArgs();
		args.stringTitle = StringTable._instance.GetItem(StringTable.StringId.POPUP_TITLE_VC_WAIT) + " 3/3";
		args.stringIdMessage = StringTable.StringId.POPUP_MESSAGE_VC_WAIT;
		PopupUIGroup._instance.Begin(args);
		this._isPurchaseSucceeded = true;
		PlayerPrefsX.SetInt("RALRATIA_BUY_SEQ", PlayerPrefsX.GetInt("RALRATIA_BUY_SEQ_TEMP", 0));
		PG_CS_BUY_ITEM_ANDROID_RESULT_V4 result = new PG_CS_BUY_ITEM_ANDROID_RESULT_V4();
		result.buySeq = PlayerPrefsX.GetInt("RALRATIA_BUY_SEQ", 0);
		result.result = 1;
		result.errCode = 0;
		result.subErrCode = 0;
		NetworkFacade.Instance.Send(this._network_desc.ServerId, result);
	}

	/// <summary>
	/// Reports a user cancel as result 0, errCode 1, with the temp sequence number. The committed
	/// key is left alone and _isPurchaseSucceeded stays false, so the server's OK answer grants
	/// nothing.
	/// </summary>
	public void PurchaseCancelled()
	{
		PG_CS_BUY_ITEM_ANDROID_RESULT_V4 result = new PG_CS_BUY_ITEM_ANDROID_RESULT_V4();
		result.buySeq = PlayerPrefsX.GetInt("RALRATIA_BUY_SEQ_TEMP", 0);
		result.result = 0;
		result.errCode = 1;
		result.subErrCode = 0;
		NetworkFacade.Instance.Send(this._network_desc.ServerId, result);
	}

	/// <summary>
	/// Like the cancel report, but with errCode 2, for any store failure other than a cancel,
	/// including a failed inventory lookup.
	/// </summary>
	public void PurchaseFailed()
	{
		PG_CS_BUY_ITEM_ANDROID_RESULT_V4 result = new PG_CS_BUY_ITEM_ANDROID_RESULT_V4();
		result.buySeq = PlayerPrefsX.GetInt("RALRATIA_BUY_SEQ_TEMP", 0);
		result.result = 0;
		result.errCode = 2;
		result.subErrCode = 0;
		NetworkFacade.Instance.Send(this._network_desc.ServerId, result);
	}
}
