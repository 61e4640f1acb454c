using System.Globalization;

namespace TalriRen.Data.CommonDataObjects
{
    /// <summary>
    /// Screen size and locale helpers.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Pixels per density-independent pixel of the screen (Android's DisplayMetrics.Density).
        /// The app sets it at start; 1 is the baseline (mdpi) screen.
        /// </summary>
        public static float ScreenDensity { get; set; } = 1f;

        /// <summary>
        /// Pixels for a size in density-independent pixels on this screen.
        /// </summary>
        public static float DpToPx(float dp)
        {
            return dp * ScreenDensity;
        }

        /// <summary>
        /// The two-letter country code of the current region, e.g. "US".
        /// </summary>
        public static string GetCountryCode()
        {
            var culture = CultureInfo.CurrentCulture;
            if (culture.Name.Length == 0)
            {
                return string.Empty;
            }
            try
            {
                return new RegionInfo(culture.Name).TwoLetterISORegionName;
            }
            catch (System.ArgumentException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The current locale as sent to the server, e.g. "en_US"; "en" when none is set.
        /// </summary>
        public static string GetLocale()
        {
            var name = CultureInfo.CurrentCulture.Name;
            return name.Length == 0 ? "en" : name.Replace('-', '_');
        }
    }
}
