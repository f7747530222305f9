/*
 * Handler signature that receives the task which ended as its sender.
 */
namespace UnityThreading
{
    public delegate void TaskEndedEventHandler(Task sender);
}
