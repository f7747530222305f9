/*
 * Checks that one second of play from the start starts Flurry's session, sets Mixpanel's distinct
 * id to the device identifier and fills in an AppsFlyer key. It also checks that a single
 * GameLoaded event carrying that id reaches Flurry and Mixpanel, and that AppsFlyer records events
 * only after isRunningOnEditor is turned off.
 */
using System.Collections.Generic;
using Analytics;
using UnityEngine;
using Xunit;

public class AnalyticsTests : TestGame
{
    [Fact]
    public void TheBrandScreenStartsTheServicesAndEventsReachAppsFlyerOnlyOffTheEditor()
    {
        // The tracked events and the key are static, so they are reset first; otherwise leftovers
        // from an earlier run could satisfy the NotNull check or break the Single check.
        AppsFlyer.TrackedEvents.Clear();
        AppsFlyer.AppsFlyerKey = null;
        Do("wait 1");
        Assert.True(Flurry.Instance.sessionStarted);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, Mixpanel.Instance.DistinctID);
        Assert.NotNull(AppsFlyer.AppsFlyerKey);
        var loaded = new KeyValuePair<string, Dictionary<string, string>>("GameLoaded",
            new Dictionary<string, string> { { "Id", SystemInfo.deviceUniqueIdentifier } });
        Assert.Equal(loaded, Assert.Single(Flurry.Instance.loggedEvents));
        var sent = Assert.Single(Mixpanel.Instance.sentEvents);
        Assert.Equal("GameLoaded", sent.Key);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, sent.Value["Id"]);

        // This host is not an iPhone player, so the game counts as the editor and AppsFlyer gets no events.
        Assert.True(GameManager.instance.isRunningOnEditor);
        Assert.Empty(AppsFlyer.TrackedEvents);
        // Clearing the flag by hand lets the very next call through, which shows that the editor
        // check alone held the events back.
        GameManager.instance.isRunningOnEditor = false;
        MyAppsFlyer.trackEvent("Parental_Success", "1");
        Assert.Equal(new KeyValuePair<string, string>("Parental_Success", "1"), Assert.Single(AppsFlyer.TrackedEvents));
    }
}
