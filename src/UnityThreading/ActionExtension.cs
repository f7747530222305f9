/*
 * Extension methods that turn an Action or Func<T> into a Task. RunAsync dispatches it through a
 * TaskDistributor, by default UnityThreadHelper's, while AsTask only wraps it without dispatching
 * it.
 */
using System;

namespace UnityThreading
{
    public static class ActionExtension
    {
        public static Task RunAsync(this Action that)
        {
            // Uses the shared distributor kept by UnityThreadHelper.
            return RunAsync(that, UnityThreadHelper.TaskDistributor);
        }

        public static Task RunAsync(this Action that, TaskDistributor target)
        {
            return target.Dispatch(that);
        }

        public static Task AsTask(this Action that)
        {
            return Task.Create(that);
        }

        public static Task<T> RunAsync<T>(this Func<T> that)
        {
            return RunAsync<T>(that, UnityThreadHelper.TaskDistributor);
        }

        public static Task<T> RunAsync<T>(this Func<T> that, TaskDistributor target)
        {
            return target.Dispatch<T>(that);
        }

        public static Task<T> AsTask<T>(this Func<T> that)
        {
            // Builds the Task without dispatching it.
            return new Task<T>(that);
        }
    }
}
