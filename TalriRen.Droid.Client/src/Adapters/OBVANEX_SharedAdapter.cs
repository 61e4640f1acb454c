using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using TalriRen.Data;
using TalriRen.Droid.Client.Utilities;

namespace TalriRen.Droid.Client.Adapters
{
    /// <summary>
    /// The people a task is shared with, or an event's invitees: name, and the address below it
    /// when it differs from the name.
    /// </summary>
    public class OBVANEX_SharedAdapter : BaseAdapter
    {
        private const int SHARED_ITEM_RESOURCE = Resource.Layout.Row_Layout_Shared;
        private readonly LayoutInflater inflater;

        public OBVANEX_SharedAdapter(Context context, List<OBVANEX_Shared> sharedList)
        {
            SharedList = sharedList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }

        /// <summary>
        /// Callers swap in a new list and then call NotifyDataSetChanged.
        /// </summary>
        public List<OBVANEX_Shared> SharedList { get; set; }

        public override int Count
        {
            get { return SharedList == null ? 0 : SharedList.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return SharedList[position].ToJavaObject();
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? inflater.Inflate(SHARED_ITEM_RESOURCE, parent, false);
            var shared = SharedList[position];
            // Typed-in participants have no name of their own, only the address.
            var name = string.IsNullOrEmpty(shared.Name) ? shared.Email : shared.Name;
            var emailView = view.FindViewById<TextView>(Resource.Id.row_shared_email);

            view.FindViewById<TextView>(Resource.Id.row_shared_name).Text = name;
            emailView.Text = shared.Email;
            emailView.Visibility = string.IsNullOrEmpty(shared.Email) || shared.Email == name ? ViewStates.Gone : ViewStates.Visible;
            return view;
        }
    }
}
