// Stand-in for the Unity engine's LayerMask: layer names come from ProjectSettings/TagManager.asset beside the game.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct LayerMask
    {
        static string[] names;
        int mask;

        public int value { get { return mask; } set { mask = value; } }

        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { mask = intVal }; }

        // Unity's built-in layers, then the user layers listed under "layers:" in TagManager.asset.
        static string[] Names
        {
            get
            {
                if (names != null) return names;
                names = new string[32];
                names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
                string path = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
                // Without this file, only the built-in layers have names here, so any user layer
                // gives -1 from NameToLayer and adds no bit in GetMask, unlike Unity, which knows
                // the layers set in the project.
                if (!File.Exists(path)) return names;
                bool inLayers = false;
                int index = 0;
                foreach (string raw in File.ReadAllLines(path))
                {
                    string line = raw.Trim();
                    if (line.StartsWith("layers:")) { inLayers = true; continue; }
                    if (!inLayers) continue;
                    if (!line.StartsWith("-")) { if (line.Length > 0) inLayers = false; continue; }
                    string name = line.Substring(1).Trim();
                    if (name.Length > 0 && index < 32) names[index] = name;
                    index++;
                }
                return names;
            }
        }

        public static int NameToLayer(string layerName) { return Array.IndexOf(Names, layerName); }

        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) m |= 1 << layer;
            }
            return m;
        }
    }
}
