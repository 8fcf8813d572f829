// Stand-in for Prime31's FlurryAndroid (the Flurry analytics plugin): records the session and logs it and the events it is told.
using System.Collections.Generic;
using UnityEngine;

public class FlurryAndroid
{
    public static string sessionApiKey;

    public static void onStartSession(string apiKey)
    {
        sessionApiKey = apiKey;
        Debug.Log("FlurryAndroid.onStartSession");
    }

    public static void onEndSession()
    {
        sessionApiKey = null;
        Debug.Log("FlurryAndroid.onEndSession");
    }

    public static void logEvent(string eventName)
    {
        Debug.Log("FlurryAndroid.logEvent " + eventName);
    }

    public static void logEvent(string eventName, Dictionary<string, string> parameters)
    {
        var pairs = new List<string>();
        foreach (KeyValuePair<string, string> pair in parameters) pairs.Add(pair.Key + "=" + pair.Value);
        Debug.Log("FlurryAndroid.logEvent " + eventName + " " + string.Join(",", pairs.ToArray()));
    }

    public static void endTimedEvent(string eventName)
    {
        Debug.Log("FlurryAndroid.endTimedEvent " + eventName);
    }
}
