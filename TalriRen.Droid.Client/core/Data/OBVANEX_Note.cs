using SQLite;
using TalriRen.Utilities;

namespace TalriRen.Data
{
    /// <summary>
    /// A note of a task (text, or a photo at FilePath) or of an event.
    /// </summary>
    [Table("OBVANEX_Note")]
    public class OBVANEX_Note
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        /// <summary>
        /// Local id of the task.
        /// </summary>
        [Indexed]
        public int LocalItemID { get; set; }

        public string NoteText { get; set; }

        /// <summary>
        /// An EItemStatus value: Active (open) or Completed (struck through).
        /// </summary>
        public long Status { get; set; } = (long)EItemStatus.Active;

        /// <summary>
        /// Path of the photo file of a photo note, null for a text note.
        /// </summary>
        public string FilePath { get; set; }
    }
}
