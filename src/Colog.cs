/*
 * Records analytics events in PlayerPrefs and sends them to a server in encrypted batches.
 * CologBinding builds each game event's parameters from save data and stage state and hands them
 * to CologEventHandler.instance. The handler stores each event as a JSON line under a numbered
 * key. A repeating SendEvents call joins the stored lines into one batch and keeps a copy until
 * the server answers "1", resending that copy on later ticks otherwise. Init must run before the
 * first send, and a handler must have woken before any CologBinding call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using JalraZo.Security;

public static class CologBinding{
	/// <summary>
	/// 클라이언트 실행시 발생하는 이벤트
	/// </summary>
	public static void CLIENT_LAUNCH(){
		// Defaults to true when the key was never saved and is cleared right after, so only the
		// first call ever reports TRUE.
		bool firstLaunch = PlayerPrefsX.GetBool("FIRST_CLIENT_LAUNCH", true);
		
		PlayerPrefsX.SetBool("FIRST_CLIENT_LAUNCH", false);
		Dictionary<string, string> param = new Dictionary<string, string>();
		param.Add("GOLD", SaveData.GetGold().ToString());
		param.Add("STAR", SaveData.GetCash().ToString());
		param.Add("STAGE", (SaveData.GetCurStage()).ToString());
		param.Add("FIRST_START", firstLaunch?"TRUE":"FALSE");
		CologEventHandler.instance.Event("CLIENT_LAUNCH", param);
	}
	
	public static void STAGE_START(){
		#region COUNT_STAGE_START
		{
			// Starts at -1 when the key is missing, so the first increment stores 0; after three
			// calls the stored value is 2.
			PlayerPrefsX.SetInt("COUNT_STAGE_START", PlayerPrefsX.GetInt("COUNT_STAGE_START", -1)+1);
		}
		#endregion
		
		Dictionary<string, string> param = new Dictionary<string, string>();
		// RETRY is the counter just stored, so the first stage start on a fresh install reports 0.
		int retry = PlayerPrefsX.GetInt("COUNT_STAGE_START");
		param.Add("RETRY", retry.ToString());
		param.Add("STAGE", (SaveData.GetCurStage()).ToString());
		param.Add("GOLD", SaveData.GetGold().ToString());
		param.Add("STAR", SaveData.GetCash().ToString());
		CologEventHandler.instance.Event("STAGE_START", param);
	}
	
	/// <summary>
	/// 스테이지 끝났을때
	/// </summary>
	/// <param name="result">승리시 "WIN", 패배시 "LOSS"</param>
	public static void STAGE_RESULT(string result/*=WIN/LOSS*/){
		#region COUNT_STAGE_START
		{
			// Uses the same COUNT_STAGE_START key as STAGE_START, so the stored count rises on
			// both calls.
			PlayerPrefsX.SetInt("COUNT_STAGE_START", PlayerPrefsX.GetInt("COUNT_STAGE_START", -1)+1);
		}
		#endregion
		
		Dictionary<string, string> param = new Dictionary<string, string>();
		param.Add("STAGE_RESULT", result);
		param.Add("BULLET", Weapon.GetAverageMpRatePercent().ToString());
		param.Add("PROGRESSION", (Stage._instance.curStageIndex).ToString());
		param.Add("CASTLE_HP", Mathf.RoundToInt(Castle._instance.curHp).ToString());
		param.Add("CHAMPION", Stage._instance.isChampionStage?"1":"0");
		
		param.Add("MAGIC1", SaveData.GetConsumeSlot(1).ToString());
		param.Add("MAGIC2", SaveData.GetConsumeSlot(2).ToString());
		param.Add("MAGIC3", SaveData.GetConsumeSlot(3).ToString());
		
		param.Add("WEAPON1", SaveData.GetWeaponSlot(1).ToString());
		param.Add("WEAPON2", SaveData.GetWeaponSlot(2).ToString());
		param.Add("WEAPON3", SaveData.GetWeaponSlot(3).ToString());
		
		// Reads the first three entries of Magic._instances, so at least three must exist when
		// this runs.
		param.Add("MAGIC_USE_COUNT1", Magic._instances[0].useCount.ToString());
		param.Add("MAGIC_USE_COUNT2", Magic._instances[1].useCount.ToString());
		param.Add("MAGIC_USE_COUNT3", Magic._instances[2].useCount.ToString());
		
		param.Add("WEAPON_CHANGE_COUNT", SelectWeaponButtonHelper.useCount.ToString());
		CologEventHandler.instance.Event("STAGE_RESULT", param);
	}
	
	public static void BUY_ITEM(/*1=무기1, 2=무기2, 3=무기3, 4=매직1, 5=매직2, 6=매직3*/ int itemID){
		Dictionary<string, string> param = new Dictionary<string, string>();
		param.Add("ITEM", itemID.ToString());
		param.Add("STAGE", (SaveData.GetCurStage()).ToString());
		param.Add("GOLD", SaveData.GetGold().ToString());
		param.Add("STAR", SaveData.GetCash().ToString());
		CologEventHandler.instance.Event("BUY_ITEM", param);
	}
	
	public static void ITEM_UPGRADE(/*1=무기1, 2=무기2, 3=무기3, 4=매직1, 5=매직2, 6=매직3*/int itemID, string upgradeType, int upgradeLevel){
		Dictionary<string, string> param = new Dictionary<string, string>();
		param.Add("ITEM", itemID.ToString());
		param.Add("UPGRADE_TYPE", upgradeType);
		param.Add("STAGE", (SaveData.GetCurStage()).ToString());
		param.Add("GOLD", SaveData.GetGold().ToString());
		param.Add("STAR", SaveData.GetCash().ToString());
		param.Add("UPGRADE_LEVEL", upgradeLevel.ToString());
		CologEventHandler.instance.Event("ITEM_UPGRADE", param);
	}
	
	public static void BUY_INAPP(/*구매한 인앱IP*/ string iapID){
		// Read before being cleared, so FIRST_BUY is TRUE only for the first purchase reported.
		bool firstBuy = PlayerPrefsX.GetBool("FIRST_BUY_INAPP", true);
		
		PlayerPrefsX.SetBool("FIRST_BUY_INAPP", false);
		Dictionary<string, string> param = new Dictionary<string, string>();
		param.Add("IAP_ID", iapID);
		param.Add("STAGE", (SaveData.GetCurStage()).ToString());
		param.Add("GOLD", SaveData.GetGold().ToString());
		param.Add("STAR", SaveData.GetCash().ToString());
		param.Add("FIRST_BUY", firstBuy?"TRUE":"FALSE");
		CologEventHandler.instance.Event("BUY_INAPP", param);
	}
}

