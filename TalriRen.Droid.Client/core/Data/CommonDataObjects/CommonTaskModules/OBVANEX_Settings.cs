using System;
using SQLite;

namespace TalriRen.Data.CommonDataObjects.CommonTaskModules
{
    /// <summary>
    /// The user's settings (one row, made with its defaults on the first run).
    /// </summary>
    [Table("OBVANEX_Settings")]
    public class OBVANEX_Settings
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        /// <summary>
        /// True once the user skipped signing in, so the app opens Main directly.
        /// </summary>
        public bool HasSkipped { get; set; }

        /// <summary>
        /// TaskRabbit actions bar state, a RabbitActionsEnabled value.
        /// </summary>
        public int ActionsBar { get; set; }

        public bool TaskRabbitIsConnected { get; set; }

        public bool IsWeatherAlertsDisabled { get; set; }

        public bool IsDailyAgendaDisabled { get; set; }

        /// <summary>
        /// Default task reminder: a key of ClientConstants.ReminderNotificationValues.
        /// </summary>
        public string DefaultReminder { get; set; }

        /// <summary>
        /// Default event reminder: a key of ClientConstants.ReminderNotificationValues, or null
        /// for none.
        /// </summary>
        public string DefaultEventReminder { get; set; }

        public bool IsTempUnitsCelcius { get; set; }

        /// <summary>
        /// 1 = sound effects on, 0 = off.
        /// </summary>
        public int SoundEffects { get; set; }

        /// <summary>
        /// 1 = Sunday, 2 = Monday.
        /// </summary>
        public int FirstDayOfTheWeek { get; set; }

        public MissedCallActionType MissedCallAction { get; set; }

        /// <summary>
        /// Time of day of today's agenda alert (zero = not set yet).
        /// </summary>
        public TimeSpan AgendaForTodayAlertTime { get; set; }

        /// <summary>
        /// Time of day of tomorrow's agenda alert (zero = not set yet).
        /// </summary>
        public TimeSpan AgendaForTomorrowAlertTime { get; set; }
    }
}
