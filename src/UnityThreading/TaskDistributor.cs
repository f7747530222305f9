using System.Threading;

namespace UnityThreading
{
    /// <summary>
    /// Runs each dispatched task on a worker thread of the thread pool.
    /// </summary>
    public class TaskDistributor : DispatcherBase
    {
        internal override void AddTask(Task task)
        {
            ThreadPool.QueueUserWorkItem(state => task.DoInternal());
        }
    }
}
