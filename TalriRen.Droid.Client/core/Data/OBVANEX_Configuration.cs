using SQLite;

namespace TalriRen.Data
{
    /// <summary>
    /// The device's configuration (one row, made on the first run): the reminder sound and the
    /// first-time hints already shown.
    /// </summary>
    [Table("OBVANEX_Configuration")]
    public class OBVANEX_Configuration
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        public string SoundUri { get; set; }

        public string SoundTitle { get; set; }

        public bool IsFirstTimeAppStart { get; set; } = true;

        public bool IsFirstTimeOpenNotificationCenter { get; set; } = true;

        public bool IsFirstTimeDeleteTask { get; set; } = true;
    }
}
