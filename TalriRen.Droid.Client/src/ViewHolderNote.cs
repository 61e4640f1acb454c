/*
 * Holds the title, indicator, action button and trash icon of one note row, together with the
 * OBVANEX_Note shown in it; it derives from Java.Lang.Object.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using TalriRen.Data;
using TalriRen.Utilities;
using TalriRen.Droid.Client.Activities;
using Java.Lang;

namespace TalriRen.Droid.Client
{
    internal class ViewHolderNote : Java.Lang.Object
    {
        #region Note's

        public TextView Title { get; set; }
        public ImageView Indicator { get; set; }
        public ImageButton Action { get; set; }
        public ImageView TrashIcon { get; set; }

        #endregion Note's

        #region Note

        public OBVANEX_Note Note { get; set; }

        #endregion Note
    }
}
