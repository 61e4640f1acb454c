/*
 * Feeds a list of simple popup models into a list view, one inflated row per item. GetView reuses
 * recycled rows and writes the item's text into the row's text view. Selected items are coloured
 * cyan and all others rouge. Positions serve as item ids, and GetItem wraps the model as a Java
 * object for the Android side.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Droid.Client.Utilities.AndroidModels;
using static TalriRen.Droid.Client.Utilities.ObjectExtension;

namespace TalriRen.Droid.Client.Adapters
{
    public class OBVANEX_GeneralPopupAdapter : BaseAdapter
    {
        const int ROW_ITEM_RESOURCE = Resource.Layout.OBVANEX_General_Popup_Row_Item;
        readonly Activity _context;
        readonly IList<OBVANEX_SimplePopupModel> _items;
        readonly LayoutInflater inflater;

        public OBVANEX_GeneralPopupAdapter(Activity ctx, List<OBVANEX_SimplePopupModel> items)
        {
            _context = ctx;
            _items = items;
            // The "layout_inflater" system service string is the key Android uses for the layout
            // inflater.
            inflater = (LayoutInflater)ctx.GetSystemService("layout_inflater");
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // BaseAdapter must return a Java.Lang.Object, so the managed model goes through
            // ToJavaObject.
            return _items[position].ToJavaObject();
        }

        public override long GetItemId(int position)
        {
            // Ids are just positions, so they stay stable only while the list is not reordered or
            // changed.
            return position;
        }

        public override int Count
        {
            get
            {
                return _items.Count;
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row keeps whatever the last item left on it, so every property below is
            // set again on each call.
            View row = convertView ?? inflater.Inflate(ROW_ITEM_RESOURCE, parent, false);
            row.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvPopupRowItem).Text = _items[position].Text;
            // Keeping the text view unfocusable lets the list row itself take focus and item
            // clicks.
            row.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvPopupRowItem).Focusable = false;
            row.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvPopupRowItem).FocusableInTouchMode = false;
            // Both branches set a colour, so a recycled row from a selected item doesn't stay cyan
            // when it shows an unselected one.
            if (_items[position].IsSelected)
            {
                row.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvPopupRowItem).SetTextColor(_context.Resources.GetColor(Resource.Color.colorcyan));
            }
            else {
                row.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvPopupRowItem).SetTextColor(_context.Resources.GetColor(Resource.Color.colorrouge));

            }
            return row;
        }
    }
}
