namespace TalriRen.Utilities
{
    /// <summary>
    /// Where a share or an event invitation stands (kept as a number string in
    /// OBVANEX_Shared.Status).
    /// </summary>
    public enum ETaskSharedStatus
    {
        NotStartedYet = 1,
        AcceptedByUs = 2,
        DeclinedByUs = 3,
        Maybe = 4
    }
}
