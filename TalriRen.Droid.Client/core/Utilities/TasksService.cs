namespace TalriRen.Utilities
{
    /// <summary>
    /// How the tasks list is grouped now (by date or by label), shared by the list, the widget and
    /// the menus; TasksViewModel.SortBy sets it.
    /// </summary>
    public static class TasksService
    {
        static volatile EGroupBy sortingType = EGroupBy.Date;

        public static EGroupBy GetSortingType()
        {
            return sortingType;
        }

        internal static void SetSortingType(EGroupBy type)
        {
            sortingType = type;
        }
    }
}
