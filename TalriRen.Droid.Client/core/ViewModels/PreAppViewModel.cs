using TalriRen.Data;

namespace TalriRen.ViewModels
{
    /// <summary>
    /// The start screen's work: getting the database ready.
    /// </summary>
    public class PreAppViewModel
    {
        /// <summary>
        /// Opens (and the first time makes) the database. On the app's first run a database left
        /// from an earlier install (without the app's preferences) is cleared of its user data,
        /// so that a new install does not start signed in as someone else.
        /// </summary>
        public static void InitDB(bool isFirstRun, bool isUnitedStatesRegion)
        {
            if (isFirstRun && TFMDBManager.IsDbExists())
            {
                TFMDBManager.ClearUserData(isUnitedStatesRegion);
            }
            TFMDBManager.InitDB(isUnitedStatesRegion);
        }
    }
}
