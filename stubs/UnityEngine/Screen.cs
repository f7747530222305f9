// Stand-in for the Unity engine's Screen: the size the host sets (Host.SetScreen).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
    }
}
