namespace TalriRen.Utilities
{
    /// <summary>
    /// Row kinds of the tasks list (the adapter's view types).
    /// </summary>
    public enum EItemType
    {
        Group = 0,
        Task = 1,
        Birthdays = 2
    }
}
