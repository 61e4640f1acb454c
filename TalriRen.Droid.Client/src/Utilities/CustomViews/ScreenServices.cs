using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Vernacular;

namespace TalriRen.Droid.Client.Utilities.CustomViews
{
    public static class ScreenServices
    {
        public static int ConvertDpToPx(Context context, int dp)
        {
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, context.Resources.DisplayMetrics);
        }

        public static void ShowNoInternetPopup(Context context)
        {
            var popup = new PopupDialog(context);
            popup.SetTitle(Catalog.GetString("No Internet Connection"));
            popup.SetMessage(Catalog.GetString("Please connect to the internet and try again."));
            popup.SetNeutralBtn(Catalog.GetString("OK"), () => { });
            popup.Show();
        }

        /// <summary>
        /// Enables or disables every view inside the group, at every depth; the group itself is
        /// left as it is.
        /// </summary>
        public static void EnableDisableViewGroup(this ViewGroup viewGroup, bool enabled)
        {
            for (int i = 0; i < viewGroup.ChildCount; i++)
            {
                var view = viewGroup.GetChildAt(i);
                view.Enabled = enabled;
                var group = view as ViewGroup;
                if (group != null)
                    group.EnableDisableViewGroup(enabled);
            }
        }

        /// <summary>
        /// Manufacturer and model, e.g. "Samsung SM-G900F"; a model name that already starts with
        /// the manufacturer is given alone.
        /// </summary>
        public static string GetDeviceModel(Context context)
        {
            string manufacturer = Build.Manufacturer ?? string.Empty;
            string model = Build.Model ?? string.Empty;
            if (model.StartsWith(manufacturer, StringComparison.OrdinalIgnoreCase))
                return model;
            return manufacturer + " " + model;
        }

        public static int ScreenHeightPX(this Activity activity)
        {
            return activity.Resources.DisplayMetrics.HeightPixels;
        }

        /// <summary>
        /// Height of the system status bar in pixels, or 0 when the system does not tell it.
        /// </summary>
        public static int GetStatusBarHeight(this Activity activity)
        {
            int resourceId = activity.Resources.GetIdentifier("status_bar_height", "dimen", "android");
            return resourceId > 0 ? activity.Resources.GetDimensionPixelSize(resourceId) : 0;
        }
    }
}
