// Stand-in for the AppsFlyer plug-in: no service here, so each call is logged and what it was given is kept.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    public static string AppsFlyerKey, AppID, CustomerUserID, CurrencyCode;
    public static bool IsSandbox;
    public static int AppLaunchCount;
    // Each tracked event with its value.
    public static readonly List<KeyValuePair<string, string>> TrackedEvents = new List<KeyValuePair<string, string>>();

    public static void setAppsFlyerKey(string key) { AppsFlyerKey = key; Debug.Log("AppsFlyer: setAppsFlyerKey " + key); }
    public static void setAppID(string appID) { AppID = appID; Debug.Log("AppsFlyer: setAppID " + appID); }
    public static void setIsSandbox(bool isSandbox) { IsSandbox = isSandbox; Debug.Log("AppsFlyer: setIsSandbox " + isSandbox); }
    public static void setCustomerUserID(string id) { CustomerUserID = id; Debug.Log("AppsFlyer: setCustomerUserID " + id); }
    public static void setCurrencyCode(string code) { CurrencyCode = code; Debug.Log("AppsFlyer: setCurrencyCode " + code); }
    public static void trackAppLaunch() { AppLaunchCount++; Debug.Log("AppsFlyer: trackAppLaunch"); }

    public static void trackEvent(string eventName, string eventValue)
    {
        TrackedEvents.Add(new KeyValuePair<string, string>(eventName, eventValue));
        Debug.Log("AppsFlyer: trackEvent " + eventName + " " + eventValue);
    }
}
