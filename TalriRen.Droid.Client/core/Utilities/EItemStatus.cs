namespace TalriRen.Utilities
{
    /// <summary>
    /// Status of a task or a note (OBVANEX_Task.Status, OBVANEX_Note.Status). Reopened is the
    /// answer when completing all instances of a completed repeated task opens it again. Removed
    /// tasks wait in the removed list until restored or purged.
    /// </summary>
    public enum EItemStatus
    {
        Active = 1,
        Completed = 2,
        Reopened = 3,
        Removed = 4
    }
}
