// Stand-in for the Unity engine's GameObject: components, tag/layer, activation with its messages, Find and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();   // scene objects in creation order
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true, inScene, keepOnLoad;
        string objName;
        readonly Transform transformField;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool register)
        {
            objName = name;
            transformField = new Transform();
            Attach(transformField);
            if (register) Register();
        }

        public override string name { get { return objName; } set { objName = value; } }
        /// <summary>
        /// Any string is kept in this stub; Unity logs an error when a tag that is not defined is
        /// assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept in this stub; Unity rejects layers outside 0 to 31 with an error.
        /// </summary>
        public int layer { get; set; }
        public Transform transform { get { return transformField; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfField; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!inScene || destroyed || !activeSelfField) return false;
                Transform p = transformField.parentField;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        internal void Attach(Component c)
        {
            c.gameObjectField = this;
            components.Add(c);
        }

        // Puts this tree into the scene (objects built while loading, or clones).
        internal void Register()
        {
            if (!inScene) { inScene = true; all.Add(this); }
            foreach (Transform child in transformField.children) child.gameObject.Register();
        }

        // Awake (once) and OnEnable for every component of the active part of this tree.
        internal void AwakeTree()
        {
            if (!activeInHierarchy || Host.building) return;
            foreach (Component c in components.ToArray()) c.Activate();
            foreach (Transform child in transformField.children.ToArray()) child.gameObject.AwakeTree();
        }

        internal void DisableTree()
        {
            if (!activeSelfField) return;
            foreach (Component c in components.ToArray()) c.Deactivate();
            foreach (Transform child in transformField.children.ToArray()) child.gameObject.DisableTree();
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool was = activeInHierarchy;
            if (!value && was) DisableTree();
            activeSelfField = value;
            if (value && !was) AwakeTree();
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) DisableTree();
            DestroyTree();
            Transform p = transformField.parentField;
            if (p != null) p.children.Remove(transformField);
            transformField.parentField = null;
        }

        void DestroyTree()
        {
            foreach (Transform child in transformField.children.ToArray()) child.gameObject.DestroyTree();
            foreach (Component c in components.ToArray())
            {
                if (c.awoken) c.SendEngineMessage("OnDestroy");
                c.destroyed = true;
            }
            destroyed = true;
            all.Remove(this);
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (activeInHierarchy && !Host.building) c.Activate();
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component[] GetComponents(Type type)
        {
            return components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
        }
        public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }

        void Collect(Type type, bool includeInactive, List<Component> into, bool firstOnly)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) { into.Add(c); if (firstOnly) return; }
            foreach (Transform child in transformField.children)
            {
                if (firstOnly && into.Count > 0) return;
                child.gameObject.Collect(type, includeInactive, into, firstOnly);
            }
        }

        public Component GetComponentInChildren(Type type)
        {
            var found = new List<Component>();
            Collect(type, false, found, true);
            return found.Count > 0 ? found[0] : null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var found = new List<Component>();
            Collect(type, includeInactive, found, false);
            return found.ToArray();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transformField; t != null; t = t.parentField)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        // Calls the method on every script of this (active) object.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour && !c.destroyed && c.SendEngineMessage(methodName, value, value != null)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in all)
            {
                if (!go.activeInHierarchy) continue;
                if (name.IndexOf('/') < 0) { if (go.name == name) return go; continue; }
                string path = name.TrimStart('/');
                int cut = path.IndexOf('/');
                if (go.transform.parentField == null && go.name == path.Substring(0, cut))
                {
                    Transform t = go.transform.Find(path.Substring(cut + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            }
            return null;
        }

        /// <summary>
        /// A tag that no object carries just gives an empty array in this stub; Unity throws when
        /// the tag is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.FindAll(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }
    }
}