public class CologEventHandler: MonoBehaviour{
	#region Inspector Properties
	/// <summary>
	/// Set in Awake; CologBinding reaches the handler only through this, so the last instance to
	/// wake is the one used.
	/// </summary>
	public static CologEventHandler instance;
	
	public bool _debugMode = false;
	#endregion
	
	protected WWW2 _www;
	protected AESCipher _aesCipher;
	/// <summary>
	/// The interval second for sending events to server
	/// </summary>
	public float _sendServerInterval = 10f;
	/// <summary>
	/// PushEvent drops new events once this many are stored and unsent.
	/// </summary>
	public int _eventLimitCount = 5000;
	protected int _protocolVersion = 2;
	/// <summary>
	/// Maps an event name to the UTC tick count of its _BEGIN event until the matching
	/// EndTimedEvent.
	/// </summary>
	protected Dictionary<string, long> _beginTimedEvents = new Dictionary<string, long>();
	protected string _cologServerAddress = string.Empty;
	protected string _gameId = string.Empty;
	protected string _versionName = string.Empty;
	protected string _bundleVersion = string.Empty;
	
	public void Init(string cologServerAddress, string gameId, string versionName, string bundleVersion)
	{
		_cologServerAddress = cologServerAddress;
		_gameId = gameId;
		_versionName = versionName;
		_bundleVersion = bundleVersion;

		_aesCipher = new AESCipher("YOUR_COLOG_AES_KEY", "YOUR_COLOG_AES_IV");
	}
	
	public void Event(string eventName, Dictionary<string, string> parameters)
	{
		PushEvent(eventName, parameters);
	}
	
	public void BeginTimedEvent(string eventName, Dictionary<string, string> parameters)
	{
		// The _BEGIN event is stored even when one with this name is still open; the old start
		// time is then replaced.
		long startTicks = PushEvent(eventName+"_BEGIN", parameters);
		long tempVal;
		if(_beginTimedEvents.TryGetValue(eventName, out tempVal))
		{
			if(_debugMode) Debug.Log("Colog warning : 종료되지 않은 이벤트를 다시 시작했습니다. EventName=["+eventName+"]");
			_beginTimedEvents.Remove(eventName);
		}
		_beginTimedEvents.Add(eventName, startTicks);
	}
	
