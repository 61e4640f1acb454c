using TalriRen.Data;

namespace TalriRen.ViewModels
{
    /// <summary>
    /// The side menu: the signed-in user's name.
    /// </summary>
    public class MenuViewModel
    {
        /// <summary>
        /// The signed-in user's first name, empty for a guest.
        /// </summary>
        public string GetFirstName()
        {
            var account = TFMDBManager.TryGetAccount();
            return account == null || account.FirstName == null ? string.Empty : account.FirstName;
        }
    }
}
