// Stand-in for the Mixpanel plug-in: no service here, so each call is logged and what it was given is kept.
using System.Collections.Generic;
using UnityEngine;

public class Mixpanel : MonoSingleton<Mixpanel>
{
    public string Token { get; private set; }
    public string DistinctID { get; private set; }
    public bool RegisterForPush { get; private set; }
    // Each sent event with its properties (null when it had none), and each engage request.
    public readonly List<KeyValuePair<string, Dictionary<string, object>>> sentEvents = new List<KeyValuePair<string, Dictionary<string, object>>>();
    public readonly List<MixpanelEngage> sentEngages = new List<MixpanelEngage>();

    public void Init(string token, string distinctID, bool registerForPush)
    {
        Token = token;
        DistinctID = distinctID;
        RegisterForPush = registerForPush;
        Debug.Log("Mixpanel: Init " + token + " " + distinctID + " " + registerForPush);
    }

    public void SendEvent(string eventName)
    {
        SendEvent(eventName, null);
    }

    public void SendEvent(string eventName, Dictionary<string, object> properties)
    {
        Dictionary<string, object> kept = properties == null ? null : new Dictionary<string, object>(properties);
        sentEvents.Add(new KeyValuePair<string, Dictionary<string, object>>(eventName, kept));
        Debug.Log("Mixpanel: SendEvent " + eventName + Analytics.Flurry.Describe(kept));
    }

    public void SendEngage(MixpanelEngage engage)
    {
        sentEngages.Add(engage);
        Debug.Log("Mixpanel: SendEngage " + engage.Operation + " " + engage.Property + "=" + engage.Value);
    }
}

// A people-profile request: set a property of the user's profile, and so on.
public class MixpanelEngage
{
    public enum MIXPANEL_ENGAGE_OP { SET, SET_ONCE, ADD, APPEND, UNSET, DELETE }

    public MIXPANEL_ENGAGE_OP Operation { get; private set; }
    public string Property { get; private set; }
    public object Value { get; private set; }

    public MixpanelEngage(MIXPANEL_ENGAGE_OP operation, string property, object value)
    {
        Operation = operation;
        Property = property;
        Value = value;
    }
}
