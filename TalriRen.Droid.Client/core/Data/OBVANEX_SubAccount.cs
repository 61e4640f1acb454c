using SQLite;

namespace TalriRen.Data
{
    /// <summary>
    /// A provider linked to the user's account (a social network, a bill or service provider,
    /// TaskRabbit). SubAccountType: "1" social network, "2" financial, "3" service, "4" TaskRabbit.
    /// </summary>
    [Table("OBVANEX_SubAccount")]
    public class OBVANEX_SubAccount
    {
        /// <summary>
        /// Social network providers; ProviderID holds the number as a string.
        /// </summary>
        public enum Provider
        {
            Facebook = 1,
            GooglePlus = 2
        }

        internal const string SocialNetworkType = "1";

        /// <summary>
        /// A new (not yet stored) sub-account for a linked Facebook profile.
        /// </summary>
        public static OBVANEX_SubAccount FacebookSubAccount
        {
            get
            {
                return new OBVANEX_SubAccount
                {
                    SubAccountType = SocialNetworkType,
                    ProviderID = ((int)Provider.Facebook).ToString("D"),
                    SubAccountName = "Facebook"
                };
            }
        }

        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        public string SubAccountType { get; set; }

        public string ProviderID { get; set; }

        public string SubAccountName { get; set; }

        /// <summary>
        /// Where the provider's page (e.g. pay a bill) is.
        /// </summary>
        public string SubAccountURL { get; set; }

        /// <summary>
        /// The server's id of a sub-account added by hand (no provider); tasks point at it through
        /// ThirdPartyId.
        /// </summary>
        public string SubNonProviderID { get; set; }
    }
}
