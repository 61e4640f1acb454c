using SQLite;

namespace TalriRen.Data.CommonDataObjects.CommonAccountModules
{
    /// <summary>
    /// A label the user defined; tasks point at it through OBVANEX_Label.MasterLabelID.
    /// </summary>
    [Table("OBVANEX_MasterLabel")]
    public class OBVANEX_MasterLabel
    {
        [PrimaryKey]
        public double ID { get; set; }

        public string LabelText { get; set; }

        /// <summary>
        /// Place in the order the user dragged the labels into.
        /// </summary>
        public int Position { get; set; }
    }
}
