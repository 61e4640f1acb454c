// Stand-in for Mono.Android's Android.App dialogs: a shown dialog is the top window until dismissed;
// the device prints it and presses its buttons and items (StandIn.AppHost keeps the shown ones).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    [Register("android/app/Dialog", DoNotGenerateAcw = true)]
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        Window window;
        bool created;

        public Dialog(Context context)
        {
            Context = context;
        }

        /// <summary>
        /// The theme id is ignored in this stub, so the dialog looks the same whatever theme is
        /// passed, whereas Android builds the dialog's window with that theme.
        /// </summary>
        public Dialog(Context context, int themeResId)
        {
            Context = context;
        }

        protected Dialog(Context context, bool cancelable, EventHandler cancelHandler)
        {
            Context = context;
            Cancelable = cancelable;
            if (cancelHandler != null)
                CancelEvent += cancelHandler;
        }

        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context { get; }

        public Window Window => window ?? (window = new Window(Context));

        public bool IsShowing { get; private set; }

        internal bool Cancelable { get; private set; } = true;

        internal string TitleText { get; set; }

        public event EventHandler CancelEvent;
        public event EventHandler DismissEvent;
        public event EventHandler ShowEvent;

        IDialogInterfaceOnDismissListener dismissListener;
        IDialogInterfaceOnCancelListener cancelListener;

        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener)
        {
            dismissListener = listener;
        }

        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener)
        {
            cancelListener = listener;
        }

        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            cancelListener?.OnCancel(this);
            Dismiss();
        }

        public virtual void Dismiss()
        {
            if (!IsShowing)
                return;
            if (!StandIn.UiThread.IsCurrent)
            {
                StandIn.UiThread.Post(Dismiss);
                return;
            }
            IsShowing = false;
            StandIn.AppHost.DialogDismissed(this);
            OnStop();
            DismissEvent?.Invoke(this, EventArgs.Empty);
            dismissListener?.OnDismiss(this);
        }

        /// <summary>
        /// Hide dismisses the dialog in this stub, which runs OnStop and fires DismissEvent and the
        /// dismiss listener. Android's hide only makes the window invisible, runs no dismiss
        /// callbacks and leaves the dialog ready to be made visible again by a later Show.
        /// </summary>
        public void Hide()
        {
            Dismiss();
        }

        public View FindViewById(int id)
        {
            return Window.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return Window.FindViewById(id) as T;
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnStop()
        {
        }

        public virtual void OnBackPressed()
        {
            if (Cancelable)
                Cancel();
        }

        public void SetCancelable(bool flag)
        {
            Cancelable = flag;
        }

        /// <summary>
        /// This stub ignores the flag. In Android it sets whether a touch outside the window
        /// cancels the dialog.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        public void SetContentView(int layoutResID)
        {
            Window.SetContentView(layoutResID);
        }

        public void SetContentView(View view)
        {
            Window.SetContentView(view);
        }

        public virtual void SetTitle(string title)
        {
            TitleText = title;
        }

        public virtual void SetTitle(int titleId)
        {
            TitleText = Context.GetString(titleId);
        }

        public virtual void Show()
        {
            if (!StandIn.UiThread.IsCurrent)
            {
                StandIn.UiThread.Post(Show);
                return;
            }
            if (IsShowing)
                return;
            if (!created)
            {
                created = true;
                OnCreate(null);
            }
            IsShowing = true;
            StandIn.AppHost.DialogShown(this);
            OnStart();
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Lines the device prints for this dialog before its window's views (title, message, items).</summary>
        internal virtual void Describe(List<string> lines)
        {
        }

        /// <summary>Presses a button (positive, negative, neutral) or an item/button by its text; false if none.</summary>
        internal virtual bool Press(string what)
        {
            return false;
        }
    }

    [Register("android/app/AlertDialog", DoNotGenerateAcw = true)]
    public class AlertDialog : Dialog
    {
        internal sealed class ButtonInfo
        {
            public string Text;
            public EventHandler<DialogClickEventArgs> Handler;
        }

        internal readonly Dictionary<int, ButtonInfo> Buttons = new Dictionary<int, ButtonInfo>();
        internal string[] Items;
        internal EventHandler<DialogClickEventArgs> ItemsHandler;
        internal int CheckedItem = -1;
        internal string MessageText;
        internal View CustomTitle;
        internal View CustomView;

        protected AlertDialog(Context context) : base(context)
        {
        }

        protected AlertDialog(Context context, int themeResId) : base(context, themeResId)
        {
        }

        internal AlertDialog(Context context, bool internalMarker) : base(context)
        {
        }

        public void SetCustomTitle(View customTitleView)
        {
            CustomTitle = customTitleView;
        }

        public void SetMessage(string message)
        {
            MessageText = message;
        }

        public void SetView(View view)
        {
            CustomView = view;
        }

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            Buttons[whichButton] = new ButtonInfo { Text = text, Handler = handler };
        }

        /// <summary>
        /// This stub ignores the icon id, so no icon is ever kept or printed. Android shows the
        /// icon beside the title.
        /// </summary>
        public void SetIcon(int iconId)
        {
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (CustomView != null)
                Window.SetContentView(CustomView);
        }

        internal override void Describe(List<string> lines)
        {
            if (CustomTitle != null)
            {
                var writer = new System.IO.StringWriter();
                StandIn.ViewDriver.Dump(CustomTitle, writer, "  ");
                lines.AddRange(writer.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            }
            if (!string.IsNullOrEmpty(MessageText))
                lines.Add("  message \"" + MessageText + "\"");
            if (Items != null)
            {
                for (int i = 0; i < Items.Length; i++)
                    lines.Add("  item " + (i + 1) + " \"" + Items[i] + "\"" + (i == CheckedItem ? " [x]" : ""));
            }
        }

        internal IEnumerable<string> ButtonLines()
        {
            foreach (var pair in new[] { (DialogInterface.ButtonPositive, "positive"), (DialogInterface.ButtonNegative, "negative"), (DialogInterface.ButtonNeutral, "neutral") })
            {
                if (Buttons.TryGetValue(pair.Item1, out var info))
                    yield return "  Button " + pair.Item2 + " \"" + info.Text + "\"";
            }
        }

        internal override bool Press(string what)
        {
            int which;
            switch (what)
            {
                case "positive":
                    which = DialogInterface.ButtonPositive;
                    break;
                case "negative":
                    which = DialogInterface.ButtonNegative;
                    break;
                case "neutral":
                    which = DialogInterface.ButtonNeutral;
                    break;
                default:
                    which = 0;
                    break;
            }
            if (which == 0)
            {
                if (Items != null)
                {
                    int index = Array.FindIndex(Items, item => string.Equals(item, what, StringComparison.OrdinalIgnoreCase));
                    if (index < 0 && int.TryParse(what, out int n) && n >= 1 && n <= Items.Length)
                        index = n - 1;
                    if (index >= 0)
                    {
                        CheckedItem = index;
                        ItemsHandler?.Invoke(this, new DialogClickEventArgs(index));
                        Dismiss();
                        return true;
                    }
                }
                foreach (var pair in Buttons)
                {
                    if (string.Equals(pair.Value.Text, what, StringComparison.OrdinalIgnoreCase))
                    {
                        which = pair.Key;
                        break;
                    }
                }
                if (which == 0)
                    return false;
            }
            if (!Buttons.TryGetValue(which, out var button))
            {
                if (which == DialogInterface.ButtonNegative && Cancelable)
                {
                    Cancel();
                    return true;
                }
                return false;
            }
            OnButton(which);
            button.Handler?.Invoke(this, new DialogClickEventArgs(which));
            Dismiss();
            return true;
        }

        internal virtual void OnButton(int which)
        {
        }

        [Register("android/app/AlertDialog$Builder", DoNotGenerateAcw = true)]
        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            string title;
            string message;
            View customTitle;
            View view;
            string[] items;
            int checkedItem = -1;
            EventHandler<DialogClickEventArgs> itemsHandler;
            bool cancelable = true;
            readonly Dictionary<int, ButtonInfo> buttons = new Dictionary<int, ButtonInfo>();
            EventHandler dismissHandler;
            EventHandler cancelHandler;

            public Builder(Context context)
            {
                this.context = context;
            }

            /// <summary>
            /// The theme id is ignored in this stub, while Android applies it to every dialog the
            /// builder creates.
            /// </summary>
            public Builder(Context context, int themeResId)
            {
                this.context = context;
            }

            public Context Context => context;

            string Text(int id) => context.GetString(id);

            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetTitle(int titleId) { title = Text(titleId); return this; }
            public Builder SetTitle(Java.Lang.ICharSequence title) { this.title = title?.ToString(); return this; }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public Builder SetMessage(int messageId) { message = Text(messageId); return this; }
            public Builder SetMessage(Java.Lang.ICharSequence message) { this.message = message?.ToString(); return this; }
            public Builder SetCustomTitle(View customTitleView) { customTitle = customTitleView; return this; }
            public Builder SetView(View view) { this.view = view; return this; }
            public Builder SetView(int layoutResId) { view = LayoutInflater.From(context).Inflate(layoutResId, null); return this; }
            /// <summary>
            /// Both SetIcon overloads return the builder without storing the icon, unlike Android,
            /// which passes it on to the created dialog.
            /// </summary>
            public Builder SetIcon(int iconId) { return this; }
            public Builder SetIcon(Android.Graphics.Drawables.Drawable icon) { return this; }
            public Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }

            Builder Button(int which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons[which] = new ButtonInfo { Text = text, Handler = handler };
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogInterface.ButtonPositive, text, handler);
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(DialogInterface.ButtonPositive, Text(textId), handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogInterface.ButtonNegative, text, handler);
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(DialogInterface.ButtonNegative, Text(textId), handler);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogInterface.ButtonNeutral, text, handler);
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(DialogInterface.ButtonNeutral, Text(textId), handler);

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                this.items = items;
                itemsHandler = handler;
                return this;
            }

            public Builder SetItems(int itemsId, EventHandler<DialogClickEventArgs> handler)
            {
                return SetItems(context.Resources.GetStringArray(itemsId), handler);
            }

            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener listener)
            {
                dismissHandler = (s, e) => listener?.OnDismiss(s as IDialogInterface);
                return this;
            }

            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener listener)
            {
                cancelHandler = (s, e) => listener?.OnCancel(s as IDialogInterface);
                return this;
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(context, true);
                dialog.SetTitle(title);
                dialog.MessageText = message;
                dialog.CustomTitle = customTitle;
                dialog.CustomView = view;
                dialog.Items = items;
                dialog.CheckedItem = checkedItem;
                dialog.ItemsHandler = itemsHandler;
                dialog.SetCancelable(cancelable);
                foreach (var pair in buttons)
                    dialog.Buttons[pair.Key] = pair.Value;
                if (dismissHandler != null)
                    dialog.DismissEvent += dismissHandler;
                if (cancelHandler != null)
                    dialog.CancelEvent += cancelHandler;
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }

    [Register("android/app/ProgressDialog", DoNotGenerateAcw = true)]
    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context)
        {
        }

        public ProgressDialog(Context context, int theme) : base(context, theme)
        {
        }

        public bool Indeterminate { get; set; }

        public int Max { get; set; } = 100;

        public int Progress { get; set; }

        public new void SetMessage(string message)
        {
            MessageText = message;
        }

        /// <summary>
        /// This overload and the four-argument one leave Cancelable at its default of true in this
        /// stub. Android's matching ProgressDialog.Show overloads create a dialog that the back key
        /// cannot cancel.
        /// </summary>
        public static ProgressDialog Show(Context context, string title, string message)
        {
            return Show(context, title, message, false);
        }

        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate)
        {
            var dialog = new ProgressDialog(context);
            dialog.SetTitle(title);
            dialog.SetMessage(message);
            dialog.Indeterminate = indeterminate;
            dialog.Show();
            return dialog;
        }

        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate, bool cancelable)
        {
            var dialog = new ProgressDialog(context);
            dialog.SetTitle(title);
            dialog.SetMessage(message);
            dialog.Indeterminate = indeterminate;
            dialog.SetCancelable(cancelable);
            dialog.Show();
            return dialog;
        }

        internal override void Describe(List<string> lines)
        {
            base.Describe(lines);
            lines.Add("  progress");
        }
    }

    [Register("android/app/DatePickerDialog", DoNotGenerateAcw = true)]
    public class DatePickerDialog : AlertDialog
    {
        readonly EventHandler<DateSetEventArgs> callback;
        int year;
        int month;
        int day;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            callback = callBack;
            UpdateDate(year, monthOfYear, dayOfMonth);
            // The buttons get fixed English text in this stub. Android labels them with the
            // platform's localized OK and Cancel strings.
            SetButton(DialogInterface.ButtonPositive, "OK", null);
            SetButton(DialogInterface.ButtonNegative, "Cancel", null);
        }

        public void UpdateDate(int year, int monthOfYear, int dayOfMonth)
        {
            this.year = year;
            month = monthOfYear;
            day = dayOfMonth;
        }

        internal override void Describe(List<string> lines)
        {
            base.Describe(lines);
            lines.Add("  date \"" + year.ToString("0000") + "-" + (month + 1).ToString("00") + "-" + day.ToString("00") + "\"");
        }

        internal override bool Press(string what)
        {
            // "dialog 2025-03-04" picks that date and presses OK.
            if (DateTime.TryParseExact(what, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var date))
            {
                UpdateDate(date.Year, date.Month - 1, date.Day);
                what = "positive";
            }
            return base.Press(what);
        }

        internal override void OnButton(int which)
        {
            if (which == DialogInterface.ButtonPositive)
                callback?.Invoke(this, new DateSetEventArgs(year, month, day));
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(int year, int monthOfYear, int dayOfMonth)
            {
                Year = year;
                MonthOfYear = monthOfYear;
                DayOfMonth = dayOfMonth;
            }

            public int Year { get; }

            public int MonthOfYear { get; }

            public int DayOfMonth { get; }

            public DateTime Date => new DateTime(Year, MonthOfYear + 1, DayOfMonth);
        }
    }

    [Register("android/app/TimePickerDialog", DoNotGenerateAcw = true)]
    public class TimePickerDialog : AlertDialog
    {
        readonly EventHandler<TimeSetEventArgs> callback;
        int hour;
        int minute;

        /// <summary>
        /// This stub ignores is24HourView, and Describe always prints the time as 24-hour "HH:mm".
        /// Android shows a 12-hour picker with AM/PM when the flag is false.
        /// </summary>
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            callback = callBack;
            UpdateTime(hourOfDay, minute);
            SetButton(DialogInterface.ButtonPositive, "OK", null);
            SetButton(DialogInterface.ButtonNegative, "Cancel", null);
        }

        public void UpdateTime(int hourOfDay, int minuteOfHour)
        {
            hour = hourOfDay;
            minute = minuteOfHour;
        }

        internal override void Describe(List<string> lines)
        {
            base.Describe(lines);
            lines.Add("  time \"" + hour.ToString("00") + ":" + minute.ToString("00") + "\"");
        }

        internal override bool Press(string what)
        {
            // "dialog 14:30" picks that time and presses OK.
            if (TimeSpan.TryParseExact(what, "h\\:mm", System.Globalization.CultureInfo.InvariantCulture, out var time))
            {
                UpdateTime(time.Hours, time.Minutes);
                what = "positive";
            }
            return base.Press(what);
        }

        internal override void OnButton(int which)
        {
            if (which == DialogInterface.ButtonPositive)
                callback?.Invoke(this, new TimeSetEventArgs(hour, minute));
        }

        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute)
            {
                HourOfDay = hourOfDay;
                Minute = minute;
            }

            public int HourOfDay { get; }

            public int Minute { get; }
        }
    }
}
