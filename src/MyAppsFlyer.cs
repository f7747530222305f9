/*
 * Static pass-throughs to the AppsFlyer SDK that forward each call only when GameManager reports
 * the game is not running in the editor; in the editor every call does nothing.
 */
using UnityEngine;

public class MyAppsFlyer
{
    /// <summary>
    /// Requires GameManager.instance to exist before any call.
    /// </summary>
    public static void trackEvent (string eventName, string eventValue)
	{
        if (!GameManager.instance.isRunningOnEditor)
            AppsFlyer.trackEvent(eventName, eventValue);
	}
	
	public static void setCurrencyCode(string currencyCode)
	{
        if (!GameManager.instance.isRunningOnEditor)
           AppsFlyer.setCurrencyCode(currencyCode);
	}
	
	public static void setCustomerUserID (string customerUserID)
	{
        if (!GameManager.instance.isRunningOnEditor)
            AppsFlyer.setCustomerUserID(customerUserID);
	}
	
	public static void setAppsFlyerKey (string key)
	{
        if (!GameManager.instance.isRunningOnEditor)
            AppsFlyer.setAppsFlyerKey(key);
	}

	public static void trackAppLaunch ()
	{
        if (!GameManager.instance.isRunningOnEditor)
            AppsFlyer.trackAppLaunch();
	}

	public static void setAppID (string appleAppId)
	{
        if (!GameManager.instance.isRunningOnEditor)
            AppsFlyer.setAppID(appleAppId);
	}
}
