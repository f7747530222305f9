using System;
using System.Collections.Generic;

namespace UnityThreading
{
    /// <summary>
    /// Wraps actions and functions in tasks and queues them until ProcessTasks runs them.
    /// </summary>
    public abstract class DispatcherBase
    {
        private readonly Queue<Task> taskQueue = new Queue<Task>();

        public Task Dispatch(Action action)
        {
            Task task = Task.Create(action);
            AddTask(task);
            return task;
        }

        public Task<T> Dispatch<T>(Func<T> function)
        {
            Task<T> task = new Task<T>(function);
            AddTask(task);
            return task;
        }

        /// <summary>
        /// Throws when the calling thread may not run this dispatcher's tasks; no limitation here.
        /// </summary>
        protected virtual void CheckAccessLimitation()
        {
        }

        internal virtual void AddTask(Task task)
        {
            lock (taskQueue)
                taskQueue.Enqueue(task);
        }

        /// <summary>
        /// Runs, in order, the tasks queued so far; tasks they queue wait for the next call.
        /// </summary>
        public void ProcessTasks()
        {
            CheckAccessLimitation();
            Task[] tasks;
            lock (taskQueue)
            {
                tasks = taskQueue.ToArray();
                taskQueue.Clear();
            }
            foreach (Task task in tasks)
                task.DoInternal();
        }
    }
}
