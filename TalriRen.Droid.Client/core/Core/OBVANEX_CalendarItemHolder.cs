using System;
using TalriRen.Data.CommonDataObjects;

namespace TalriRen.Core
{
    /// <summary>
    /// A task or an event occurrence as a row of the calendar view.
    /// </summary>
    public class OBVANEX_CalendarItemHolder
    {
        /// <summary>
        /// isForcedToday: the item belongs to another day (an open task that is overdue or has no
        /// date) and is shown on today.
        /// </summary>
        public OBVANEX_CalendarItemHolder(UnifiedItem item, bool isForcedToday)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            Item = item;
            IsForcedToday = isForcedToday;
        }

        /// <summary>
        /// The task (OBVANEX_Task, or OBVANEX_RepeatedTaskInstance for a later occurrence of a
        /// repeated task) or the OBVANEX_EventInstance.
        /// </summary>
        public UnifiedItem Item { get; private set; }

        /// <summary>
        /// When the item starts: an event's start, a task's due date; null for a task without a
        /// date.
        /// </summary>
        public DateTime? StartDate
        {
            get
            {
                var eventInstance = Item as OBVANEX_EventInstance;
                if (eventInstance != null)
                {
                    return eventInstance.StartDate;
                }
                return Item.EndDate;
            }
        }

        public bool IsForcedToday { get; private set; }
    }
}
