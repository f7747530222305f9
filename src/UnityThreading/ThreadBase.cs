using System;
using System.Threading;
using UnityEngine;

namespace UnityThreading
{
    /// <summary>
    /// Runs an action on its own background thread; the action checks ShouldStop to end early.
    /// </summary>
    public class ThreadBase
    {
        [ThreadStatic]
        private static ThreadBase currentThread;

        private readonly Action action;
        private readonly Thread thread;
        private volatile bool shouldStop;
        internal bool waitedFor;

        public ThreadBase(Action action)
        {
            this.action = action;
            thread = new Thread(Run);
            thread.IsBackground = true;
        }

        /// <summary>
        /// The ThreadBase running the calling thread, or null on any other thread.
        /// </summary>
        public static ThreadBase CurrentThread
        {
            get { return currentThread; }
        }

        public bool ShouldStop
        {
            get { return shouldStop; }
        }

        internal bool IsAlive
        {
            get { return thread.IsAlive; }
        }

        public void Start()
        {
            thread.Start();
        }

        /// <summary>
        /// Asks the action to end; it sees ShouldStop become true.
        /// </summary>
        public void Exit()
        {
            shouldStop = true;
        }

        internal bool Join(int milliseconds)
        {
            return thread.Join(milliseconds);
        }

        private void Run()
        {
            currentThread = this;
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
