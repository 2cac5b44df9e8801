// Stand-in for the AppsFlyer SDK for Unity: records the keys and the init call, and logs.
using UnityEngine;

public static class AppsFlyer
{
    public static string AppsFlyerKey { get; private set; }

    public static string AppID { get; private set; }

    public static string DevKey { get; private set; }

    public static string CallbackObjectName { get; private set; }

    public static void setAppsFlyerKey(string key)
    {
        AppsFlyerKey = key;
        Debug.Log("AppsFlyer.setAppsFlyerKey " + key);
    }

    public static void setAppID(string appID)
    {
        AppID = appID;
        Debug.Log("AppsFlyer.setAppID " + appID);
    }

    public static void init(string devKey, string callbackObjectName)
    {
        DevKey = devKey;
        CallbackObjectName = callbackObjectName;
        Debug.Log("AppsFlyer.init " + devKey + " " + callbackObjectName);
    }
}
