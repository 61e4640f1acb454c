using SQLite;

namespace TalriRen.Data.CommonDataObjects.CommonAccountModules
{
    /// <summary>
    /// The signed-in user's profile (one row).
    /// </summary>
    [Table("OBVANEX_Profile")]
    public class OBVANEX_Profile
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        public string FacebookId { get; set; }

        public string Locale { get; set; }

        /// <summary>
        /// "1" male, "2" female, "0" unknown.
        /// </summary>
        public string Gender { get; set; }

        /// <summary>
        /// Offset from UTC in hours, as Facebook gives it.
        /// </summary>
        public int TimeZone { get; set; }

        /// <summary>
        /// Birth date as Unix seconds, or "null".
        /// </summary>
        public string BOD { get; set; }

        public string ProfileImageURL { get; set; }
    }
}