	public void EndTimedEvent(string eventName, Dictionary<string, string> parameters)
	{
		long beginTick;
		// An end with no matching begin is dropped without storing anything.
		if(!_beginTimedEvents.TryGetValue(eventName, out beginTick)) return;
		_beginTimedEvents.Remove(eventName);
		
		Dictionary<string, string> lastParam = new Dictionary<string, string>();
		foreach(var iter in parameters)
		{
			lastParam.Add(iter.Key, iter.Value);
		}
		// Dictionary.Add throws if parameters already holds a BEGIN_TICKS key.
		lastParam.Add("BEGIN_TICKS", beginTick.ToString());
		PushEvent(eventName+"_END", lastParam);
	}
	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		// The first send comes after one interval, then one every interval; with the default of
		// 10, sends run at 10 s, 20 s, 30 s and so on.
		InvokeRepeating("SendEvents", _sendServerInterval, _sendServerInterval);
	}
	
	/// <summary>
	/// Each call does one step only: finish checking the request in flight, resend a pending batch,
	/// or build a new batch. No more than one request is ever open at once.
	/// </summary>
	public void SendEvents()
	{
		if(null != _www)
		{
			// A request still in progress makes this tick do nothing.
			if(!_www.isDone) return;
			string result = System.Text.Encoding.UTF8.GetString(_www.bytes).Trim();
			// Only a body of exactly "1" after trimming clears the pending batch. Any other answer
			// keeps it for the resend branch on the next tick.
			if(result == "1")
			{
				if(_debugMode) Debug.Log("COLOG 전송에 성공하였습니다.");
				PlayerPrefs.DeleteKey("COCOLOG_SENDING");
			}
			else
			{
				if(_debugMode) Debug.Log("COLOG 전송에 실패하였습니다. RESULT="+result);
			}
			_www = null;
			return;
		}
		
		// A kept batch is sent again before any newer events are batched, so batches go out in the
		// order they were built.
		if(PlayerPrefs.HasKey("COCOLOG_SENDING"))
		{
			// Kept as plain JSON and encrypted anew on each attempt.
			string json = PlayerPrefs.GetString("COCOLOG_SENDING");
			
			string encrypted = _aesCipher.Encrypt(json);
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(encrypted);
			_www = new WWW2(_cologServerAddress+_protocolVersion.ToString()+"?legnth="+(bytes.Length), bytes);
			if(_debugMode) Debug.Log("COLOG 전송을 다시 시작습니다. url="+_www.url);
			return;
		}
		
		int count = PlayerPrefs.GetInt("COCOLOG_COUNT", 0);
		// Nothing stored means nothing to send.
		if(count < 1) return;
		
		// Built by hand: each stored event is already a JSON object, and they are joined with
		// commas, the last one without.
		string batchJson = "{\n";
		/*[--------Header--------]*/
		batchJson += string.Format("\t\"PROTOCOL_VER\":\"{0}\",\n", _protocolVersion);
		batchJson += string.Format("\t\"VER_NAME\":\"{0}\",\n", _versionName);
		batchJson += string.Format("\t\"UUID\":\"{0}\",\n", SystemInfo2.uuid);
		batchJson += string.Format("\t\"GAME_ID\":\"{0}\",\n", _gameId);
		batchJson += string.Format("\t\"BUNDLE_VERSION\":\"{0}\",\n", _bundleVersion);
		/*[--------Header--------]*/
		/*[--------Event--------]*/
		batchJson += "\t\"EVENTS\":[\n";
		for(int i=0;i<count;++i)
		{
			batchJson += "\t\t";
			batchJson += PlayerPrefs.GetString("COCOLOG_"+i);
			// With count 3, events 0 and 1 end in a comma and event 2 closes the list.
			if(i == count-1)
				batchJson += "\n";
			else
				batchJson += ",\n";
		}
		batchJson += "\t]\n}";
		/*[--------Event--------]*/
		if(_debugMode) Debug.Log(batchJson);
		
		// Saved before the request starts, so a failed send can be retried from this copy.
		PlayerPrefs.SetString("COCOLOG_SENDING", batchJson);
		string encryptedBatch = _aesCipher.Encrypt(batchJson);
		byte[] batchBytes = System.Text.Encoding.UTF8.GetBytes(encryptedBatch);
		_www = new WWW2(_cologServerAddress+_protocolVersion.ToString()+"?legnth="+(batchBytes.Length), batchBytes);
		if(_debugMode) Debug.Log("COLOG 전송을 시작습니다. url="+_www.url);
		
		// The per-event keys are cleared as soon as the batch is taken, so new events are stored
		// from index 0 while this batch is in flight.
		for(int i=0;i<count;++i)
		{
			string key = "COCOLOG_"+i;
			if(PlayerPrefs.HasKey(key))
			{
				PlayerPrefs.DeleteKey(key);
			}
		}
		PlayerPrefs.SetInt("COCOLOG_COUNT", 0);
	}
	
	private long PushEvent(string eventName, Dictionary<string, string> parameters)
	{
		// The same tick value is written into the event and returned, and BeginTimedEvent keeps it
		// as the start time.
		long ticks = System.DateTime.UtcNow.Ticks;
		Dictionary<string, string> newDict = new Dictionary<string, string>();
		//-----------------------------
		// Append header
		//-----------------------------
		newDict.Add("EVENT", eventName);
		newDict.Add("TICKS", ticks.ToString());
		//-----------------------------
		// Append parameters
		//-----------------------------
		foreach(var item in parameters)
		{
			// A parameter named EVENT or TICKS makes Add throw, since those keys are already
			// present.
			newDict.Add(item.Key, item.Value);
		}
		
		string json = newDict.toJson();
		if(_debugMode) Debug.Log("PushEvent json=["+json+"]");
		int count = PlayerPrefs.GetInt("COCOLOG_COUNT", 0);
		// With the default limit of 5000, indexes 0 to 4999 can be filled; the next event is
		// dropped rather than written over an old one.
		if(count < _eventLimitCount)
		{
			PlayerPrefs.SetString("COCOLOG_"+count, json);
			PlayerPrefs.SetInt("COCOLOG_COUNT", count+1);
		}
		else
		{
			if(_debugMode) Debug.Log("COLOG 쌓여있는 로그가 너무 많습니다. 무시되었습니다.");
		}
		return ticks;
	}
}
