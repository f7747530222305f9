// Stand-in for the Unity engine's Resources: loads prefab JSON templates and blank art/sound placeholders from Assets/Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Assets", "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.Name;
            Object asset;
            if (loaded.TryGetValue(key, out asset) && asset) return asset;
            asset = LoadFile(path, systemTypeInstance);
            if (asset != null && systemTypeInstance.IsInstanceOfType(asset)) loaded[key] = asset;
            else asset = null;
            return asset;
        }

        static Object LoadFile(string path, Type type)
        {
            string full = Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(full);
            foreach (string file in Directory.GetFiles(dir, name + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(file) != name) continue;
                switch (Path.GetExtension(file).ToLowerInvariant())
                {
                    case ".json":
                        if (type.IsAssignableFrom(typeof(GameObject))) return PrefabLoader.Load(file);
                        break;
                    case ".wav": case ".mp3": case ".ogg": case ".aif": case ".aiff":
                        // A sound file gives a clip of zero length named after the file, where
                        // Unity would load the audio data.
                        if (type.IsAssignableFrom(typeof(AudioClip))) return new AudioClip(name, 0f);
                        break;
                    case ".png": case ".jpg": case ".jpeg": case ".psd":
                        if (type == typeof(Sprite)) return new Sprite(name);
                        if (type.IsAssignableFrom(typeof(Texture2D))) return new Texture2D(1, 1) { name = name };
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// This completes at once and frees nothing, and the cache keeps every asset, while Unity
        /// unloads unreferenced assets asynchronously.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }

        internal static void Reset() { loaded.Clear(); }
    }
}
