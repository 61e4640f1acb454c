using SQLite;

namespace TalriRen.Data
{
    /// <summary>
    /// A label put on a task: MasterLabelID is the OBVANEX_MasterLabel.ID.
    /// </summary>
    [Table("OBVANEX_Label")]
    public class OBVANEX_Label
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        /// <summary>
        /// Local id of the task.
        /// </summary>
        [Indexed]
        public int LocalItemID { get; set; }

        public double MasterLabelID { get; set; }
    }
}
