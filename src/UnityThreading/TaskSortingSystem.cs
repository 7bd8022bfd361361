/*
 * Three task ordering policies: never reorder, reorder when added, or when executed.
 */
namespace UnityThreading
{
    public enum TaskSortingSystem
    {
        NeverReorder,
        ReorderWhenAdded,
        ReorderWhenExecuted,
    }
}
