using System;
using SQLite;

namespace TalriRen.Data
{
    /// <summary>
    /// One occurrence of a repeated task; SeriesDate is the due date of the series it comes from.
    /// It is made from a stored task when instances are listed and is never stored itself.
    /// </summary>
    public class OBVANEX_RepeatedTaskInstance : OBVANEX_Task
    {
        [Ignore]
        public DateTime SeriesDate { get; set; }
    }
}
