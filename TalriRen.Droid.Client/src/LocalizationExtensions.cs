using Vernacular;

namespace TalriRen.Droid.Client
{
    public static class LocalizationExtensions
    {
        /// <summary>
        /// The text in the user's language; with arguments it is a format string and they fill
        /// its {0}, {1}... places.
        /// </summary>
        public static string t(this string text, params object[] args)
        {
            var translated = Catalog.GetString(text);
            return args == null || args.Length == 0 ? translated : Catalog.Format(translated, args);
        }
    }
}
