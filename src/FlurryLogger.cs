/*
 * Logs game analytics to Flurry through FlurryAndroid. StartSession opens a session with the API
 * key from the Setting store, each On_ method builds an event name and a string-to-string
 * parameter dictionary and sends them, and EndSession closes the session. Most events carry the
 * current stage from Stage._instance, so that instance must exist before they are called. Each
 * event is also echoed to the Unity log.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryLogger 
{
    #region PackageFunction
    public static void StartSession()
    {
        // The key is read from "/setting/flurry/api_key" and passed straight to the Android plugin
        // through startSession.
        startSession(Setting.instance.GetStringValue("/setting/flurry/api_key"));
    }

    public static void EndSession()
    {
        endSession();
    }
    #endregion

    #region User Event
    public static void On_SIGN_UP_LIVE()
    {
        // This class keeps no state, so each call logs a new event and the callers decide how
        // often any event fires.
        Dictionary<string, string> dict = new Dictionary<string, string>();
        // Dictionary.Add throws on a duplicate key, so each parameter name may appear only once
        // per event.
        dict.Add("STAGE", Stage._instance.curStageIndex.ToString());

        string eventName = "SIGN_UP_LIVE";
        logEventWithParameters(eventName, dict, false);
        Debug.Log("FlurryLogger " + eventName);
    }

    public static void On_USER_STAGE(string shotRank, string castleRank)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("STAGE", Stage._instance.curStageIndex.ToString());
        dict.Add("SHOOT_RANK", shotRank);
        // shotRank goes under SHOOT_RANK and castleRank under CATSLE_RANK. Keys are sent verbatim,
        // so renaming one changes the logged parameter name.
        dict.Add("CATSLE_RANK", castleRank);

        string eventName = "USER_STAGE";
        logEventWithParameters(eventName, dict, false);
        Debug.Log("FlurryLogger " + eventName);
    }

    public static void On_BUY_IAP_X(string iapID)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("STAGE", Stage._instance.curStageIndex.ToString());

        // The id is appended to the event name, so each product logs as its own event: iapID
        // "gem100" gives "BUY_IAP_gem100".
        string eventName = "BUY_IAP_" + iapID;
        logEventWithParameters(eventName, dict, false);
        Debug.Log("FlurryLogger " + eventName);
    }

    public static void On_FIRST_USE_GOLD(string action)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("STAGE", Stage._instance.curStageIndex.ToString());
        // The FIRST_ events keep one fixed name and put the action in a USE parameter, while the
        // matching _X events fold the action into the name instead.
        dict.Add("USE", action);

        string eventName = "FIRST_USE_GOLD";
        logEventWithParameters(eventName, dict, false);
        Debug.Log("FlurryLogger " + eventName);
    }

    public static void On_USE_GOLD_X(string action)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("STAGE", Stage._instance.curStageIndex.ToString());

        string eventName = "USE_GOLD_" + action;
        logEventWithParameters(eventName, dict, false);
        Debug.Log("FlurryLogger " + eventName);
    }

    public static void On_FIRST_USE_STAR(string action)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("STAGE", Stage._instance.curStageIndex.ToString());
        dict.Add("USE", action);

        string eventName = "FIRST_USE_STAR";
        logEventWithParameters(eventName, dict, false);
        Debug.Log("FlurryLogger " + eventName);
    }

    public static void On_USE_STAR_X(string action)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("STAGE", Stage._instance.curStageIndex.ToString());

        string eventName = "USE_STAR_" + action;
        logEventWithParameters(eventName, dict, false);
        Debug.Log("FlurryLogger " + eventName);
    }

    public static void On_BUY_ARMOR_X(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("STAGE", Stage._instance.curStageIndex.ToString());

        // An int id is concatenated as its decimal text, so id 5 logs "BUY_ARMOR_5".
        string eventName = "BUY_ARMOR_" + id;
        logEventWithParameters(eventName, dict, false);
        Debug.Log("FlurryLogger " + eventName);
    }

    public static void On_BUY_WEAPON_X(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("STAGE", Stage._instance.curStageIndex.ToString());

        string eventName = "BUY_WEAPON_" + id;
        logEventWithParameters(eventName, dict, false);
        Debug.Log("FlurryLogger " + eventName);
    }

    public static void On_UPGRADE_WEAPON_X(int id, string type, int level)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        // The upgrade events send only TYPE and LEVEL and never read Stage._instance.
        dict.Add("TYPE", type);
        dict.Add("LEVEL", level.ToString());

        string eventName = "UPGRADE_WEAPON_" + id;
        logEventWithParameters(eventName , dict, false);
        Debug.Log("FlurryLogger " + eventName);
    }

    public static void On_UPGRADE_ARMOR_X(int id, string type, int level)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("TYPE", type);
        dict.Add("LEVEL", level.ToString());

        string eventName = "UPGRADE_ARMOR_" + id;
        logEventWithParameters(eventName, dict, false);
        Debug.Log("FlurryLogger " + eventName);
    }

    public static void On_UPGRADE_CASTLE_X(int id, string type, int level)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("TYPE", type);
        dict.Add("LEVEL", level.ToString());

        string eventName = "UPGRADE_CASTLE_" + id;
        logEventWithParameters(eventName, dict, false);
        Debug.Log("FlurryLogger " + eventName);
    }

    public static void On_USE_WEAPON_X(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("STAGE", Stage._instance.curStageIndex.ToString());

        string eventName = "USE_WEAPON_" + id;
        logEventWithParameters(eventName, dict, false);
		Debug.Log("FlurryLogger " + eventName);
    }
    
    public static void On_USE_SKILL_X(int id)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("STAGE", Stage._instance.curStageIndex.ToString());

        string eventName = "USE_SKILL_" + id;
        logEventWithParameters(eventName, dict, false);
		Debug.Log("FlurryLogger " + eventName);
    }
    #endregion

    #region UtilFunction
    /// <summary>
    /// Formats the parameters as "(key:value)" pairs joined by ", ". For example, STAGE=3 and USE=x
    /// gives "(STAGE:3), (USE:x)", and an empty dictionary yields an empty string.
    /// </summary>
    protected static string DictionaryToString(Dictionary<string, string> dict) {
        List<string> list = new List<string>();
        foreach (KeyValuePair<string, string> kvp in dict) {
            list.Add(string.Format("({0}:{1})", kvp.Key, kvp.Value));
        }

        return string.Join(", ", list.ToArray());
    }
    #endregion

    #region FlurryAndroid
    /// <summary>
    /// Within this class, only the methods below call FlurryAndroid, and every event method above
    /// reaches it through logEventWithParameters.
    /// </summary>
    protected static void startSession(string apiKey) {
        FlurryAndroid.onStartSession(apiKey);
    }

    protected static void endTimedEvent(string eventName) {
        FlurryAndroid.endTimedEvent(eventName);
    }

    protected static void logEvent(string eventName, bool isTimed) {
        FlurryAndroid.logEvent(eventName);
    }

    protected static void logEventWithParameters(string eventName, Dictionary<string, string> parameters, bool isTimed)
    {
        FlurryAndroid.logEvent(eventName, parameters);
    }

    /// <summary>
    /// Closes the session opened by startSession; EndSession is the public entry point to it.
    /// </summary>
    protected static void endSession() {
        FlurryAndroid.onEndSession();
    }
    #endregion
}
