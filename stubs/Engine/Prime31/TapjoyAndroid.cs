// Stand-in for the TapjoyAndroid plugin (Tapjoy offers): records and logs its start.
using UnityEngine;

public class TapjoyAndroid
{
    public static string appId;

    public static void init(string appId, string secretKey, bool enableLogging)
    {
        TapjoyAndroid.appId = appId;
        Debug.Log("TapjoyAndroid.init " + appId);
    }
}
