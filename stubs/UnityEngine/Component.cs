// Stand-in for the Unity engine's Component and Behaviour: belong to a GameObject, receive engine messages by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectField;
        internal bool awoken, started;
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        public GameObject gameObject { get { return gameObjectField; } }
        public Transform transform { get { return gameObjectField.transform; } }
        public override string name { get { return gameObjectField.name; } set { gameObjectField.name = value; } }
        public string tag { get { return gameObjectField.tag; } set { gameObjectField.tag = value; } }

        /// <summary>
        /// A plain string comparison in this stub; Unity logs an error when the tag is not defined.
        /// </summary>
        public bool CompareTag(string t) { return gameObjectField.tag == t; }
        public Component GetComponent(Type type) { return gameObjectField.GetComponent(type); }
        public T GetComponent<T>() { return gameObjectField.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObjectField.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return gameObjectField.GetComponents(type); }
        public T GetComponentInChildren<T>() { return gameObjectField.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObjectField.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObjectField.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObjectField.SendMessage(methodName, value, options);
        }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObjectField.SendMessage(methodName, null, options); }

        internal virtual bool isEnabled { get { return true; } }

        // Awake once, then OnEnable if enabled (the object is active in the scene).
        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                SendEngineMessage("Awake");
            }
            if (isEnabled && !destroyed && gameObjectField.activeInHierarchy) SendEngineMessage("OnEnable");
        }

        // The object goes inactive (or is destroyed): OnDisable, and its coroutines stop.
        internal void Deactivate()
        {
            if (awoken && isEnabled) SendEngineMessage("OnDisable");
            var mb = this as MonoBehaviour;
            if (mb != null) mb.StopAllCoroutines();
        }

        internal override void DestroyNow()
        {
            if (destroyed || this is Transform) return;
            if (gameObjectField.activeInHierarchy) Deactivate();
            if (awoken) SendEngineMessage("OnDestroy");
            destroyed = true;
            gameObjectField.components.Remove(this);
        }

        // The most derived method of that name declared below the engine's base classes; one taking the argument preferred.
        internal static MethodInfo FindMethod(Type type, string name, bool hasArg = false)
        {
            var key = new KeyValuePair<Type, string>(type, name + (hasArg ? "/1" : "/0"));
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name != name || n > 1 || m.IsGenericMethodDefinition) continue;
                    if (found == null || n == (hasArg ? 1 : 0)) found = m;
                }
            methods[key] = found;
            return found;
        }

        // Calls the named method (most derived declaration, any visibility); exceptions are logged and swallowed.
        internal bool SendEngineMessage(string name, object arg = null, bool hasArg = false)
        {
            MethodInfo m = FindMethod(GetType(), name, hasArg);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { hasArg ? arg : (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
            try
            {
                object result = m.Invoke(this, args);
                var routine = result as System.Collections.IEnumerator;
                var mb = this as MonoBehaviour;
                if (routine != null && mb != null) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return true;
        }
    }

    public class Behaviour : Component
    {
        bool enabledField = true;

        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (!awoken || destroyed || !gameObjectField.activeInHierarchy) return;
                SendEngineMessage(value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return enabledField && gameObjectField.activeInHierarchy; } }
        internal override bool isEnabled { get { return enabledField; } }
    }
}
