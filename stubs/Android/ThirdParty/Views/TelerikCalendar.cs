// Stand-in for Telerik UI for Xamarin.Android's calendar (Com.Telerik.Widget.Calendar): RadCalendarView keeps its
// settings, selection, display date and mode and raises their events; it is a DatePicker here so that the device
// shows the selected day and selects one with `type ID yyyy-MM-dd`, and a horizontal swipe on it moves the shown
// week/month. Cells and events are not drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Telerik.Widget.Calendar.Events;
using JLong = Java.Lang.Long;

namespace Com.Telerik.Widget.Calendar
{
    public enum CalendarDisplayMode
    {
        Month,
        Week,
    }

    public enum CalendarSelectionMode
    {
        Single,
    }

    [Register("com/telerik/widget/calendar/RadCalendarView", DoNotGenerateAcw = true)]
    public class RadCalendarView : DatePicker
    {
        List<JLong> selectedDates = new List<JLong>();
        long displayDate = DayStart(DateTimeOffset.Now.ToUnixTimeMilliseconds());
        CalendarDisplayMode displayMode = CalendarDisplayMode.Month;
        bool syncing;
        float downX;

        public RadCalendarView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DateChanged += (sender, e) =>
            {
                if (syncing)
                    return;
                long day = new DateTimeOffset(new DateTime(e.Year, e.MonthOfYear + 1, e.DayOfMonth)).ToUnixTimeMilliseconds();
                SelectedDates = new List<JLong> { JLong.ValueOf(day) };
                DisplayDate = day;
            };
        }

        public CalendarAdapter Adapter { get; } = new CalendarAdapter();

        public EventAdapter EventAdapter { get; } = new EventAdapter();

        public CalendarGestureManager GestureManager { get; } = new CalendarGestureManager();

        public bool ShowGridLines { get; set; } = true;

        public bool ShowCellDecorations { get; set; } = true;

        public bool ShowTitle { get; set; } = true;

        public bool HorizontalScroll { get; set; }

        public CalendarSelectionMode SelectionMode { get; set; } = CalendarSelectionMode.Single;

        public IList<JLong> SelectedDates
        {
            set
            {
                var old = selectedDates;
                selectedDates = new List<JLong>();
                foreach (var date in value ?? new List<JLong>())
                    selectedDates.Add(JLong.ValueOf(DayStart(date.LongValue())));
                if (selectedDates.Count > 0)
                {
                    var day = DateTimeOffset.FromUnixTimeMilliseconds(selectedDates[0].LongValue()).LocalDateTime;
                    syncing = true;
                    UpdateDate(day.Year, day.Month - 1, day.Day);
                    syncing = false;
                }
                var context = new SelectionContext(old, selectedDates);
                if (context.DatesAdded().Count > 0 || old.Count != selectedDates.Count)
                    SelectedDatesChanged?.Invoke(this, new SelectedDatesChangedEventArgs(context));
            }
        }

        public long DisplayDate
        {
            get => displayDate;
            set
            {
                long old = displayDate;
                displayDate = DayStart(value);
                if (old != displayDate)
                    DisplayDateChanged?.Invoke(this, new DisplayDateChangedEventArgs(old, displayDate));
            }
        }

        public CalendarDisplayMode DisplayMode
        {
            get => displayMode;
            set
            {
                if (displayMode == value)
                    return;
                displayMode = value;
                DisplayModeChanged?.Invoke(this, new DisplayModeChangedEventArgs(value));
            }
        }

        public event EventHandler<SelectedDatesChangedEventArgs> SelectedDatesChanged;

        public event EventHandler<DisplayDateChangedEventArgs> DisplayDateChanged;

