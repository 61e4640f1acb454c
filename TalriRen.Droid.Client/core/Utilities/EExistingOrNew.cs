namespace TalriRen.Utilities
{
    /// <summary>
    /// Whether the task being edited is a new one or a stored one.
    /// </summary>
    public enum EExistingOrNew
    {
        Existing,
        New
    }
}
