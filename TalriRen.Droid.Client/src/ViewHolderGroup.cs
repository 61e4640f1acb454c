/*
 * Holds references to the views of one group row: title, weather icon, date, divider, temperature
 * and plus button. Deriving from Java.Lang.Object lets an instance be stored as an Android View's
 * Tag.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using TalriRen.Utilities;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Droid.Client.Utilities;
using UrlImageViewHelper;

namespace TalriRen.Droid.Client
{
    internal class ViewHolderGroup : Java.Lang.Object
    {
        #region Group's

        public OBVANEX_VW_BOLD_TV GroupTitle { get; set; }
        public ImageView GroupWeather { get; set; }

        public OBVANEX_VW_LIGHT_TV GroupDate { get; set; }
        public OBVANEX_VW_LIGHT_TV GroupDivider { get; set; }
        public TextView Temperature { get; set; }
        public View PlusBtn { get; set; }

        #endregion Group's
    }
}
