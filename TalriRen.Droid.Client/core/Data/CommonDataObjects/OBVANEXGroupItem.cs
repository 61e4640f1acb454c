namespace TalriRen.Data.CommonDataObjects
{
    /// <summary>
    /// A header row of the tasks list (a date or a label group); Text is the title and EndDate the
    /// day the group stands for.
    /// </summary>
    public class OBVANEXGroupItem : BaseItem
    {
    }
}
