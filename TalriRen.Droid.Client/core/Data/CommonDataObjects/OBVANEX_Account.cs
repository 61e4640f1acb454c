using SQLite;
using TalriRen.Utilities;

namespace TalriRen.Data.CommonDataObjects
{
    /// <summary>
    /// The signed-in user's account (one row while someone is signed in).
    /// </summary>
    [Table("OBVANEX_Account")]
    public class OBVANEX_Account
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        /// <summary>
        /// The user id the server gave the account.
        /// </summary>
        public string _id { get; set; }

        public string Email { get; set; }

        public string Password { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string FacebookID { get; set; }

        public string AccessToken { get; set; }

        public SigninMehtod SigninMethod { get; set; }

        [Ignore]
        public string FullName
        {
            get { return string.Join(" ", new[] { FirstName, LastName }).Trim(); }
        }
    }
}
