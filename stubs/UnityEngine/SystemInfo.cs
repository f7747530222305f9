// Stand-in for the Unity engine's SystemInfo: plain values of the simulated device.
namespace UnityEngine
{
    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

    public static class SystemInfo
    {
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string deviceUniqueIdentifier { get { return "0123456789abcdef0123456789abcdef01234567"; } }
    }
}
