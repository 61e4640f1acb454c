/*
 * Reads and writes the first-time flags on the configuration record from TFMDBManager. Each setter
 * loads the record, changes one flag and saves the whole record, so the other flags keep their
 * stored values.
 */
using TalriRen.Data;

namespace TalriRen.Utilities
{
    /// <summary>
    /// The first-time hints, kept in the stored configuration.
    /// </summary>
    public static class OBVANEX_ConfigurationService
    {
        public static bool IsFirstTimeOpenNotificationCenter()
        {
            return TFMDBManager.GetConfiguration().IsFirstTimeOpenNotificationCenter;
        }

        /// <summary>
        /// Unlike the other setters, this one can set its flag back to true as well as false.
        /// </summary>
        public static void SetFirstTimeOpenNotificationCenter(bool isFirstTime)
        {
            var configuration = TFMDBManager.GetConfiguration();
            configuration.IsFirstTimeOpenNotificationCenter = isFirstTime;
            TFMDBManager.SaveConfiguration(configuration);
        }

        public static void SetFirstTimeAppStartToFalse()
        {
            var configuration = TFMDBManager.GetConfiguration();
            configuration.IsFirstTimeAppStart = false;
            TFMDBManager.SaveConfiguration(configuration);
        }

        public static void SetFirstTimeDeleteTaskToFalse()
        {
            var configuration = TFMDBManager.GetConfiguration();
            configuration.IsFirstTimeDeleteTask = false;
            TFMDBManager.SaveConfiguration(configuration);
        }
    }
}
