using System;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// An on/off switch that shows OnText or OffText by its state. Setting Checked to a new value
    /// raises CheckedChanged, whether the user tapped or code set it. A tap toggles the switch,
    /// unless a click listener was set: then the listener alone decides the state.
    /// </summary>
    public class SwitchBetter : CompoundButton
    {
        public class CheckedChangedEventArgs : EventArgs
        {
            public CheckedChangedEventArgs(bool isChecked)
            {
                Checked = isChecked;
            }

            public bool Checked { get; private set; }
        }

        private string onText;
        private string offText;

        public event EventHandler<CheckedChangedEventArgs> CheckedChanged;

        public SwitchBetter(Context context) : base(context)
        {
        }

        public SwitchBetter(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string OnText
        {
            get { return onText; }
            set
            {
                onText = value;
                ShowState();
            }
        }

        public string OffText
        {
            get { return offText; }
            set
            {
                offText = value;
                ShowState();
            }
        }

        public override bool Checked
        {
            get { return base.Checked; }
            set
            {
                if (base.Checked == value)
                    return;

                base.Checked = value;
                ShowState();
                if (CheckedChanged != null)
                    CheckedChanged(this, new CheckedChangedEventArgs(value));
            }
        }

        public override void Toggle()
        {
            if (!HasOnClickListeners)
                base.Toggle();
        }

        private void ShowState()
        {
            var shown = Checked ? onText : offText;
            if (shown != null)
                Text = shown;
        }
    }
}
