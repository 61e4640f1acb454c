namespace TalriRen.Utilities
{
    /// <summary>
    /// Where a sign-up comes from, as sent to the server.
    /// </summary>
    public enum Origin
    {
        Email
    }
}
