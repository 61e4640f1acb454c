using System.Collections.Generic;
using SQLite;

namespace TalriRen.Data.CommonDataObjects
{
    /// <summary>
    /// What a task and a calendar event have in common, so that the edit screens can work on either.
    /// The lists are kept in their own tables (see TFMDBManager), not as columns.
    /// </summary>
    public class UnifiedItem : BaseItem
    {
        /// <summary>
        /// The kind of item passed to the edit screen ("me.valtebex.www.ItemType" extra).
        /// </summary>
        public enum ItemType
        {
            TASK = 0,
            EVENT = 1
        }

        public bool AllDay { get; set; }

        [Ignore]
        public OBVANEX_Recurrence Reccurence { get; set; }

        [Ignore]
        public List<OBVANEX_Shared> ShareParticipants { get; } = new List<OBVANEX_Shared>();

        [Ignore]
        public List<OBVANEX_Note> Notes { get; } = new List<OBVANEX_Note>();
    }
}
