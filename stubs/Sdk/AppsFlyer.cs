// Stand-in for the AppsFlyer SDK for Unity (global static class AppsFlyer): the calls
// TSAppEventTrackerController makes (not the real SDK; AppsFlyer is not contacted). Calls are
// recorded.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
        EngineHost.Record("appsflyer: key " + key);
    }

    public static void setCustomerUserID(string id)
    {
        EngineHost.Record("appsflyer: customer user id " + id);
    }

    public static void setAndroidIdData(string androidId)
    {
        EngineHost.Record("appsflyer: android id " + androidId);
    }

    public static void setAppID(string appId)
    {
        EngineHost.Record("appsflyer: app id " + appId);
    }

    public static void init(string devKey, string callbackObjectName)
    {
        EngineHost.Record("appsflyer: init " + devKey + " callbacks to " + callbackObjectName);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        string values = eventValues == null ? "" : string.Join(", ", eventValues.Select(p => p.Key + "=" + p.Value));
        EngineHost.Record("appsflyer: event " + eventName + (values.Length == 0 ? "" : " " + values));
    }
}
