namespace TalriRen.Utilities
{
    /// <summary>
    /// Date codes of a task made from a missed call.
    /// </summary>
    public enum DatesEnum
    {
        Dismissed
    }
}
