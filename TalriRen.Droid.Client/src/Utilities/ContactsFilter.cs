using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Provider;
using TalriRen.Droid.Client.Utilities;

namespace TalriRen.Utilities
{
    /// <summary>
    /// The device's contacts for the contact pickers, read once by Initialize (the main screen
    /// calls it in the background): one entry per phone number and per e-mail address, by name.
    /// </summary>
    public static class ContactsFilter
    {
        public static IList<Contact> EmailContacts { get; private set; }

        public static IList<Contact> PhoneContacts { get; private set; }

        /// <summary>
        /// Every phone number and e-mail address entry.
        /// </summary>
        public static IList<Contact> AllContacts { get; private set; }

        public static void Initialize()
        {
            var phones = Read(ContactsContract.CommonDataKinds.Phone.ContentUri, (contact, value) => contact.Phone = value);
            var emails = Read(ContactsContract.CommonDataKinds.Email.ContentUri, (contact, value) => contact.Email = value);
            PhoneContacts = phones;
            EmailContacts = emails;
            AllContacts = phones.Concat(emails).OrderBy(c => c.DisplayName).ToList();
        }

        /// <summary>
        /// The data rows of one kind (the value is in data1, its label in data3) as contacts.
        /// </summary>
        static List<Contact> Read(Android.Net.Uri uri, System.Action<Contact, string> setValue)
        {
            var contacts = new List<Contact>();
            string[] projection =
            {
                ContactsContract.Data.InterfaceConsts.ContactId,
                ContactsContract.Data.InterfaceConsts.DisplayName,
                ContactsContract.Data.InterfaceConsts.Data1,
                ContactsContract.Data.InterfaceConsts.Data3,
                ContactsContract.Data.InterfaceConsts.PhotoId
            };
            using (var cursor = Application.Context.ContentResolver.Query(uri, projection, null, null, ContactsContract.Data.InterfaceConsts.DisplayName))
            {
                while (cursor != null && cursor.MoveToNext())
                {
                    var value = cursor.GetString(2);
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        continue;
                    }
                    var contact = new Contact
                    {
                        Id = cursor.GetLong(0),
                        DisplayName = cursor.GetString(1) ?? value,
                        Label = cursor.GetString(3),
                        PhotoId = cursor.GetString(4)
                    };
                    setValue(contact, value);
                    contacts.Add(contact);
                }
            }
            return contacts;
        }
    }
}
