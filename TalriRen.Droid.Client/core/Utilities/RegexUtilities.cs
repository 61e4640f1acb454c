using System.Text.RegularExpressions;

namespace TalriRen.Utilities
{
    public static class RegexUtilities
    {
        static readonly Regex EmailPattern = new Regex(
            @"^[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@([A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z]{2,}$",
            RegexOptions.CultureInvariant);

        /// <summary>
        /// True when text is one e-mail address (name@domain.tld); surrounding spaces are allowed.
        /// </summary>
        public static bool IsValidEmail(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            return EmailPattern.IsMatch(text.Trim());
        }
    }
}
