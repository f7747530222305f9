// Stand-in for Unity's prefab assets: builds a GameObject template (outside the scene) from a prefab JSON file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unity prefabs refer to their own objects by file ID, but here a reference field holds a path
    /// of names from the prefab root, so renaming a child in the JSON breaks any reference to it.
    /// </summary>
    internal static class PrefabLoader
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Load(string file)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                var fields = new List<KeyValuePair<Component, JsonElement>>();
                GameObject root = Build(doc.RootElement, null, fields);
                foreach (var pair in fields)
                    foreach (JsonProperty p in pair.Value.EnumerateObject())
                        if (p.Name != "type") SetMember(pair.Key, p.Name, p.Value, root, pair.Key.gameObject);
                return root;
            }
        }

        static GameObject Build(JsonElement e, Transform parent, List<KeyValuePair<Component, JsonElement>> fields)
        {
            JsonElement v;
            var go = new GameObject(e.GetProperty("name").GetString(), false);
            if (parent != null) { go.transform.parentField = parent; parent.children.Add(go.transform); }
            if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
            if (e.TryGetProperty("layer", out v)) go.layer = v.ValueKind == JsonValueKind.Number ? v.GetInt32() : LayerMask.NameToLayer(v.GetString());
            if (e.TryGetProperty("active", out v)) go.activeSelfField = v.GetBoolean();
            if (e.TryGetProperty("position", out v)) go.transform.localPosition = (Vector3)Convert(v, typeof(Vector3), go, go);
            if (e.TryGetProperty("scale", out v)) go.transform.localScale = (Vector3)Convert(v, typeof(Vector3), go, go);
            if (e.TryGetProperty("rotation", out v)) go.transform.localRotation = Quaternion.Euler((Vector3)Convert(v, typeof(Vector3), go, go));
            if (e.TryGetProperty("components", out v))
                foreach (JsonElement c in v.EnumerateArray())
                {
                    Type t = FindType(c.GetProperty("type").GetString());
                    Component comp = typeof(Transform).IsAssignableFrom(t) ? go.transform : go.AddComponent(t);
                    fields.Add(new KeyValuePair<Component, JsonElement>(comp, c));
                }
            if (e.TryGetProperty("children", out v))
                foreach (JsonElement child in v.EnumerateArray()) Build(child, go.transform, fields);
            return go;
        }

        // A simple or full type name, from the engine or the game's assemblies.
        internal static Type FindType(string name)
        {
            Type found;
            if (types.TryGetValue(name, out found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a != typeof(Object).Assembly && !Array.Exists(a.GetReferencedAssemblies(), r => r.Name == "UnityEngine")) continue;
                foreach (Type t in a.GetTypes())
                    if ((t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t) && (found == null || t.Assembly == typeof(Object).Assembly))
                        found = t;
            }
            if (found == null) throw new ArgumentException("Prefab component type not found: " + name);
            return types[name] = found;
        }

        static void SetMember(object target, string name, JsonElement value, GameObject root, GameObject owner)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Members);
                if (f != null) { f.SetValue(target, Convert(value, f.FieldType, root, owner)); return; }
                PropertyInfo p = t.GetProperty(name, Members);
                if (p != null && p.GetSetMethod(true) != null) { p.SetValue(target, Convert(value, p.PropertyType, root, owner)); return; }
            }
            throw new ArgumentException("Prefab field not found: " + target.GetType().Name + "." + name);
        }

        static float F(JsonElement a, int i) { return a.GetArrayLength() > i ? a[i].GetSingle() : 0f; }

        // Converts a JSON value to the declared type of the field it sets.
        static object Convert(JsonElement v, Type type, GameObject root, GameObject owner)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return v.GetString();
            if (type == typeof(bool)) return v.GetBoolean();
            if (type == typeof(int)) return v.GetInt32();
            if (type == typeof(float)) return v.GetSingle();
            if (type == typeof(double)) return v.GetDouble();
            if (type.IsEnum)
                return v.ValueKind == JsonValueKind.Number ? Enum.ToObject(type, v.GetInt32()) : Enum.Parse(type, v.GetString(), true);
            if (type == typeof(Vector2)) return new Vector2(F(v, 0), F(v, 1));
            if (type == typeof(Vector3)) return new Vector3(F(v, 0), F(v, 1), F(v, 2));
            if (type == typeof(Color)) return new Color(F(v, 0), F(v, 1), F(v, 2), v.GetArrayLength() > 3 ? F(v, 3) : 1f);
            // Each sprite field gets its own new blank Sprite named by the string, so two fields
            // naming the same image hold different objects, unlike Unity, where both refer to one
            // imported asset.
            if (type == typeof(Sprite)) return new Sprite(v.GetString());
            if (type == typeof(AudioClip)) return Resources.Load<AudioClip>(v.GetString());
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                Transform t = v.GetString().Length == 0 ? root.transform : root.transform.Find(v.GetString());
                if (t == null) throw new ArgumentException("Prefab path not found: " + v.GetString());
                return type == typeof(GameObject) ? (object)t.gameObject : t.gameObject.GetComponent(type);
            }
            if (type.IsArray)
            {
                Array a = Array.CreateInstance(type.GetElementType(), v.GetArrayLength());
                for (int i = 0; i < a.Length; i++) a.SetValue(Convert(v[i], type.GetElementType(), root, owner), i);
                return a;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in v.EnumerateArray()) list.Add(Convert(item, type.GetGenericArguments()[0], root, owner));
                return list;
            }
            object obj = Activator.CreateInstance(type, true);
            var ev = obj as UnityEngine.Events.UnityEvent;
            if (ev != null && v.ValueKind == JsonValueKind.String)   // a UI Button's click: "Method" or "Path/Method" from the root
            {
                string s = v.GetString(); int i = s.LastIndexOf('/');
                ev.AddPersistentCall(i < 0 ? owner : root.transform.Find(s.Substring(0, i)).gameObject, s.Substring(i + 1));
            }
            else foreach (JsonProperty p in v.EnumerateObject()) SetMember(obj, p.Name, p.Value, root, owner);
            return obj;
        }
    }
}
