// Stand-in for Mono.Android's Android.Provider.Settings (Secure: the device's ANDROID_ID) and
// MediaStore (camera intent names; images of content URIs, which the stand-in has none of).
using Android.Content;
using Android.Runtime;
using Uri = Android.Net.Uri;

namespace Android.Provider
{
    [Register("android/provider/Settings", DoNotGenerateAcw = true)]
    public sealed class Settings : Java.Lang.Object
    {
        Settings()
        {
        }

        [Register("android/provider/Settings$NameValueTable", DoNotGenerateAcw = true)]
        public class NameValueTable : Java.Lang.Object
        {
            public const string Name = "name";
            public const string Value = "value";

            internal NameValueTable()
            {
            }
        }

        [Register("android/provider/Settings$Secure", DoNotGenerateAcw = true)]
        public sealed class Secure : NameValueTable
        {
            public const string AndroidId = "android_id";

            Secure()
            {
            }

            public static Uri ContentUri => Uri.Parse("content://settings/secure");

            /// <summary>A secure setting of the device (android_id is a 16-digit hex id made once per device).</summary>
            public static string GetString(ContentResolver resolver, string name)
            {
                return StandIn.Providers.ProviderHost.GetSecureSetting(name);
            }
        }
    }

    [Register("android/provider/MediaStore", DoNotGenerateAcw = true)]
    public sealed class MediaStore : Java.Lang.Object
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ActionVideoCapture = "android.media.action.VIDEO_CAPTURE";
        public const string ExtraOutput = "output";

        MediaStore()
        {
        }

        [Register("android/provider/MediaStore$Images", DoNotGenerateAcw = true)]
        public sealed class Images : Java.Lang.Object
        {
            Images()
            {
            }

            [Register("android/provider/MediaStore$Images$Media", DoNotGenerateAcw = true)]
            public sealed class Media : Java.Lang.Object
            {
                Media()
                {
                }

                /// <summary>The stand-in device keeps no images (contact photos...): Android's FileNotFoundException.</summary>
                public static Android.Graphics.Bitmap GetBitmap(ContentResolver cr, Uri url)
                {
                    throw new Java.IO.FileNotFoundException("No content provider: " + url);
                }
            }
        }
    }
}
