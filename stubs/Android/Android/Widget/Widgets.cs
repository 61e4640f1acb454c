// Stand-in for Mono.Android's other widgets: Toast (shown text goes to StandIn.Toasts), DatePicker, TimePicker,
// VideoView, MediaController, ProgressBar/SeekBar, NumberPicker and PopupWindow keep their values and raise their
// change events; nothing plays or draws.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    [Register("android/widget/Toast", DoNotGenerateAcw = true)]
    public class Toast : Java.Lang.Object
    {
        string text;

        public Toast(Context context)
        {
        }

        public ToastLength Duration { get; set; }
        public View View { get; set; }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(context) { text = text, Duration = duration };
        }

        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration)
        {
            return MakeText(context, text?.ToString(), duration);
        }

        public static Toast MakeText(Context context, int resId, ToastLength duration)
        {
            return MakeText(context, StandIn.Views.ResourceText.String(resId), duration);
        }

        public void SetText(string s)
        {
            text = s;
        }

        public void SetText(int resId)
        {
            text = StandIn.Views.ResourceText.String(resId);
        }

        /// <summary>
        /// Empty body: the gravity and offsets are ignored, whereas Android places the toast by
        /// them.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset)
        {
        }

        public void Show()
        {
            string shown = text;
            if (shown == null && View != null)
                shown = StandIn.Views.ViewWalk.FirstText(View);
            StandIn.Toasts.Add(shown ?? "");
        }

        /// <summary>
        /// Empty body: nothing is hidden and the text already added by Show stays in
        /// StandIn.Toasts, whereas Android's Cancel hides a showing toast.
        /// </summary>
        public void Cancel()
        {
        }
    }

    [Register("android/widget/ProgressBar", DoNotGenerateAcw = true)]
    public class ProgressBar : View
    {
        int progress;

        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public bool Indeterminate { get; set; }
        /// <summary>
        /// Setting Max here never lowers a Progress already above the new maximum, whereas
        /// Android's ProgressBar clamps the current progress on setMax.
        /// </summary>
        public int Max { get; set; } = 100;

        public int Progress
        {
            get => progress;
            set
            {
                // Clamps to 0..Max even while Indeterminate is set, and raises the change event
                // then too, whereas Android ignores progress changes on an indeterminate bar. For
                // example, with Max 100, setting 150 stores 100, and setting 100 again returns at
                // once without an event.
                int clamped = Math.Max(0, Math.Min(Max, value));
                if (clamped == progress)
                    return;
                progress = clamped;
                OnProgressChangedInternal(clamped, false);
            }
        }

        internal void SetProgressFromUser(int value)
        {
            int clamped = Math.Max(0, Math.Min(Max, value));
            progress = clamped;
            OnProgressChangedInternal(clamped, true);
        }

        internal virtual void OnProgressChangedInternal(int value, bool fromUser)
        {
        }
    }

    [Register("android/widget/AbsSeekBar", DoNotGenerateAcw = true)]
    public abstract class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context) : base(context)
        {
        }

        protected AbsSeekBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    [Register("android/widget/SeekBar", DoNotGenerateAcw = true)]
    public class SeekBar : AbsSeekBar
    {
        IOnSeekBarChangeListener listener;

        public SeekBar(Context context) : base(context)
        {
        }

        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        internal override void OnProgressChangedInternal(int value, bool fromUser)
        {
            listener?.OnProgressChanged(this, value, fromUser);
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, value, fromUser));
        }

        [Register("android/widget/SeekBar$OnSeekBarChangeListener", "", "Android.Widget.SeekBar/IOnSeekBarChangeListenerInvoker")]
        public interface IOnSeekBarChangeListener : IJavaObject
        {
            void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser);
            void OnStartTrackingTouch(SeekBar seekBar);
            void OnStopTrackingTouch(SeekBar seekBar);
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
            {
                SeekBar = seekBar;
                Progress = progress;
                FromUser = fromUser;
            }

            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }
    }

    [Register("android/widget/RatingBar", DoNotGenerateAcw = true)]
    public class RatingBar : AbsSeekBar
    {
        public RatingBar(Context context) : base(context)
        {
        }

        public RatingBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public float Rating { get; set; }
    }

    [Register("android/widget/NumberPicker", DoNotGenerateAcw = true)]
    public class NumberPicker : LinearLayout
    {
        int value;

        public NumberPicker(Context context) : base(context)
        {
        }

        public NumberPicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int MinValue { get; set; }
        public int MaxValue { get; set; }

        /// <summary>
        /// Unlike Android's NumberPicker, the value is not clamped or wrapped to
        /// MinValue..MaxValue, and a change made in code raises ValueChanged, which Android
        /// reserves for changes made by the user.
        /// </summary>
        public int Value
        {
            get => value;
            set
            {
                int old = this.value;
                this.value = value;
                if (old != value)
                    ValueChanged?.Invoke(this, new ValueChangeEventArgs(this, old, value));
            }
        }

        public event EventHandler<ValueChangeEventArgs> ValueChanged;

        public class ValueChangeEventArgs : EventArgs
        {
            public ValueChangeEventArgs(NumberPicker picker, int oldVal, int newVal)
            {
                Picker = picker;
                OldVal = oldVal;
                NewVal = newVal;
            }

            public NumberPicker Picker { get; }
            public int OldVal { get; }
            public int NewVal { get; }
        }
    }

    /// <summary>Month is 0-based, as on Android.</summary>
    [Register("android/widget/DatePicker", DoNotGenerateAcw = true)]
    public class DatePicker : FrameLayout
    {
        IOnDateChangedListener listener;

        public DatePicker(Context context) : base(context)
        {
            var now = System.DateTime.Now;
            Year = now.Year;
            Month = now.Month - 1;
            DayOfMonth = now.Day;
        }

        public DatePicker(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public int Year { get; private set; }
        public int Month { get; private set; }
        public int DayOfMonth { get; private set; }

        public System.DateTime DateTime => new System.DateTime(Year, Month + 1, Math.Min(DayOfMonth, System.DateTime.DaysInMonth(Year, Month + 1)));

        public void Init(int year, int monthOfYear, int dayOfMonth, IOnDateChangedListener onDateChangedListener)
        {
            Year = year;
            Month = monthOfYear;
            DayOfMonth = dayOfMonth;
            listener = onDateChangedListener;
        }

        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            if (year == Year && month == Month && dayOfMonth == DayOfMonth)
                return;
            Year = year;
            Month = month;
            DayOfMonth = dayOfMonth;
            listener?.OnDateChanged(this, year, month, dayOfMonth);
            DateChanged?.Invoke(this, new DateChangedEventArgs(year, month, dayOfMonth));
        }

        public event EventHandler<DateChangedEventArgs> DateChanged;

        [Register("android/widget/DatePicker$OnDateChangedListener", "", "Android.Widget.DatePicker/IOnDateChangedListenerInvoker")]
        public interface IOnDateChangedListener : IJavaObject
        {
            void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth);
        }

        public class DateChangedEventArgs : EventArgs
        {
            public DateChangedEventArgs(int year, int monthOfYear, int dayOfMonth)
            {
                Year = year;
                MonthOfYear = monthOfYear;
                DayOfMonth = dayOfMonth;
            }

            public int Year { get; }
            public int MonthOfYear { get; }
            public int DayOfMonth { get; }
        }
    }

    [Register("android/widget/TimePicker", DoNotGenerateAcw = true)]
    public class TimePicker : FrameLayout
    {
        int hour;
        int minute;
        IOnTimeChangedListener listener;
        EventHandler<TimeChangedEventArgs> timeChanged;

        public TimePicker(Context context) : base(context)
        {
            var now = System.DateTime.Now;
            hour = now.Hour;
            minute = now.Minute;
        }

        public TimePicker(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public Java.Lang.Integer CurrentHour
        {
            get => Java.Lang.Integer.ValueOf(hour);
            set => SetTime(value == null ? 0 : value.IntValue(), minute);
        }

        public Java.Lang.Integer CurrentMinute
        {
            get => Java.Lang.Integer.ValueOf(minute);
            set => SetTime(hour, value == null ? 0 : value.IntValue());
        }

        public int Hour
        {
            get => hour;
            set => SetTime(value, minute);
        }

        public int Minute
        {
            get => minute;
            set => SetTime(hour, value);
        }

        public bool Is24HourView { get; private set; }

        public void SetIs24HourView(Java.Lang.Boolean is24HourView)
        {
            Is24HourView = is24HourView != null && is24HourView.BooleanValue();
        }

        void SetTime(int h, int m)
        {
            if (h == hour && m == minute)
                return;
            hour = h;
            minute = m;
            listener?.OnTimeChanged(this, h, m);
            timeChanged?.Invoke(this, new TimeChangedEventArgs(h, m));
        }

        public event EventHandler<TimeChangedEventArgs> TimeChanged
        {
            add => timeChanged += value;
            remove => timeChanged -= value;
        }

        [Register("android/widget/TimePicker$OnTimeChangedListener", "", "Android.Widget.TimePicker/IOnTimeChangedListenerInvoker")]
        public interface IOnTimeChangedListener : IJavaObject
        {
            void OnTimeChanged(TimePicker view, int hourOfDay, int minute);
        }

        public class TimeChangedEventArgs : EventArgs
        {
            public TimeChangedEventArgs(int hourOfDay, int minute)
            {
                HourOfDay = hourOfDay;
                Minute = minute;
            }

            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }

    [Register("android/widget/MediaController", DoNotGenerateAcw = true)]
    public class MediaController : FrameLayout
    {
        public MediaController(Context context) : base(context)
        {
        }

        public MediaController(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal View Anchor { get; private set; }
        internal IMediaPlayerControl Player { get; private set; }

        public void SetAnchorView(View view)
        {
            Anchor = view;
        }

        public void SetMediaPlayer(IMediaPlayerControl player)
        {
            Player = player;
        }

        /// <summary>
        /// Empty body: no controls appear, whereas Android's MediaController shows its playback
        /// controls.
        /// </summary>
        public void Show()
        {
        }

        /// <summary>
        /// Empty body, as Show does nothing to hide.
        /// </summary>
        public void Hide()
        {
        }

        [Register("android/widget/MediaController$MediaPlayerControl", "", "Android.Widget.MediaController/IMediaPlayerControlInvoker")]
        public interface IMediaPlayerControl : IJavaObject
        {
            int BufferPercentage { get; }
            int CurrentPosition { get; }
            int Duration { get; }
            bool IsPlaying { get; }
            bool CanPause();
            bool CanSeekBackward();
            bool CanSeekForward();
            void Pause();
            void SeekTo(int pos);
            void Start();
        }
    }

    /// <summary>Plays nothing: Start after a path is set tells the prepared-listener (once) and counts as playing.</summary>
    [Register("android/widget/VideoView", DoNotGenerateAcw = true)]
    public class VideoView : SurfaceView, MediaController.IMediaPlayerControl
    {
        string path;
        bool prepared;
        Android.Media.MediaPlayer.IOnPreparedListener preparedListener;

        public VideoView(Context context) : base(context)
        {
        }

        public VideoView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Fixed values: the buffer always reads 100 and position and duration always read 0,
        /// whereas Android's VideoView reports them from the loaded media.
        /// </summary>
        public int BufferPercentage => 100;
        public int CurrentPosition => 0;
        public int Duration => 0;
        public bool IsPlaying { get; private set; }

        public bool CanPause() => true;
        public bool CanSeekBackward() => true;
        public bool CanSeekForward() => true;

        /// <summary>
        /// Empty body: the controller is not attached or told about this view, whereas Android's
        /// VideoView wires it up.
        /// </summary>
        public void SetMediaController(MediaController controller)
        {
        }

        public void SetOnPreparedListener(Android.Media.MediaPlayer.IOnPreparedListener l)
        {
            preparedListener = l;
        }

        public void SetVideoPath(string path)
        {
            this.path = path;
            prepared = false;
        }

        public void Start()
        {
            IsPlaying = true;
            if (path != null && !prepared)
            {
                prepared = true;
                var listener = preparedListener;
                if (listener != null)
                    StandIn.UiThread.Post(() => listener.OnPrepared(new Android.Media.MediaPlayer()));
            }
        }

        public void Pause()
        {
            IsPlaying = false;
        }

        /// <summary>
        /// Empty body: the position stays 0, whereas Android's VideoView seeks.
        /// </summary>
        public void SeekTo(int msec)
        {
        }
    }

    /// <summary>A popup's content is kept; the device does not show popups as windows.</summary>
    [Register("android/widget/PopupWindow", DoNotGenerateAcw = true)]
    public class PopupWindow : Java.Lang.Object
    {
        public PopupWindow(Context context)
        {
        }

        public PopupWindow(View contentView, int width, int height)
        {
            ContentView = contentView;
            Width = width;
            Height = height;
        }

        public PopupWindow(View contentView, int width, int height, bool focusable) : this(contentView, width, height)
        {
            Focusable = focusable;
        }

        public View ContentView { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Focusable { get; set; }
        public bool IsShowing { get; private set; }

        /// <summary>
        /// Empty body: the drawable is dropped, whereas Android's PopupWindow uses it as the window
        /// background.
        /// </summary>
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable background)
        {
        }

        /// <summary>
        /// The anchor and offsets are ignored and no window appears; only IsShowing changes,
        /// whereas Android shows the content below the anchor.
        /// </summary>
        public void ShowAsDropDown(View anchor)
        {
            IsShowing = true;
        }

        public void ShowAsDropDown(View anchor, int xoff, int yoff)
        {
            IsShowing = true;
        }

        public void Dismiss()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler DismissEvent;
    }
}
