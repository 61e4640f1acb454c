using SQLite;

namespace TalriRen.Data
{
    /// <summary>
    /// How a task repeats. Unit is an ETaskRecurrenceUnit value.
    /// </summary>
    [Table("OBVANEX_Recurrence")]
    public class OBVANEX_Recurrence
    {
        public OBVANEX_Recurrence()
        {
        }

        public OBVANEX_Recurrence(int unit)
        {
            Unit = unit;
        }

        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        /// <summary>
        /// Local id of the task.
        /// </summary>
        [Indexed]
        public int LocalItemID { get; set; }

        public int Unit { get; set; }
    }
}
