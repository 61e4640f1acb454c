namespace TalriRen.Data
{
    /// <summary>
    /// Attributes of an item; TypeEnum is the kind of participant an item is shared with.
    /// </summary>
    public class OBVANEX_ItemAttribute
    {
        public enum TypeEnum
        {
            Person = 0
        }
    }
}
