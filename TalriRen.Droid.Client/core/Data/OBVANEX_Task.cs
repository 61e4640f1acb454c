using System;
using System.Collections.Generic;
using SQLite;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Utilities;

namespace TalriRen.Data
{
    /// <summary>
    /// A task. Its reminder, recurrence, notes, labels, share participants and contact are kept in
    /// their own tables and saved and read with it by TFMDBManager.SaveTask/GetTask.
    /// </summary>
    [Table("OBVANEX_Task")]
    public class OBVANEX_Task : UnifiedItem
    {
        /// <summary>
        /// Local id (0 until the task is first saved).
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        /// <summary>
        /// The id the server gave the task (null until uploaded).
        /// </summary>
        [Indexed]
        public string _Id { get; set; }

        /// <summary>
        /// A device-made id, given on the first save.
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// An EItemStatus value.
        /// </summary>
        public int Status { get; set; } = (int)EItemStatus.Active;

        /// <summary>
        /// An ETaskPriority value.
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// An ETaskType value.
        /// </summary>
        public int TaskType { get; set; }

        /// <summary>
        /// Id of the outside thing the task is about (e.g. a linked sub-account).
        /// </summary>
        public string ThirdPartyId { get; set; }

        /// <summary>
        /// True once the task was dragged to another place in the list.
        /// </summary>
        public bool HasDropped { get; set; }

        /// <summary>
        /// True for the tasks that show the user how to use a feature.
        /// </summary>
        public bool IsInstrucational { get; set; }

        /// <summary>
        /// True for tasks that open My Links.
        /// </summary>
        public bool IsMyLinks { get; set; }

        [Ignore]
        public OBVANEX_Reminder Reminder { get; set; }

        [Ignore]
        public List<OBVANEX_Label> Labels { get; } = new List<OBVANEX_Label>();

        [Ignore]
        public OBVANEX_ContactDetails Contact { get; set; }

        [Ignore]
        public bool IsRepeated
        {
            get { return Reccurence != null && Reccurence.Unit != (int)ETaskRecurrenceUnit.None; }
        }

        /// <summary>
        /// Birthday tasks are shown inside the birthdays group, not as rows of their own.
        /// </summary>
        [Ignore]
        public bool IsBirthdayGroup
        {
            get { return TaskType == (int)ETaskType.Birthday; }
        }

        /// <summary>
        /// How long before the due date the reminder fires (negative when it fires after it), or
        /// null when the task has no due date or no reminder that is on.
        /// </summary>
        public TimeSpan? GetRelativeReminder()
        {
            if (!EndDate.HasValue || Reminder == null)
            {
                return null;
            }
            DateTime? alert = Reminder.GetAlertDate();
            if (!alert.HasValue)
            {
                return null;
            }
            return EndDate.Value - alert.Value;
        }
    }
}
