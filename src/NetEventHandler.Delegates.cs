/*
 * Declares the server ids and the packet-handler signatures shared by the network sequences. Each
 * sequence casts a ServerType value to int to label its connection, and it wraps its packet
 * methods in these delegates when binding them to a reply packet type.
 */
using UnityEngine;
using System.Net.Sockets;
using JalraZo.Net;
using JalraZo.Buffer;
using CalveVan;

public partial class NetEventHandler : MonoBehaviour
{
	/// <summary>
	/// Each value is cast to int and used as a distinct server id for one sequence's connection.
	/// </summary>
	public enum ServerType : int
	{
		RALRATIA_REQUEST_VC,
		RALRATIA_UPDATE_VC,
		RALRATIA_BUY_ANDROID,
		RALRATIA_BUY_ITEM,
		RALRATIA_REQUEST_GIFT,
	}
	
	/// <summary>
	/// Handler signatures: a sequence wraps its method in one of these when calling PacketBind, so
	/// the delegate type must match the packet type it is bound to.
	/// </summary>
	public delegate void OnReceive_SC_BUY_ITEM_ANDROID_REQUEST_V4(PG_SC_BUY_ITEM_ANDROID_REQUEST_V4 packet);
	public delegate void OnReceive_SC_BUY_ITEM_ANDROID_RESULT_V4(PG_SC_BUY_ITEM_ANDROID_RESULT_V4 packet);
	public delegate void OnReceive_SC_BUY_ITEM_REG_V4(PG_SC_BUY_ITEM_REG_V4 packet);
	public delegate void OnReceive_SC_CASH_INCREASE_DECREASE(PG_SC_CASH_INCREASE_DECREASE packet);
	public delegate void OnReceive_SC_CONNECT(PG_SC_CONNECT packet);
	public delegate void OnReceive_SC_GET_EXCEPTION_MESSAGE(PG_SC_GET_EXCEPTION_MESSAGE packet);
	public delegate void OnReceive_SC_REQUEST_GIFT_V4(PG_SC_REQUEST_GIFT_V4 packet);
}
