namespace TalriRen.Droid.Client.Utilities
{
    /// <summary>
    /// One phone number or e-mail address of a device contact, as the contact pickers list it.
    /// </summary>
    public class Contact
    {
        /// <summary>
        /// The contact's id in the contacts provider; its photo is looked up by it.
        /// </summary>
        public long Id { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// The kind of number or address, e.g. "Mobile" or "Work".
        /// </summary>
        public string Label { get; set; }

        public string Phone { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// Null when the contact has no photo.
        /// </summary>
        public string PhotoId { get; set; }
    }
}
