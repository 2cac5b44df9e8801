// Stand-in for the AppsFlyer SDK for Unity: the keys and the init call are only logged.
using UnityEngine;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
        Debug.Log("AppsFlyer.setAppsFlyerKey " + key);
    }

    public static void setAppID(string appID)
    {
        Debug.Log("AppsFlyer.setAppID " + appID);
    }

    public static void init(string devKey, string callbackObjectName)
    {
        Debug.Log("AppsFlyer.init " + devKey + " " + callbackObjectName);
    }
}
