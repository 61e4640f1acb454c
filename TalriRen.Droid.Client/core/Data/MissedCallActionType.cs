namespace TalriRen.Data
{
    /// <summary>
    /// What the app does after a missed call (the order of the settings list).
    /// </summary>
    public enum MissedCallActionType
    {
        ShowNotification = 0,
        AddTaskAutomaticaly = 1,
        DoNothing = 2
    }
}
