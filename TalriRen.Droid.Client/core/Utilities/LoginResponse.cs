namespace TalriRen.Utilities
{
    /// <summary>
    /// Answer to a log-in.
    /// </summary>
    public enum LoginResponse
    {
        Success,
        Failed,
        ServerError
    }
}
