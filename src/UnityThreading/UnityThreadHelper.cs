using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityThreading
{
    /// <summary>
    /// Made on first use (which must be on the main thread) on its own kept GameObject. Its Update
    /// runs on the main thread the tasks other threads dispatched to its Dispatcher.
    /// </summary>
    public class UnityThreadHelper : MonoBehaviour
    {
        private static UnityThreadHelper instance;
        private static readonly TaskDistributor taskDistributor = new TaskDistributor();

        private readonly Dispatcher dispatcher = new Dispatcher();
        private readonly List<ThreadBase> threads = new List<ThreadBase>();

        private static UnityThreadHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject helperObject = new GameObject("[UnityThreadHelper]");
                    DontDestroyOnLoad(helperObject);
                    instance = helperObject.AddComponent<UnityThreadHelper>();
                }
                return instance;
            }
        }

        /// <summary>
        /// Queues work for the main thread.
        /// </summary>
        public static Dispatcher Dispatcher
        {
            get { return Instance.dispatcher; }
        }

        /// <summary>
        /// Runs work on worker threads.
        /// </summary>
        public static TaskDistributor TaskDistributor
        {
            get { return taskDistributor; }
        }

        /// <summary>
        /// Starts the action on a new background thread.
        /// </summary>
        public static ThreadBase CreateThread(Action action)
        {
            ThreadBase thread = new ThreadBase(action);
            UnityThreadHelper helper = Instance;
            lock (helper.threads)
                helper.threads.Add(thread);
            thread.Start();
            return thread;
        }

        void Update()
        {
            // Each thread started since the last frame is given up to a second to finish, so what it
            // dispatches runs in this frame.
            ThreadBase[] running;
            lock (threads)
            {
                threads.RemoveAll(thread => thread.waitedFor && !thread.IsAlive);
                running = threads.ToArray();
            }
            foreach (ThreadBase thread in running)
            {
                if (!thread.waitedFor)
                {
                    thread.waitedFor = true;
                    thread.Join(1000);
                }
            }
            dispatcher.ProcessTasks();
        }

        void OnDestroy()
        {
            lock (threads)
                foreach (ThreadBase thread in threads)
                    thread.Exit();
        }
    }
}
