namespace TalriRen.Utilities
{
    /// <summary>
    /// Kind of provider listed in My Links.
    /// </summary>
    public enum EMyLinksListResourceType
    {
        Financial,
        Service
    }
}
