using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Data.CommonDataObjects.CommonTaskModules;

namespace TalriRen.ViewModels
{
    /// <summary>
    /// The settings screens: the stored settings, the reminder sound, and the device's time zone
    /// and locale (set at start).
    /// </summary>
    public class SettingsViewModel
    {
        OBVANEX_Settings currentSettings;

        public static string TimeZone { get; set; }

        public static string Locale { get; set; }

        /// <summary>
        /// The settings being edited (read from the database the first time, or by LoadSettings).
        /// </summary>
        public OBVANEX_Settings CurrentSettings
        {
            get
            {
                if (currentSettings == null)
                {
                    LoadSettings();
                }
                return currentSettings;
            }
        }

        public void LoadSettings()
        {
            currentSettings = TFMDBManager.GetSettings();
        }

        /// <summary>
        /// Stores CurrentSettings.
        /// </summary>
        public void UpdateSettings()
        {
            TFMDBManager.SaveSettings(CurrentSettings);
        }

        public bool IsUserLoggedIn()
        {
            return TFMDBManager.TryGetAccount() != null;
        }

        public string GetCurrentSoundUri()
        {
            return TFMDBManager.GetConfiguration().SoundUri;
        }

        public string GetCurrentSoundTitle()
        {
            return TFMDBManager.GetConfiguration().SoundTitle;
        }

        /// <summary>
        /// Stores the reminder sound picked in the sound list.
        /// </summary>
        public void SaveSoundSetting(string title, string uri)
        {
            SaveReminderSound(uri, title);
        }

        /// <summary>
        /// Stores the reminder sound (its URI or path, and the title shown).
        /// </summary>
        public void SaveReminderSound(string path, string title)
        {
            var configuration = TFMDBManager.GetConfiguration();
            configuration.SoundUri = path;
            configuration.SoundTitle = title;
            TFMDBManager.SaveConfiguration(configuration);
        }
    }
}
