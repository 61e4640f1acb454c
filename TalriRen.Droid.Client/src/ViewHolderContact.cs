using Android.Views;
using Android.Widget;
using TalriRen.Droid.Client.CustomViews;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// View holder cached on a contact row. It derives from Java.Lang.Object so it can be stored in
    /// a View Tag.
    /// </summary>
    class ViewHolderContact : Java.Lang.Object
    {
        /// <summary>
        /// Gets or sets the M tv contact.
        /// </summary>
        /// <value>
        /// The M tv contact.
        /// </value>
        public OBVANEX_HelveticaTV MTvContact { get; set; }

        /// <summary>
        /// Gets or sets the contact details.
        /// </summary>
        /// <value>
        /// The contact details.
        /// </value>
        public OBVANEX_HelveticaTV ContactDetails { get; set; }

        /// <summary>
        /// Gets or sets the M iv contact.
        /// </summary>
        /// <value>
        /// The M iv contact.
        /// </value>
        public ImageView MIvContact { get; set; }
    }
}
