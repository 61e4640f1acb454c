namespace TalriRen.Utilities
{
    /// <summary>
    /// Kinds of smart alert.
    /// </summary>
    public enum AlertType
    {
        Weather
    }
}
