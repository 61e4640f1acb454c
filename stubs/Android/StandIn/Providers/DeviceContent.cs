// Stand-in helper: the device's content (calendar and contacts providers) as the stand-in
// framework and the device commands reach it.
using System;
using Android.Content;

namespace StandIn
{
    public static class DeviceContent
    {
        /// <summary>The resolver of a context (Context.ContentResolver).</summary>
        public static ContentResolver ResolverFor(Context context)
        {
            return new ContentResolver(context);
        }

        /// <summary>Adds a contact with one mobile number and one e-mail address (device command `contact`).</summary>
        public static void AddContact(string name, string phone, string email)
        {
            Providers.ContactsProvider.AddContact(name, phone, email);
        }
    }
}
