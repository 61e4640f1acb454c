using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using TalriRen.Droid.Client.Utilities;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// A plain list of contacts: the name, and below it the phone number or, without one, the
    /// e-mail address.
    /// </summary>
    public class ContactsLVAdapter : BaseAdapter
    {
        private const int CONTACT_ITEM_RESOURCE = Resource.Layout.Row_Contact;
        private readonly IList<Contact> contacts;
        private readonly LayoutInflater inflater;

        public ContactsLVAdapter(Context context, IList<Contact> contacts)
        {
            this.contacts = contacts;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }

        public override int Count
        {
            get { return contacts == null ? 0 : contacts.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return contacts[position].ToJavaObject();
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? inflater.Inflate(CONTACT_ITEM_RESOURCE, parent, false);
            var contact = contacts[position];
            view.FindViewById<TextView>(Resource.Id.Row_Contact_tv_top).Text = contact.DisplayName;
            view.FindViewById<TextView>(Resource.Id.contact_details_bottom).Text = contact.Phone ?? contact.Email;
            return view;
        }
    }
}
