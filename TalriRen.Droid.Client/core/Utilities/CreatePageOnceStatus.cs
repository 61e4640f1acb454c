namespace TalriRen.Utilities
{
    /// <summary>
    /// Answer to connecting or signing up a PageOnce account.
    /// </summary>
    public enum CreatePageOnceStatus
    {
        AccountConnected,
        CredentialsAlreadyInUseError,
        SignupError
    }
}
