using System;

namespace TalriRen.Data.CommonDataObjects
{
    /// <summary>
    /// An item of the tasks list: a task, a group header or the birthdays group.
    /// </summary>
    public class BaseItem
    {
        public string Text { get; set; }

        public DateTime? EndDate { get; set; }
    }
}
