using System;
using System.Threading;

namespace UnityThreading
{
    /// <summary>
    /// Collects tasks from any thread to be run on the thread that created the dispatcher.
    /// </summary>
    public class Dispatcher : DispatcherBase
    {
        private readonly Thread ownerThread = Thread.CurrentThread;

        protected override void CheckAccessLimitation()
        {
            if (Thread.CurrentThread != ownerThread)
                throw new InvalidOperationException("Only the thread that created the dispatcher may process its tasks.");
        }
    }
}
