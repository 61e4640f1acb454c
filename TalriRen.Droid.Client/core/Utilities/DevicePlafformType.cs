namespace TalriRen.Utilities
{
    /// <summary>
    /// Platform and form factor codes sent with requests.
    /// </summary>
    public enum DevicePlafformType
    {
        ANDROID,
        TABLET
    }
}