        public event EventHandler<DisplayModeChangedEventArgs> DisplayModeChanged;

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
                downX = e.GetX();
            else if (e.Action == MotionEventActions.Up && HorizontalScroll && Math.Abs(e.GetX() - downX) > 100)
            {
                int step = e.GetX() < downX ? 1 : -1;
                var shown = DateTimeOffset.FromUnixTimeMilliseconds(displayDate).LocalDateTime;
                shown = displayMode == CalendarDisplayMode.Week ? shown.AddDays(7 * step) : shown.AddMonths(step);
                DisplayDate = new DateTimeOffset(shown).ToUnixTimeMilliseconds();
            }
            return true;
        }

        static long DayStart(long millis)
        {
            return new DateTimeOffset(DateTimeOffset.FromUnixTimeMilliseconds(millis).LocalDateTime.Date).ToUnixTimeMilliseconds();
        }

        [Register("com/telerik/widget/calendar/RadCalendarView$SelectionContext", DoNotGenerateAcw = true)]
        public class SelectionContext : Java.Lang.Object
        {
            readonly List<JLong> added;

            internal SelectionContext(List<JLong> oldSelection, List<JLong> newSelection)
            {
                added = newSelection.FindAll(date => !oldSelection.Exists(d => d.LongValue() == date.LongValue()));
            }

            public IList<JLong> DatesAdded() => added;
        }

        public class SelectedDatesChangedEventArgs : EventArgs
        {
            public SelectedDatesChangedEventArgs(SelectionContext p0)
            {
                P0 = p0;
            }

            public SelectionContext P0 { get; }
        }

        public class DisplayDateChangedEventArgs : EventArgs
        {
            public DisplayDateChangedEventArgs(long p0, long p1)
            {
                P0 = p0;
                P1 = p1;
            }

            public long P0 { get; }

            public long P1 { get; }
        }

        public class DisplayModeChangedEventArgs : EventArgs
        {
            public DisplayModeChangedEventArgs(CalendarDisplayMode p1)
            {
                P1 = p1;
            }

            public CalendarDisplayMode P1 { get; }
        }
    }

    [Register("com/telerik/widget/calendar/CalendarAdapter", DoNotGenerateAcw = true)]
    public class CalendarAdapter : Java.Lang.Object
    {
        internal CalendarAdapter()
        {
        }

        public int DateTextPosition { get; set; }
        public int DayNameTextPosition { get; set; }
        public float DateTextSize { get; set; }
        public float DayNameTextSize { get; set; }
        public float TitleTextSize { get; set; }
        public int SelectedCellBackgroundColor { get; set; }
        public int TodayCellTextColor { get; set; }
        public int TodayCellSelectedTextColor { get; set; }
        public int TodayCellBorderColor { get; set; }
        public float TodayCellBorderWidth { get; set; }
        public int DayNameTextColor { get; set; }
        public Typeface SelectedCellTypeFace { get; set; }
        public Typeface DateTypeFace { get; set; }
        public Typeface DayNameTypeFace { get; set; }
        public Typeface TodayCellTypeFace { get; set; }
        public Typeface TitleTypeFace { get; set; }

        public void SetDateTextColor(int enabledColor, int disabledColor)
        {
        }
    }

    [Register("com/telerik/widget/calendar/CalendarGestureManager", DoNotGenerateAcw = true)]
    public class CalendarGestureManager : Java.Lang.Object
    {
        internal CalendarGestureManager()
        {
        }

        /// <summary>
        /// The setting is dropped, so a double tap never changes the display mode here. In
        /// Telerik's calendar this call turns that gesture on or off.
        /// </summary>
        public void SetDoubleTapToChangeDisplayMode(bool value)
        {
        }

        /// <summary>
        /// The setting is dropped, so a pinch never changes the display mode here. In Telerik's
        /// calendar this call turns that gesture on or off.
        /// </summary>
        public void SetPinchCloseToChangeDisplayMode(bool value)
        {
        }
    }

    [Register("com/telerik/widget/calendar/CalendarDayCell", DoNotGenerateAcw = true)]
    public class CalendarDayCell : Java.Lang.Object
    {
        /// <summary>
        /// Nothing here sets these values or ever makes a cell, so they stay zero and no renderer
        /// receives one. Telerik's cells carry their day and their drawn bounds.
        /// </summary>
        public long Date { get; }
        public IList<Event> Events { get; } = new List<Event>();
        public int Left { get; }
        public int Right { get; }
        public int Bottom { get; }
        public int Width { get; }
    }
}

namespace Com.Telerik.Widget.Calendar.Events
{
    [Register("com/telerik/widget/calendar/events/Event", DoNotGenerateAcw = true)]
    public class Event : Java.Lang.Object
    {
        /// <summary>
        /// The title is dropped here, while Telerik's Event keeps it and shows it when events are
        /// drawn.
        /// </summary>
        public Event(string title, long startDate, long endDate)
        {
            StartDate = startDate;
            EndDate = endDate;
        }

        public long StartDate { get; }
        public long EndDate { get; }
        public bool AllDay { get; set; }
        public int EventColor { get; set; }
    }

    [Register("com/telerik/widget/calendar/events/EventAdapter", DoNotGenerateAcw = true)]
    public class EventAdapter : Java.Lang.Object
    {
        internal EventAdapter()
        {
        }

        public IList<Event> Events { get; set; } = new List<Event>();
        public EventRenderer Renderer { get; set; }
    }

    [Register("com/telerik/widget/calendar/events/EventRenderer", DoNotGenerateAcw = true)]
    public abstract class EventRenderer : Java.Lang.Object
    {
        public EventRenderer(Context context)
        {
        }

        public abstract void RenderEvents(Canvas canvas, CalendarDayCell cell);
    }
}
