namespace TalriRen.Utilities
{
    /// <summary>
    /// How often a task repeats. The number is also the row of TaskRecurrenceUnit.Values, which the
    /// repeat picker returns.
    /// </summary>
    public enum ETaskRecurrenceUnit
    {
        None = 0,
        Day = 1,
        Week = 2,
        Month = 3,
        Year = 4
    }
}
