/*
 * Shows contacts for the action screens as rows with a name, a label with a phone number or email,
 * and a cropped photo. The list starts empty and is replaced only by the three filter methods.
 * Each filter takes one of ContactsFilter's shared lists (all, phone or email contacts), keeps the
 * matches for the search text and refreshes the list. GetView only finds or creates the row's view
 * holder; filling it is posted to a main-thread Handler, so rows are populated on a later pass of
 * the main looper.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Java.IO;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Utilities;
using View = Android.Views.View;
using Object = Java.Lang.Object;
using Uri = Android.Net.Uri;
using TalriRen.Data;

namespace TalriRen.Droid.Client.Adapters
{
  public class OBVANEX_ContactsAdapterForActions : BaseAdapter
    {
        const int CONTACT_ITEM_RESOURCE = Resource.Layout.ContactItemInListView;
        readonly Activity _context;
        IList<Contact> _contacts;
        readonly LayoutInflater inflater;
        private Handler h;

        internal OBVANEX_ContactsAdapterForActions(Activity ctx)
        {
            _context = ctx;
            this._contacts = new List<Contact>();
            this.inflater = (LayoutInflater)ctx.GetSystemService(Context.LayoutInflaterService);
            h = new Handler(Looper.MainLooper);
        }

        public override int Count
        {
            // _contacts becomes null when a filter copies a null shared list, so a null list
            // counts as zero rows.
            get { if (_contacts != null) { return this._contacts.Count; } return 0; }
        }

        public override Object GetItem(int position)
        {
            return this._contacts[position].ToJavaObject();
        }

        public override long GetItemId(int position)
        {
            return position;
        }


        public override bool HasStableIds
        {
            get { return true; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolderContact _holderContact;
            View view = convertView;
            Contact c = this._contacts[position];

            if (view == null)
            {
                view = this.inflater.Inflate(CONTACT_ITEM_RESOURCE, parent, false);
                _holderContact = new ViewHolderContact();
                _holderContact.MTvContact = view.FindViewById<CustomViews.OBVANEX_HelveticaTV>(Resource.Id.tvContactName);
                _holderContact.MIvContact = view.FindViewById<ImageView>(Resource.Id.ivContactImage);
                _holderContact.ContactDetails = view.FindViewById<CustomViews.OBVANEX_HelveticaTV>(Resource.Id.tvContactLabel);
                view.Tag = _holderContact;
            }
            else
            {
                _holderContact = (ViewHolderContact)view.Tag;
            }

            // Population runs after GetView returns. The lambda captures this row's holder and
            // contact, and posts run in order, so when a recycled view is bound twice the later
            // binding wins.
            h.Post(() => { PupulateHolder(_holderContact, c); });
            return view;
        }

        private void PupulateHolder(ViewHolderContact holderContact, Contact c)
        {
            // Details read as "Label - Phone", falling back to the email when Phone is null: label
            // "Work", no phone and email E give "Work - E".
            holderContact.MTvContact.Text = c.DisplayName ?? "Unknown";

            holderContact.ContactDetails.Text = string.Format("{0} - {1}", c.Label, c.Phone ?? c.Email);
            // With no photo id the row gets the default contact drawable, and the return skips the
            // photo lookup below.
            if (c.PhotoId == null) { 
              holderContact.MIvContact.SetImageResource(Resource.Drawable.contact); 
              return; 
            }

            // The photo is read from the photo directory under the contact URI built from c.Id; a
            // missing photo file falls back to the default drawable.
            Uri uri = ContentUris.WithAppendedId(ContactsContract.Contacts.ContentUri, c.Id);
            Uri photoUri = Uri.WithAppendedPath(uri, ContactsContract.Contacts.Photo.ContentDirectory);

            try
            {
              var bitmap = MediaStore.Images.Media.GetBitmap(_context.ContentResolver, photoUri);
              var cropped = BitmapHelpers.GetCroppedBitmap(bitmap);
              holderContact.MIvContact.SetImageBitmap(cropped);
            }
            catch (FileNotFoundException)
            {
                holderContact.MIvContact.SetImageResource(Resource.Drawable.contact);
            }
        }

        public void FilterContactsByMail(string text)
        {

            // Empty text or a null shared list shows the shared list unfiltered. Matching is a
            // case-insensitive substring test on the name or the email.
            if (!string.IsNullOrEmpty(text) && ContactsFilter.EmailContacts != null)
            {

                _contacts = ContactsFilter.EmailContacts.Where(c => c.DisplayName.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0 || c.Email.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            }
            else
            {
                _contacts = ContactsFilter.EmailContacts;
            }
           NotifyDataSetChanged();

        }

        public void FilterContactsByNameAndNumber(string text)
        {

            // Works like the email filter but matches the name or the phone number, e.g. "55"
            // keeps any contact whose number contains 55.
            if (!string.IsNullOrEmpty(text) && ContactsFilter.PhoneContacts != null)
            {
                _contacts = ContactsFilter.PhoneContacts.Where(c => c.DisplayName.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0 || c.Phone.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            }
            else
            {
                _contacts = ContactsFilter.PhoneContacts;

            }
            NotifyDataSetChanged();

        }
        public void FilterContactsByName(string text)
        {
            // A contact with a null DisplayName makes IndexOf throw. ToList then never assigns, so
            // the previous list stays shown and the exception is logged wrapped.
            try
            {
              if (!string.IsNullOrEmpty(text) && ContactsFilter.AllContacts != null)
                {
                    _contacts =ContactsFilter.AllContacts.Where(c => c.DisplayName.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                }
                else
                {
                    _contacts = ContactsFilter.AllContacts;
                }
                NotifyDataSetChanged();
            }
            catch (NullReferenceException e)
            {
              //catch empty contacts crash
              var wrapException = new NullReferenceException("FilterContactsByName NRE", e);
              OBVANEXApp.LogException(wrapException);
           }
            
        }
    }
}
