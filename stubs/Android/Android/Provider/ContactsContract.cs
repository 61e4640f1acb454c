// Stand-in for Mono.Android's Android.Provider.ContactsContract (Contacts, Data, PhoneLookup and the
// Phone/Email/StructuredName data kinds, with their column names). The URIs are served by the stand-in
// contacts provider (StandIn/Providers/ContactsProvider.cs); contacts come from the device command `contact`.
using Android.Runtime;
using Uri = Android.Net.Uri;

namespace Android.Provider
{
    [Register("android/provider/ContactsContract", DoNotGenerateAcw = true)]
    public class ContactsContract : Java.Lang.Object
    {
        public const string Authority = "com.android.contacts";

        ContactsContract()
        {
        }

        /// <summary>
        /// Of the real class's nested classes, only Photo is declared here, and its InterfaceConsts
        /// holds a subset of the real column names, though each one given keeps Android's column
        /// string.
        /// </summary>
        [Register("android/provider/ContactsContract$Contacts", DoNotGenerateAcw = true)]
        public class Contacts : Java.Lang.Object
        {
            public const string ContentType = "vnd.android.cursor.dir/contact";
            public const string ContentItemType = "vnd.android.cursor.item/contact";

            Contacts()
            {
            }

            public static Uri ContentUri => Uri.Parse("content://" + Authority + "/contacts");

            public static Uri ContentFilterUri => Uri.Parse("content://" + Authority + "/contacts/filter");

            [Register("android/provider/ContactsContract$Contacts$Photo", DoNotGenerateAcw = true)]
            public sealed class Photo : Java.Lang.Object
            {
                public const string ContentDirectory = "photo";
                public const string DisplayPhoto = "display_photo";

                Photo()
                {
                }
            }

            public static class InterfaceConsts
            {
                public const string Id = "_id";
                public const string Count = "_count";
                public const string DisplayName = "display_name";
                public const string DisplayNamePrimary = "display_name";
                public const string HasPhoneNumber = "has_phone_number";
                public const string PhotoId = "photo_id";
                public const string PhotoUri = "photo_uri";
                public const string PhotoThumbnailUri = "photo_thumb_uri";
                public const string LookupKey = "lookup";
                public const string Starred = "starred";
                public const string TimesContacted = "times_contacted";
                public const string InVisibleGroup = "in_visible_group";
            }
        }

        [Register("android/provider/ContactsContract$Data", DoNotGenerateAcw = true)]
        public sealed class Data : Java.Lang.Object
        {
            public const string ContentType = "vnd.android.cursor.dir/data";

            Data()
            {
            }

            public static Uri ContentUri => Uri.Parse("content://" + Authority + "/data");

            /// <summary>
            /// This is a subset of the real Data columns: data4 to data15 and the other columns
            /// Android defines are absent.
            /// </summary>
            public static class InterfaceConsts
            {
                public const string Id = "_id";
                public const string ContactId = "contact_id";
                public const string RawContactId = "raw_contact_id";
                public const string Mimetype = "mimetype";
                public const string Data1 = "data1";
                public const string Data2 = "data2";
                public const string Data3 = "data3";
                public const string IsPrimary = "is_primary";
                public const string IsSuperPrimary = "is_super_primary";
                public const string DisplayName = "display_name";
                public const string HasPhoneNumber = "has_phone_number";
                public const string PhotoId = "photo_id";
                public const string PhotoUri = "photo_uri";
                public const string PhotoThumbnailUri = "photo_thumb_uri";
                public const string LookupKey = "lookup";
            }
        }

        [Register("android/provider/ContactsContract$PhoneLookup", DoNotGenerateAcw = true)]
        public sealed class PhoneLookup : Java.Lang.Object
        {
            PhoneLookup()
            {
            }

            /// <summary>Append the (encoded) phone number as a path segment; matches numbers as Android's loose compare does.</summary>
            public static Uri ContentFilterUri => Uri.Parse("content://" + Authority + "/phone_lookup");

