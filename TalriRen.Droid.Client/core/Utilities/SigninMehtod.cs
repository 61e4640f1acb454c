namespace TalriRen.Utilities
{
    /// <summary>
    /// How the account was signed in (Email is the default: a sign-up with e-mail and password).
    /// </summary>
    public enum SigninMehtod
    {
        Email = 0,
        Facebook = 1,
        GooglePlus = 2
    }
}
