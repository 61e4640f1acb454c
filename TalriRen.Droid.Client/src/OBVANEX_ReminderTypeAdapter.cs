/*
 * Binds a list of OBVANEX_SoundModel entries to reminder rows, showing each Title in green when
 * Selected is true and in gray otherwise. The adapter only reads the list. A caller changes
 * Selected on that same list, and the change shows once the list is redrawn.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using TalriRen.Data.CommonDataObjects.CommonTaskModules;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Droid.Client.Utilities;
using TalriRen.ViewModels;
using TalriRen.Data;
using Vernacular;
using TalriRen.Utilities;
using System.Collections;

namespace TalriRen.Droid.Client
{
    public class OBVANEX_ReminderTypeAdapter : BaseAdapter
    {
        private const int ROW_ITEM_RESOURCE = Resource.Layout.OBVANEX_Reminder_item;
        private readonly Activity _context;
        private readonly IList<OBVANEX_SoundModel> _items;
        private readonly LayoutInflater inflater;

        public OBVANEX_ReminderTypeAdapter(Activity ctx, List<OBVANEX_SoundModel> items)
        {
            _context = ctx;
            _items = items;
            inflater = (LayoutInflater)ctx.GetSystemService(Context.LayoutInflaterService);
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return _items[position].ToJavaObject();
        }

        public override long GetItemId(int position)
        {
            // IDs are plain positions, so an item's ID changes if the list is reordered.
            return position;
        }

        public override int Count
        {
            get { return _items.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Inflating against the parent without attaching gives a new row the parent's layout
            // parameters, and a recycled row is reused as it is.
            var view = convertView ?? inflater.Inflate(ROW_ITEM_RESOURCE, parent, false);

            view.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvReminderItem).Text = _items[position].Title;

            // Turning off focus on the text view keeps focus from landing on it, so taps go to the
            // list item.
            view.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvReminderItem).Focusable = false;

            view.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvReminderItem).FocusableInTouchMode = false;

            // The color is set in both branches because a recycled row may still carry the color
            // of the other state.
            if (_items[position].Selected)
            {
                view.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvReminderItem).SetTextColor(_context.Resources.GetColor(Resource.Color.green));
            }
            else
            {
                view.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvReminderItem).SetTextColor(_context.Resources.GetColor(Resource.Color.barGray));
            }

            return view;
        }
    }
}
