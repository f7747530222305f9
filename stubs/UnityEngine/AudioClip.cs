// Stand-in for the Unity engine's AudioClip: a named sound of some length in seconds (placeholders are 0 long).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        internal AudioClip(string name, float length) { this.name = name; this.length = length; }
    }
}
