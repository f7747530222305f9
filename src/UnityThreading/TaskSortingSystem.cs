namespace UnityThreading
{
    /// <summary>
    /// Three choices for when tasks get reordered: never, when added, or when executed.
    /// </summary>
    public enum TaskSortingSystem
    {
        NeverReorder = 0,
        ReorderWhenAdded = 1,
        ReorderWhenExecuted = 2,
    }
}
