// Stand-in for Mono.Android's Java.Util.Locale: language/country/variant with a settable default (a new
// device is en_US); display names come from .NET's culture data, in English.
using System;
using System.Globalization;
using Android.Runtime;

namespace Java.Util
{
    [Register("java/util/Locale", DoNotGenerateAcw = true)]
    public sealed class Locale : Java.Lang.Object, Java.IO.ISerializable, Java.Lang.ICloneable
    {
        static Locale defaultLocale = new Locale("en", "US");

        public Locale(string language) : this(language, "", "")
        {
        }

        public Locale(string language, string country) : this(language, country, "")
        {
        }

        /// <summary>
        /// A null language, country or variant becomes an empty string here, whereas Java's
        /// constructors throw NullPointerException. As in Java, the language is lowercased and the
        /// country uppercased.
        /// </summary>
        public Locale(string language, string country, string variant)
        {
            Language = (language ?? "").ToLowerInvariant();
            Country = (country ?? "").ToUpperInvariant();
            Variant = variant ?? "";
        }

        public static Locale Default
        {
            get { return defaultLocale; }
            set { defaultLocale = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        /// <summary>
        /// Each read makes a new object, unlike Java's single shared constant. Equals still matches
        /// the copies because it compares ToString.
        /// </summary>
        public static Locale English => new Locale("en", "");

        public static Locale Us => new Locale("en", "US");

        public string Language { get; }

        public string Country { get; }

        public string Variant { get; }

        public string DisplayLanguage
        {
            get
            {
                if (Language.Length == 0)
                    return "";
                try
                {
                    var culture = CultureInfo.GetCultureInfo(Language);
                    return culture.EnglishName.Contains("Unknown") ? Language : culture.EnglishName;
                }
                catch (CultureNotFoundException)
                {
                    return Language;
                }
            }
        }

        public string DisplayCountry
        {
            get
            {
                if (Country.Length == 0)
                    return "";
                try
                {
                    return new RegionInfo(Country).EnglishName;
                }
                catch (ArgumentException)
                {
                    return Country;
                }
            }
        }

        /// <summary>Java's form: "English (United States)", "English", "(United States)" for no language.</summary>
        public string DisplayName
        {
            get
            {
                // The variant is left out here, while Java's display name puts it inside the
                // parentheses after the country.
                string language = DisplayLanguage;
                string country = DisplayCountry;
                if (country.Length == 0)
                    return language;
                if (language.Length == 0)
                    return country;
                return language + " (" + country + ")";
            }
        }

        public Java.Lang.Object Clone()
        {
            return new Locale(Language, Country, Variant);
        }

        public override bool Equals(object obj)
        {
            return obj is Locale other && other.ToString() == ToString();
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        /// <summary>Java's form: "en_US", "en", "_US".</summary>
        public override string ToString()
        {
            string text = Language;
            if (Country.Length > 0 || Variant.Length > 0)
                text += "_" + Country;
            if (Variant.Length > 0)
                text += "_" + Variant;
            return text;
        }

        /// <summary>The .NET culture closest to this locale (invariant when unknown).</summary>
        internal CultureInfo Culture
        {
            get
            {
                try
                {
                    return CultureInfo.GetCultureInfo(Country.Length > 0 ? Language + "-" + Country : Language);
                }
                catch (CultureNotFoundException)
                {
                    return CultureInfo.InvariantCulture;
                }
            }
        }
    }
}
