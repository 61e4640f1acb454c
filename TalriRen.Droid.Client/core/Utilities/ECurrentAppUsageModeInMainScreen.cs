namespace TalriRen.Utilities
{
    /// <summary>
    /// What the main screen is showing.
    /// </summary>
    public enum ECurrentAppUsageModeInMainScreen
    {
        CalTasks,
        NotificationCenter,
        EditTask,
        NewTask,
        SliderInEditTask
    }
}
