// Stand-in for the Flurry analytics plug-in: no service here, so each call is logged and what it was given is kept.
using System.Collections.Generic;
using UnityEngine;

namespace Analytics
{
    public interface IAnalytics
    {
        void StartSession(string iosApiKey, string androidApiKey);
        EventRecordStatus LogEvent(string eventName);
        EventRecordStatus LogEvent(string eventName, Dictionary<string, string> parameters);
    }

    public class Flurry : MonoSingleton<Flurry>, IAnalytics
    {
        public string iosApiKey, androidApiKey;
        public bool sessionStarted;
        // Each logged event with its parameters (null when it had none).
        public readonly List<KeyValuePair<string, Dictionary<string, string>>> loggedEvents = new List<KeyValuePair<string, Dictionary<string, string>>>();

        public void StartSession(string iosApiKey, string androidApiKey)
        {
            this.iosApiKey = iosApiKey;
            this.androidApiKey = androidApiKey;
            sessionStarted = true;
            Debug.Log("Flurry: StartSession " + iosApiKey + " " + androidApiKey);
        }

        public EventRecordStatus LogEvent(string eventName)
        {
            return LogEvent(eventName, null);
        }

        public EventRecordStatus LogEvent(string eventName, Dictionary<string, string> parameters)
        {
            Dictionary<string, string> kept = parameters == null ? null : new Dictionary<string, string>(parameters);
            loggedEvents.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, kept));
            Debug.Log("Flurry: LogEvent " + eventName + Describe(kept));
            return EventRecordStatus.Recorded;
        }

        internal static string Describe<TValue>(Dictionary<string, TValue> parameters)
        {
            if (parameters == null) return "";
            var parts = new List<string>();
            foreach (var p in parameters) parts.Add(p.Key + "=" + p.Value);
            return " {" + string.Join(", ", parts) + "}";
        }
    }
}