            /// <summary>
            /// There are fewer columns here than the real PhoneLookup exposes; the values given
            /// match Android's.
            /// </summary>
            public static class InterfaceConsts
            {
                public const string Id = "_id";
                public const string DisplayName = "display_name";
                public const string Number = "number";
                public const string Type = "type";
                public const string Label = "label";
                public const string NormalizedNumber = "normalized_number";
                public const string HasPhoneNumber = "has_phone_number";
                public const string PhotoId = "photo_id";
                public const string PhotoUri = "photo_uri";
                public const string PhotoThumbnailUri = "photo_thumb_uri";
                public const string LookupKey = "lookup";
                public const string InVisibleGroup = "in_visible_group";
            }
        }

        /// <summary>
        /// Only Phone, Email and StructuredName are declared here; the real class has more data
        /// kinds, such as Organization, StructuredPostal and Nickname.
        /// </summary>
        [Register("android/provider/ContactsContract$CommonDataKinds", DoNotGenerateAcw = true)]
        public sealed class CommonDataKinds : Java.Lang.Object
        {
            CommonDataKinds()
            {
            }

            /// <summary>
            /// This class holds only columns, MIME types and URIs; the real Phone class also has
            /// static helpers that turn a phone type into its label, which this one lacks.
            /// </summary>
            [Register("android/provider/ContactsContract$CommonDataKinds$Phone", DoNotGenerateAcw = true)]
            public sealed class Phone : Java.Lang.Object
            {
                public const string ContentItemType = "vnd.android.cursor.item/phone_v2";
                public const string ContentType = "vnd.android.cursor.dir/phone_v2";
                public const string Number = "data1";
                public const string NormalizedNumber = "data4";

                Phone()
                {
                }

                public static Uri ContentUri => Uri.Parse("content://" + Authority + "/data/phones");

                public static Uri ContentFilterUri => Uri.Parse("content://" + Authority + "/data/phones/filter");

                public static class InterfaceConsts
                {
                    public const string Id = "_id";
                    public const string ContactId = "contact_id";
                    public const string RawContactId = "raw_contact_id";
                    public const string DisplayName = "display_name";
                    public const string Mimetype = "mimetype";
                    public const string Data = "data1";
                    public const string Type = "data2";
                    public const string Label = "data3";
                    public const string IsPrimary = "is_primary";
                    public const string HasPhoneNumber = "has_phone_number";
                    public const string PhotoId = "photo_id";
                    public const string PhotoUri = "photo_uri";
                    public const string PhotoThumbnailUri = "photo_thumb_uri";
                    public const string LookupKey = "lookup";
                }
            }

            /// <summary>
            /// As with Phone, the real class's static type-label helpers are absent here.
            /// </summary>
            [Register("android/provider/ContactsContract$CommonDataKinds$Email", DoNotGenerateAcw = true)]
            public sealed class Email : Java.Lang.Object
            {
                public const string ContentItemType = "vnd.android.cursor.item/email_v2";
                public const string ContentType = "vnd.android.cursor.dir/email_v2";
                public const string Address = "data1";

                Email()
                {
                }

                public static Uri ContentUri => Uri.Parse("content://" + Authority + "/data/emails");

                public static Uri ContentFilterUri => Uri.Parse("content://" + Authority + "/data/emails/filter");

                public static class InterfaceConsts
                {
                    public const string Id = "_id";
                    public const string ContactId = "contact_id";
                    public const string RawContactId = "raw_contact_id";
                    public const string DisplayName = "display_name";
                    public const string Mimetype = "mimetype";
                    public const string Data = "data1";
                    public const string Type = "data2";
                    public const string Label = "data3";
                    public const string IsPrimary = "is_primary";
                    public const string HasPhoneNumber = "has_phone_number";
                    public const string PhotoId = "photo_id";
                    public const string PhotoUri = "photo_uri";
                    public const string PhotoThumbnailUri = "photo_thumb_uri";
                    public const string LookupKey = "lookup";
                }
            }

            /// <summary>
            /// The real class also defines prefix, middle name, suffix and phonetic name columns,
            /// which are absent here.
            /// </summary>
            [Register("android/provider/ContactsContract$CommonDataKinds$StructuredName", DoNotGenerateAcw = true)]
            public sealed class StructuredName : Java.Lang.Object
            {
                public const string ContentItemType = "vnd.android.cursor.item/name";
                public const string DisplayName = "data1";
                public const string GivenName = "data2";
                public const string FamilyName = "data3";

                StructuredName()
                {
                }
            }
        }
    }
}
