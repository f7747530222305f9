namespace UnityThreading
{
    /// <summary>
    /// Defines a dispatcher that accept and runs all tasks in the same thread.
    /// </summary>
    public class NullDispatcher : DispatcherBase
    {
        public static NullDispatcher Null = new NullDispatcher();

        public NullDispatcher()
        { }

        protected override void CheckAccessLimitation()
        {
        }

        /// <summary>
        /// Runs the task at once on the calling thread, so dispatch returns only after it has
        /// finished.
        /// </summary>
        internal override void AddTask(Task task)
        {
            task.DoInternal();
        }
    }
}
