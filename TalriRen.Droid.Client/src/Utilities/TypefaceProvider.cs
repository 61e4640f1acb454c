/*
 * Loads font files from the app's assets and keeps them in a static dictionary keyed by file name,
 * so each file is read at most once per process. The public accessors only choose a fixed asset
 * file name, plus an optional style, and delegate to GetTypeFace. A failed load returns the system
 * default typeface and is not cached, so the next call tries the file again.
 */
namespace TalriRen.Droid.Client.Utilities
{
    using System.Collections.Generic;

    using Android.Content;
    using Android.Graphics;

    public static class TypeFaceProvider
    {
        /// <summary>
        /// The 5 is only the starting capacity; the dictionary grows if more files are loaded.
        /// </summary>
        private static readonly Dictionary<string, Typeface> sTypeFaces = new Dictionary<string, Typeface>(5);

        private static Typeface GetTypeFace(Context context, string fileName, TypefaceStyle style = TypefaceStyle.Normal)
        {
            // A cache hit ignores `style`, so the style given on a file's first successful load is
            // what every later caller gets.
            if (sTypeFaces.ContainsKey(fileName))
            {
                return sTypeFaces[fileName];
            }

            try
            {
                var typeFace = Typeface.CreateFromAsset(context.Assets, fileName);
                typeFace = Typeface.Create(typeFace, style);
                sTypeFaces.Add(fileName, typeFace);
                return typeFace;
            }
            catch (System.Exception)
            {
            }

            // Reached only when asset loading or styling threw.
            return Typeface.Default;
        }

        public static Typeface Helvetica(Context context, TypefaceStyle style = TypefaceStyle.Normal)
        {
            return GetTypeFace(context, "Roboto-Light.ttf", style);
        }

        public static Typeface VolkswagenNormal(Context context)
        {
            return GetTypeFace(context, "Teltara Regular.ttf");
        }

        public static Typeface VolkswagenBold(Context context)
        {
            return GetTypeFace(context, "Teltara Bold.ttf");
        }

        public static Typeface VolkswagenMedium(Context context)
        {
            return GetTypeFace(context, "Teltara-Serial-Medium-Regular.ttf");
        }
    }
}
