namespace TalriRen.Utilities
{
    /// <summary>
    /// Kind of task (OBVANEX_Task.TaskType) and of action offered for it.
    /// </summary>
    public enum ETaskType
    {
        Task = 0,
        Email = 1,
        PhoneNumber = 2,
        AccountCredentials = 3,
        Website = 4,
        Location = 5,
        Appointment = 6,
        ShoppingList = 7,
        Contact = 8,
        Notes = 9,
        Network = 10,
        SubAccount = 11,
        Pay = 12,
        Birthday = 13,
        Links = 14,
        Note = 15,
        Recipes = 16,
        TelephoneCalleSoon = 17,
        SendText = 18,
        SendEmail = 19,
        Clock = 20,
        Call = 21,
        SMS = 22,
        Map = 23,
        GPS = 24,
        Web = 25,
        Label = 26,
        Invite = 27,
        Calendar = 28,
        None = 29,
        FaceBookFriend = 30,
        Custom = 31,
        Smart = 32,
        Text = 33,
        Errand = 34,
        Gift = 35,
        OnlinePayment = 36,
        Wall = 37,
        Normal = 38,
        PhoneCall = 39,
        VideoCall = 40,
        TextMessage = 41,
        Facebook = 42,
        Twitter = 43,
        Reminder = 44
    }

    public static class ETaskTypeExtensions
    {
        /// <summary>
        /// The keyword that starts a typed task of this kind: its name and a space ("Invite ").
        /// </summary>
        public static string Value(this ETaskType type)
        {
            return type.ToString() + " ";
        }
    }
}
