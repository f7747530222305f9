// Stand-in for the Unity engine's UnityEvent: runtime listeners plus calls set up in the inspector (prefab), which Instantiate remaps.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        // An inspector call: a method by name on an object; for a GameObject, sent as a message.
        [Serializable]
        internal class PersistentCall
        {
            public Object target;
            public string methodName;
        }

        // Not serialisable, so Instantiate gives the clone fresh, empty runtime listeners (as Unity does).
        class RuntimeListeners { public readonly List<UnityAction> list = new List<UnityAction>(); }

        List<PersistentCall> persistentCalls = new List<PersistentCall>();
        RuntimeListeners runtime = new RuntimeListeners();

        public void AddListener(UnityAction call) { runtime.list.Add(call); }
        public void RemoveListener(UnityAction call) { runtime.list.Remove(call); }
        public void RemoveAllListeners() { runtime.list.Clear(); }

        // For the prefab loader: the click sends methodName to target (a GameObject or a Component).
        internal void AddPersistentCall(Object target, string methodName)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
        }

        public void Invoke()
        {
            foreach (PersistentCall p in persistentCalls.ToArray())
            {
                if (!p.target) continue;
                var go = p.target as GameObject;
                if (go != null) go.SendMessage(p.methodName);
                else ((Component)p.target).SendEngineMessage(p.methodName);
            }
            foreach (UnityAction a in runtime.list.ToArray()) a();
        }
    }
}
