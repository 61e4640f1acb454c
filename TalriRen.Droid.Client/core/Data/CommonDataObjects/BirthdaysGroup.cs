using System.Collections.Generic;

namespace TalriRen.Data.CommonDataObjects
{
    /// <summary>
    /// One row of the tasks list that stands for all birthday tasks; opening it lists them.
    /// </summary>
    public class BirthdaysGroup : BaseItem
    {
        public List<OBVANEX_Task> Birthdays { get; } = new List<OBVANEX_Task>();
    }
}
