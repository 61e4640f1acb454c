using System.Collections.Generic;
using System.Text;

namespace TalriRen.Utilities
{
    /// <summary>
    /// App-wide values: the reminder choices, device facts set at start and measured UI heights.
    /// </summary>
    public static class ClientConstants
    {
        /// <summary>
        /// The reminder choice that fires at the due moment.
        /// </summary>
        public static string OnTime
        {
            get { return "On time"; }
        }

        static readonly Dictionary<string, int> reminderNotificationValues = new Dictionary<string, int>
        {
            { "On time", 0 },
            { "5 minutes before", 5 * 60 },
            { "15 minutes before", 15 * 60 },
            { "30 minutes before", 30 * 60 },
            { "1 hour before", 60 * 60 },
            { "2 hours before", 2 * 60 * 60 },
            { "1 day before", 24 * 60 * 60 },
            { "2 days before", 2 * 24 * 60 * 60 }
        };

        /// <summary>
        /// Reminder choices in list order: the text shown (and stored in the settings) and how
        /// many seconds before the due moment the reminder fires.
        /// </summary>
        public static Dictionary<string, int> ReminderNotificationValues
        {
            get { return reminderNotificationValues; }
        }

        /// <summary>
        /// Height the notification center opens by.
        /// </summary>
        public static int NotificationCenterDelta { get; set; }

        /// <summary>
        /// Measured height of the bottom text of the attribute bars.
        /// </summary>
        public static int HEIGHTOFATTRIBUTEBARS_BOTTOM_TEXT_HEIGHT { get; set; }

        public static string LOCATION { get; set; }

        public static string OS_VERSION { get; set; }

        public static string APP_VERSION { get; set; }

        /// <summary>
        /// Body of a bug report e-mail: room for the report and the device facts.
        /// </summary>
        public static string FEEDBACK_EMAIL_BUG_TEMPLATE()
        {
            return FeedbackTemplate("Please describe the bug and the steps that lead to it:");
        }

        /// <summary>
        /// Body of a suggestion e-mail: room for the suggestion and the device facts.
        /// </summary>
        public static string FEEDBACK_EMAIL_SUGGESTION_TEMPLATE()
        {
            return FeedbackTemplate("I have a suggestion to make:");
        }

        static string FeedbackTemplate(string opening)
        {
            var text = new StringBuilder();
            text.Append(opening).Append('\n').Append('\n').Append('\n').Append('\n');
            text.Append("-----").Append('\n');
            text.Append("Device: ").Append(OS_VERSION ?? string.Empty).Append('\n');
            text.Append(APP_VERSION ?? string.Empty).Append('\n');
            text.Append("Language: ").Append(LOCATION ?? string.Empty).Append('\n');
            return text.ToString();
        }
    }
}
