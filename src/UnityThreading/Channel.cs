using System.Linq;

namespace UnityThreading
{
    /// <summary>
    /// Defines a channel for passing data from a thread to another.
    /// </summary>
    public class Channel : Channel<object>
    {
    }
}
