namespace TalriRen.Droid.Client
{
    /// <summary>
    /// A row of the provider list in My Links: a bill provider of the server's catalogue.
    /// </summary>
    public class OBVANEX_MyLinksListItem
    {
        /// <summary>
        /// The provider's id on the server.
        /// </summary>
        public string ServerID { get; set; }

        public string Name { get; set; }
    }
}
