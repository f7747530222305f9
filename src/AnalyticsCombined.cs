/*
 * Sends analytics calls to Flurry, Mixpanel and AppsFlyer through one singleton. Awake stores the
 * Flurry and Mixpanel instances, so the Init and LogEventAll methods need Awake to have run first
 * or they hit null fields. InitAll starts the three services in turn. LogEventAll sends each event
 * to Flurry and Mixpanel, but not to AppsFlyer.
 */
using System.Collections.Generic;
using UnityEngine;
using Analytics;

public class AnalyticsCombined : MonoSingleton<AnalyticsCombined>
{
    IAnalytics flurry;
    Mixpanel mixpanel;

    // Use this for initialization
    void Awake()
    {
        flurry = Flurry.Instance;
        mixpanel = Mixpanel.Instance;
    }

    public void InitAll(string appsflyerDevKey, string appID, string mixPanelToken, string mixPanelDistinctID, string iosKey, string androidKey, bool initRegisterDevicePush)
    {
        InitFlurry(iosKey, androidKey);
        InitMixPanel(mixPanelToken, mixPanelDistinctID, initRegisterDevicePush);
        InitAppsflyer(appsflyerDevKey, appID);
    }
    public void InitFlurry(string iosKey, string androidKey)
    {
        flurry.StartSession(iosKey, androidKey);
    }

    public void InitMixPanel(string mixPanelToken,string mixPanelDistinctID, bool initRegisterDeviceForPush)
    {
        mixpanel.Init(mixPanelToken, mixPanelDistinctID, initRegisterDeviceForPush);

        // The token is checked only after Init. A null or empty token just logs an error and setup
        // continues.
        Assert(!string.IsNullOrEmpty(mixpanel.Token), "Wrong MixPanel token!", this);
    }

    public void InitAppsflyer(string devKey, string appID)
    {
        AppsFlyer.setAppsFlyerKey(devKey);
        AppsFlyer.setAppID(appID);
        AppsFlyer.setIsSandbox(false);
        MyAppsFlyer.setCustomerUserID(SystemInfo.deviceUniqueIdentifier);
    }

    public void LogEventAll(string eventName)
    {
        flurry.LogEvent(eventName);
        mixpanel.SendEvent(eventName);
    }

    public void LogEventAll(string eventName, Dictionary<string, string> eventParameters)
    {
        flurry.LogEvent(eventName, eventParameters);
        // Mixpanel takes object values, so the string pairs are copied into a new dictionary. A
        // null eventParameters throws at the Keys access below.
        var newEventParameters = new Dictionary<string, object>();
        foreach (var key in eventParameters.Keys)
            newEventParameters.Add(key, eventParameters[key]);
        
        mixpanel.SendEvent(eventName, newEventParameters);
    }

    #region get functions
    public IAnalytics GetFlurry()
    {
        return flurry;
    }

    public Mixpanel GetMixpanel()
    {
        return mixpanel;
    }
    #endregion

    public void RegisterForPushLocalyticsAndMixpanel()
    {
    }

    #region asserts
    /// <summary>
    /// A failed condition is only logged, with context as the Unity object tied to the message. No
    /// exception is raised, so the caller keeps running.
    /// </summary>
    void Assert(bool condition, string message, Object context)
    {
        if (condition)
            return;

        Debug.LogError(message, context);
    }

    void AssertNotNull(object target, string message, Object context)
    {
        Assert(target != null, message, context);
    }
    #endregion
}
