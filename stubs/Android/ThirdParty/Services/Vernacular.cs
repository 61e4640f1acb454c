// Stand-in for Vernacular (localization catalog): the English text, or with AndroidCatalog the app's string
// resource of the Vernacular-encoded name ("Vernacular_P{order}_{message}") when that resource has a value.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using Android.Content.Res;

namespace Vernacular
{
    public abstract class Catalog
    {
        public static Catalog Implementation { get; set; }

        public static string GetString(string message) => GetString(message, null);

        public static string GetString(string message, string comment)
        {
            return message == null ? null : Implementation?.Translation(ResourceName(0, message)) ?? message;
        }

        public static string GetPluralString(string singularMessage, string pluralMessage, int n)
        {
            int order = n == 1 ? 0 : 1;
            return Implementation?.Translation(ResourceName(order, singularMessage)) ?? (order == 0 ? singularMessage : pluralMessage);
        }

        public static string Format(string format, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, format, args);
        }

        /// <summary>The translated text of a resource name, or null.</summary>
        internal abstract string Translation(string resourceName);

        /// <summary>Letters and digits stay, blanks go, any other character becomes its code ("°C" → "176C").</summary>
        static string ResourceName(int pluralOrder, string message)
        {
            var name = new StringBuilder("Vernacular_P").Append(pluralOrder).Append('_');
            foreach (char c in message)
            {
                if (c < 128 && char.IsLetterOrDigit(c))
                    name.Append(c);
                else if (!char.IsWhiteSpace(c))
                    name.Append((int)c);
            }
            return name.ToString();
        }
    }

    public class AndroidCatalog : Catalog
    {
        readonly Resources resources;
        readonly Type resourceType;

        public AndroidCatalog(Resources resources, Type resourceType)
        {
            this.resources = resources;
            this.resourceType = resourceType;
        }

        internal override string Translation(string resourceName)
        {
            if (resourceType.GetField(resourceName, BindingFlags.Public | BindingFlags.Static)?.GetValue(null) is not int id)
                return null;
            return string.IsNullOrEmpty(StandIn.AppResources.ValueOf(id)) ? null : resources.GetString(id);
        }
    }
}
