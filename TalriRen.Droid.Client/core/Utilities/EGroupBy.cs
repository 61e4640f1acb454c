namespace TalriRen.Utilities
{
    /// <summary>
    /// How the tasks list is grouped: by due date, by label, or one plain list (the widget).
    /// </summary>
    public enum EGroupBy
    {
        Date = 0,
        Label = 1,
        List = 2
    }
}
