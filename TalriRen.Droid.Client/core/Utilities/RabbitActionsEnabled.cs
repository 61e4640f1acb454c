namespace TalriRen.Utilities
{
    /// <summary>
    /// State of the TaskRabbit actions bar (OBVANEX_Settings.ActionsBar).
    /// </summary>
    public enum RabbitActionsEnabled
    {
        NotVisible = 0,
        Inactive = 1,
        Active = 2
    }
}
