/*
 * Binds a list of birthday tasks to rows of the BirthdayListItem layout, one row per task in the
 * list given at construction. Each row shows the task's end date as an upper-case month and day,
 * and the task text with "Birthday -" replaced by a space. A star appears only for high-priority
 * tasks.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using TalriRen.Data;
using TalriRen.ViewModels;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Utilities;
using View = Android.Views.View;
using Object = Java.Lang.Object;

namespace TalriRen.Droid.Client.Adapters
{
    public class OBVANEX_BirthdaysAdapter : BaseAdapter
    {
        const int BD_ITEM_RESOURCE = Resource.Layout.BirthdayListItem;
        Activity _context;

        List<OBVANEX_Task> _bdTasks;
        LayoutInflater inflater;
        TasksViewModel _vm;

        public OBVANEX_BirthdaysAdapter(Activity ctx, List<OBVANEX_Task> birthdays)
        {
            _context = ctx;
            _bdTasks = birthdays;
            _vm = ServiceContainer.Resolve<TasksViewModel>();

            this.inflater = (LayoutInflater)ctx.GetSystemService(Context.LayoutInflaterService);
        }

        public override int Count
        {
            get { return this._bdTasks.Count; }  // return number of items in your list
        }

        public override Object GetItem(int position)
        {
            return this._bdTasks [position].ToJavaObject();
        }

        public override long GetItemId(int position)
        {
            // The row id is just the index, so ids change whenever the list is reordered.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            // Recycled rows are reused as they are, so both texts and the star's visibility are
            // set on every call to avoid showing a previous row's values.
            if (view == null)
            {
                view = this.inflater.Inflate(BD_ITEM_RESOURCE, parent, false);
            }

            TextView txtDate = view.FindViewById<TextView>(Resource.Id.tvBirthdayDateValue);
            TextView txtTask = view.FindViewById<TextView>(Resource.Id.tvBirthday);

            // A missing EndDate leaves the date empty; otherwise the month abbreviation follows
            // the current culture, e.g. 5 March gives "MAR 05".
            txtDate.Text = this._bdTasks[position].EndDate.HasValue ? this._bdTasks[position].EndDate.Value.ToString("MMM dd").ToUpper() : string.Empty;
            // Replace hits every occurrence, and the space it inserts adds to any space already
            // there: "Birthday - X" becomes two spaces followed by "X".
            txtTask.Text = this._bdTasks[position].Text.Replace("Birthday -", " ");
            // Only High priority shows the filled star; any other value hides it but keeps its space
            // as Invisible.
            if (this._bdTasks[position].Priority == (int)ETaskPriority.High)
            {
                view.FindViewById<ImageView>(Resource.Id.bdstarNotChecked).SetBackgroundResource(Resource.Drawable.starchecked);
                view.FindViewById<ImageView>(Resource.Id.bdstarNotChecked).Visibility = ViewStates.Visible;
            }
            else
            {
                view.FindViewById<ImageView>(Resource.Id.bdstarNotChecked).Visibility = ViewStates.Invisible;
            }

            return view;
        }

        /// <summary>
        /// Applies one typeface from TypeFaceProvider to both text views of a row.
        /// </summary>
        private void SetTextFonts(View v)
        {
            Typeface typeface = TypeFaceProvider.VolkswagenNormal(this._context);

            v.FindViewById<TextView>(Resource.Id.tvBirthdayDateValue).Typeface = typeface;
            v.FindViewById<TextView>(Resource.Id.tvBirthday).Typeface = typeface;
        }
    }
}
