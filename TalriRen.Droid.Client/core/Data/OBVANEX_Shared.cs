using SQLite;

namespace TalriRen.Data
{
    /// <summary>
    /// Someone a task is shared with, or an attendee of an event.
    /// </summary>
    [Table("OBVANEX_Shared")]
    public class OBVANEX_Shared
    {
        public OBVANEX_Shared()
        {
        }

        /// <summary>
        /// An attendee read from the calendar provider (its attendee id).
        /// </summary>
        public OBVANEX_Shared(long attendeeId)
        {
            LongId = attendeeId;
        }

        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        /// <summary>
        /// Local id of the task.
        /// </summary>
        [Indexed]
        public int LocalItemID { get; set; }

        /// <summary>
        /// Id of the attendee in the calendar provider (0 until stored there).
        /// </summary>
        public long LongId { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// Whom the item is shared with (the e-mail address).
        /// </summary>
        public string ShareID { get; set; }

        /// <summary>
        /// An ETaskSharedStatus value as a number string.
        /// </summary>
        public string Status { get; set; }

        public OBVANEX_ItemAttribute.TypeEnum Type { get; set; }
    }
}
