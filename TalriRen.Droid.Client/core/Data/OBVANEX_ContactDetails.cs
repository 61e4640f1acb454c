using SQLite;

namespace TalriRen.Data
{
    /// <summary>
    /// The contact a task is about (picked from the shortcut bar).
    /// </summary>
    [Table("OBVANEX_ContactDetails")]
    public class OBVANEX_ContactDetails
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        /// <summary>
        /// Local id of the task.
        /// </summary>
        [Indexed]
        public int LocalItemID { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }
    }
}
