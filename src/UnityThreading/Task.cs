using System;
using System.Threading;
using UnityEngine;

namespace UnityThreading
{
    /// <summary>
    /// Wraps an action that a dispatcher runs once; other threads can wait until it has ended.
    /// </summary>
    public class Task
    {
        private readonly Action action;
        private readonly ManualResetEvent endedEvent = new ManualResetEvent(false);

        protected Task()
        { }

        private Task(Action action)
        {
            this.action = action;
        }

        public static Task Create(Action action)
        {
            return new Task(action);
        }

        public bool HasEnded
        {
            get { return endedEvent.WaitOne(0); }
        }

        /// <summary>
        /// Blocks the calling thread until the task has ended.
        /// </summary>
        public void Wait()
        {
            endedEvent.WaitOne();
        }

        protected virtual void Do()
        {
            action();
        }

        /// <summary>
        /// Runs the task on the calling thread. An exception is logged and ends the task.
        /// </summary>
        internal void DoInternal()
        {
            try
            {
                Do();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                endedEvent.Set();
            }
        }
    }

    /// <summary>
    /// A task whose function returns a result.
    /// </summary>
    public class Task<T> : Task
    {
        private readonly Func<T> function;
        private T result;

        public Task(Func<T> function)
        {
            this.function = function;
        }

        /// <summary>
        /// Waits for the task to end, then returns what the function returned.
        /// </summary>
        public T Result
        {
            get
            {
                Wait();
                return result;
            }
        }

        protected override void Do()
        {
            result = function();
        }
    }
}
