/*
 * Turns the edited task's end date, all-day flag and recurrence into the texts of the date and
 * time panel. Show stores the task, sets every label and raises PropertyChanged for each one; the
 * reminder header reads the stored task.
 */
using System;
using System.ComponentModel;
using TalriRen.Data;
using TalriRen.Utilities;

namespace TalriRen.ViewModels
{
    /// <summary>
    /// The labels of the date and time panel of the task being edited; TasksViewModel shows each
    /// change of the task's date or time here.
    /// </summary>
    public class TimeViewModel : INotifyPropertyChanged
    {
        const string NotSetLabel = "Click to set";

        /// <summary>
        /// The task from the last Show call; null until then, which makes the reminder header the
        /// generic text.
        /// </summary>
        OBVANEX_Task shown;
        string repeatLabel;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Month { get; private set; }

        public string Year { get; private set; }

        public string DayOfMonth { get; private set; }

        public string DueDateLabel { get; private set; }

        public string DueTimeLabel { get; private set; }

        public string RepeatLabel
        {
            get { return repeatLabel; }
            // Setting the label always raises its change event, even when the value is the same.
            set
            {
                repeatLabel = value;
                Raise("RepeatLabel");
            }
        }

        /// <summary>
        /// Title of the reminder date and time picker.
        /// </summary>
        public string GetSetReminderHeader()
        {
            // An empty or whitespace-only task text falls back to the generic title.
            return shown == null || string.IsNullOrWhiteSpace(shown.Text) ? "Set reminder" : "Remind me: " + shown.Text.Trim();
        }

        internal void Show(OBVANEX_Task task)
        {
            shown = task;
            var date = task.EndDate;
            // Month, year and day use the current culture's formats and stay empty for a task
            // without a date.
            Month = date.HasValue ? date.Value.ToString("MMM") : string.Empty;
            Year = date.HasValue ? date.Value.ToString("yyyy") : string.Empty;
            DayOfMonth = date.HasValue ? date.Value.ToString("dd") : string.Empty;
            // A date equal to today gives "Today" and one a day later "Tomorrow". Any other date,
            // past or far ahead, shows its weekday name.
            DueDateLabel = !date.HasValue ? "Set due date"
                : date.Value.Date == DateTime.Today ? "Today"
                : date.Value.Date == DateTime.Today.AddDays(1) ? "Tomorrow"
                : date.Value.ToString("dddd");
            // The time label shows only for a dated task that is not all-day, in the culture's
            // short time format.
            DueTimeLabel = date.HasValue && !task.AllDay ? date.Value.ToString("t") : "Set due time";
            foreach (var name in new[] { "Month", "Year", "DayOfMonth", "DueDateLabel", "DueTimeLabel" })
            {
                Raise(name);
            }
            // This relies on Reccurence being set whenever IsRepeated is true; the label comes
            // from the unit's TaskRecurrenceUnit text.
            RepeatLabel = task.IsRepeated ? ((TaskRecurrenceUnit)task.Reccurence.Unit).Value : NotSetLabel;
        }

        void Raise(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
