namespace TalriRen.Utilities
{
    /// <summary>
    /// The page the in-app web view shows.
    /// </summary>
    public enum EWebViewType
    {
        Terms,
        Privacy,
        TaskRabbit
    }
}
