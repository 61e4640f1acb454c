namespace TalriRen.Droid.Client.Utilities.AndroidModels
{
    /// <summary>
    /// A row of a simple popup list: its text and whether it is the chosen one.
    /// </summary>
    public class OBVANEX_SimplePopupModel
    {
        public string Text { get; set; }

        public bool IsSelected { get; set; }
    }
}
