namespace TalriRen.Utilities
{
    /// <summary>
    /// Priority of a task (OBVANEX_Task.Priority).
    /// </summary>
    public enum ETaskPriority
    {
        Normal = 0,
        High = 2
    }
}
