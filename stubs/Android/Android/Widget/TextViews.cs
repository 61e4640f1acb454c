// Stand-in for Mono.Android's text and button widgets (TextView, EditText, Button, CompoundButton and its kinds,
// ImageView, ImageButton): text, hint, checked state and the text-changed, editor-action and checked-change events
// are real; fonts, colours and sizes are kept but not drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    [Register("android/widget/TextView", DoNotGenerateAcw = true)]
    public class TextView : View
    {
        string text = "";
        ICharSequence formatted;
        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        IOnEditorActionListener editorActionListener;
        EventHandler<EditorActionEventArgs> editorActionHandler;

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// The defStyleRes argument is dropped in this stub, unlike Android, which uses it as a
        /// fallback style.
        /// </summary>
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr)
        {
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string Text
        {
            get => text;
            set => SetTextInternal(value ?? "", null);
        }

        public ICharSequence TextFormatted
        {
            get => formatted ?? new Java.Lang.String(text);
            set => SetTextInternal(value?.ToString() ?? "", value);
        }

        public IEditable EditableText => new StandIn.Views.EditableText(this);

        public void SetText(int resid)
        {
            Text = StandIn.Views.ResourceText.String(resid);
        }

        /// <summary>
        /// The buffer type is ignored in this stub, unlike Android, which uses it to choose plain,
        /// spannable or editable storage for the text.
        /// </summary>
        public void SetText(string text, BufferType type)
        {
            Text = text;
        }

        public void SetText(ICharSequence text, BufferType type)
        {
            TextFormatted = text;
        }

        public void SetText(char[] text, int start, int len)
        {
            Text = new string(text, start, len);
        }

        void SetTextInternal(string value, ICharSequence spans)
        {
            string old = text;
            formatted = spans;
            bool notify = watchers.Count > 0 || textChanged != null || beforeTextChanged != null || afterTextChanged != null;
            if (notify)
            {
                foreach (var w in watchers.ToArray())
                    w.BeforeTextChanged(new Java.Lang.String(old), 0, old.Length, value.Length);
                beforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, 0, old.Length, value.Length));
            }
            text = value;
            OnTextChanged(value, 0, old.Length, value.Length);
            if (notify)
            {
                foreach (var w in watchers.ToArray())
                    w.OnTextChanged(new Java.Lang.String(value), 0, old.Length, value.Length);
                textChanged?.Invoke(this, new TextChangedEventArgs(value, 0, old.Length, value.Length));
                var editable = EditableText;
                foreach (var w in watchers.ToArray())
                    w.AfterTextChanged(editable);
                afterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(editable));
            }
        }

        protected virtual void OnTextChanged(ICharSequence text, int start, int lengthBefore, int lengthAfter)
        {
        }

        void OnTextChanged(string value, int start, int before, int after)
        {
            OnTextChanged(new Java.Lang.String(value), start, before, after);
        }

        bool linkMoved;
        float linkDownX, linkDownY;

        /// <summary>With LinkMovementMethod, a tap on the text clicks its (first) ClickableSpan.</summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            // Only the first ClickableSpan is taken, wherever the tap lands, unlike Android's
            // LinkMovementMethod, which clicks the span under the touch point.
            var span = MovementMethod is LinkMovementMethod && formatted is SpannableString spannable
                ? spannable.Spans.Select(x => x.What).OfType<Android.Text.Style.ClickableSpan>().FirstOrDefault()
                : null;
            if (span == null)
                return base.OnTouchEvent(e);
            switch (e.Action & MotionEventActions.Mask)
            {
                case MotionEventActions.Down:
                    linkDownX = e.GetX();
                    linkDownY = e.GetY();
                    linkMoved = false;
                    break;
                case MotionEventActions.Move:
                    if (System.Math.Abs(e.GetX() - linkDownX) > 8 || System.Math.Abs(e.GetY() - linkDownY) > 8)
                        linkMoved = true;
                    break;
                case MotionEventActions.Up:
                    if (!linkMoved && Enabled)
                        span.OnClick(this);
                    break;
            }
            return true;
        }

        public string Hint { get; set; }

        public string Error { get; set; }
        public GravityFlags Gravity { get; set; }
        public ImeAction ImeOptions { get; set; }
        public InputTypes InputType { get; set; } = InputTypes.ClassText;
        public IMovementMethod MovementMethod { get; set; }
        public ITransformationMethod TransformationMethod { get; set; }
        public PaintFlags PaintFlags { get; set; }
        float textSizePx = 14f * Display.Density;

        /// <summary>Reads in pixels; the setter takes scaled pixels (sp), as on Android.</summary>
        public float TextSize
        {
            get => textSizePx;
            set => textSizePx = value * Display.Density;
        }
        public Typeface Typeface { get; set; }
        public int CurrentTextColor { get; private set; } = Color.Black;
        public IKeyListener KeyListener { get; set; }
        public int SelectionStart { get; private set; }
        public int SelectionEnd { get; private set; }

        internal void SetSelectionInternal(int start, int end)
        {
            SelectionStart = start;
            SelectionEnd = end;
        }

        public void Append(string text)
        {
            Text = this.text + text;
        }

        public void Append(ICharSequence text)
        {
            Append(text?.ToString());
        }

        public void ClearComposingText()
        {
        }

        public int Length() => text.Length;

        /// <summary>
        /// Ignored in this stub, unlike Android, which limits the view's width to this many pixels.
        /// </summary>
        public void SetMaxWidth(int maxpixels)
        {
        }

        public void SetWidth(int pixels)
        {
            Width = pixels;
        }

        /// <summary>
        /// Both overloads do nothing here, unlike Android, which restricts the text to a single
        /// line.
        /// </summary>
        public void SetSingleLine()
        {
        }

        public void SetSingleLine(bool singleLine)
        {
        }

        public void SetTextColor(Color color)
        {
            CurrentTextColor = color;
        }

        public void SetTypeface(Typeface tf, TypefaceStyle style)
        {
            Typeface = Typeface.Create(tf, style);
        }

        public void SetTypeface(Typeface tf)
        {
            Typeface = tf;
        }

        /// <summary>
        /// Both overloads ignore their drawables in this stub, unlike Android, which shows them
        /// beside the text.
        /// </summary>
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
        {
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
        }

        EventHandler<TextChangedEventArgs> beforeTextChanged;
        EventHandler<TextChangedEventArgs> textChanged;
        EventHandler<AfterTextChangedEventArgs> afterTextChanged;

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged
        {
            add => beforeTextChanged += value;
            remove => beforeTextChanged -= value;
        }

        public event EventHandler<TextChangedEventArgs> TextChanged
        {
            add => textChanged += value;
            remove => textChanged -= value;
        }

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged
        {
            add => afterTextChanged += value;
            remove => afterTextChanged -= value;
        }

        public event EventHandler<EditorActionEventArgs> EditorAction
        {
            add
            {
                editorActionListener = null;
                editorActionHandler += value;
            }
            remove
            {
                editorActionHandler -= value;
            }
        }

        /// <summary>As Android: the editor-action listener first; when it does not handle Next the focus moves on.</summary>
        public virtual void OnEditorAction(ImeAction actionCode)
        {
            if (editorActionListener != null && editorActionListener.OnEditorAction(this, actionCode, null))
                return;
            if (editorActionHandler != null)
            {
                var args = new EditorActionEventArgs(true, actionCode, null);
                editorActionHandler(this, args);
                if (args.Handled)
                    return;
            }
            // Next and Previous move the focus as on Android. Done, however, clears the focus
            // here, unlike Android, which hides the soft keyboard and keeps the focus.
            if (actionCode == ImeAction.Next)
                FocusSearch(FocusSearchDirection.Forward)?.RequestFocus();
            else if (actionCode == ImeAction.Previous)
                FocusSearch(FocusSearchDirection.Backward)?.RequestFocus();
            else if (actionCode == ImeAction.Done)
                ClearFocus();
        }

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2,
        }

        [Register("android/widget/TextView$OnEditorActionListener", "", "Android.Widget.TextView/IOnEditorActionListenerInvoker")]
        public interface IOnEditorActionListener : IJavaObject
        {
            bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e);
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    [Register("android/widget/EditText", DoNotGenerateAcw = true)]
    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
            Focusable = true;
            FocusableInTouchMode = true;
        }

        /// <summary>
        /// The attribute set is dropped here and by the next constructor too, unlike Android, which
        /// styles the view from its XML attributes.
        /// </summary>
        public EditText(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
        {
        }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// There is no range check in this stub; Android throws IndexOutOfBoundsException for an
        /// index outside 0 to the text length.
        /// </summary>
        public void SetSelection(int index)
        {
            SetSelectionInternal(index, index);
        }

        public void SetSelection(int start, int stop)
        {
            SetSelectionInternal(start, stop);
        }
    }

    [Register("android/widget/AutoCompleteTextView", DoNotGenerateAcw = true)]
    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetAdapter(IListAdapter adapter)
        {
            Adapter = adapter;
        }

        public IListAdapter Adapter { get; private set; }
    }

    [Register("android/widget/Button", DoNotGenerateAcw = true)]
    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
            Clickable = true;
            Focusable = true;
        }

        /// <summary>
        /// The attribute set is dropped here and in the next constructor, unlike Android, which
        /// styles the button from its XML attributes.
        /// </summary>
        public Button(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
        {
        }

        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    [Register("android/widget/CompoundButton", DoNotGenerateAcw = true)]
    public abstract class CompoundButton : Button
    {
        bool isChecked;
        bool broadcasting;
        IOnCheckedChangeListener checkedListener;
        EventHandler<CheckedChangeEventArgs> checkedHandler;

        protected CompoundButton(Context context) : base(context)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                if (broadcasting)
                    return;
                broadcasting = true;
                try
                {
                    checkedListener?.OnCheckedChanged(this, value);
                    checkedHandler?.Invoke(this, new CheckedChangeEventArgs(this, value));
                }
                finally
                {
                    broadcasting = false;
                }
            }
        }

        public virtual void Toggle()
        {
            Checked = !Checked;
        }

        public override bool PerformClick()
        {
            Toggle();
            bool handled = base.PerformClick();
            return handled;
        }

        public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener)
        {
            checkedListener = listener;
            checkedHandler = null;
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange
        {
            add
            {
                checkedListener = null;
                checkedHandler += value;
            }
            remove
            {
                checkedHandler -= value;
            }
        }

        /// <summary>
        /// Both overloads ignore the drawable in this stub, unlike Android, which replaces the
        /// button's check image with it.
        /// </summary>
        public void SetButtonDrawable(int resId)
        {
        }

        public void SetButtonDrawable(Drawable d)
        {
        }

        [Register("android/widget/CompoundButton$OnCheckedChangeListener", "", "Android.Widget.CompoundButton/IOnCheckedChangeListenerInvoker")]
        public interface IOnCheckedChangeListener : IJavaObject
        {
            void OnCheckedChanged(CompoundButton buttonView, bool isChecked);
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(CompoundButton buttonView, bool isChecked)
            {
                ButtonView = buttonView;
                IsChecked = isChecked;
            }

            public CompoundButton ButtonView { get; }
            public bool IsChecked { get; }
        }
    }

    [Register("android/widget/CheckBox", DoNotGenerateAcw = true)]
    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    [Register("android/widget/RadioButton", DoNotGenerateAcw = true)]
    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override void Toggle()
        {
            // A radio button is only checked by a tap, never unchecked.
            if (!Checked)
                Checked = true;
        }

        public override bool Checked
        {
            get => base.Checked;
            set
            {
                base.Checked = value;
                if (value && Parent is RadioGroup group)
                    group.OnChildChecked(this);
            }
        }
    }

    [Register("android/widget/Switch", DoNotGenerateAcw = true)]
    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }

        public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string TextOn { get; set; }
        public string TextOff { get; set; }
    }

    /// <summary>Shows TextOn or TextOff as its text, by its state.</summary>
    [Register("android/widget/ToggleButton", DoNotGenerateAcw = true)]
    public class ToggleButton : CompoundButton
    {
        string textOn;
        string textOff;

        public ToggleButton(Context context) : base(context)
        {
        }

        public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string TextOn
        {
            get => textOn;
            set
            {
                textOn = value;
                SyncText();
            }
        }

        public string TextOff
        {
            get => textOff;
            set
            {
                textOff = value;
                SyncText();
            }
        }

        public override bool Checked
        {
            get => base.Checked;
            set
            {
                base.Checked = value;
                SyncText();
            }
        }

        void SyncText()
        {
            string shown = Checked ? textOn : textOff;
            if (shown != null)
                Text = shown;
        }
    }

    [Register("android/widget/CheckedTextView", DoNotGenerateAcw = true)]
    public class CheckedTextView : TextView
    {
        public CheckedTextView(Context context) : base(context)
        {
        }

        public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool Checked { get; set; }

        public void Toggle()
        {
            Checked = !Checked;
        }
    }

    [Register("android/widget/ImageView", DoNotGenerateAcw = true)]
    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Drawable Drawable { get; private set; }

        /// <summary>The image resource last set (0 if a bitmap or drawable was set).</summary>
        internal int ImageResource { get; private set; }

        public void SetImageBitmap(Bitmap bm)
        {
            Drawable = bm == null ? null : new BitmapDrawable(bm);
            ImageResource = 0;
        }

        public void SetImageDrawable(Drawable drawable)
        {
            Drawable = drawable;
            ImageResource = 0;
        }

        public void SetImageResource(int resId)
        {
            Drawable = resId == 0 ? null : StandIn.Views.ResourceDrawable.For(resId);
            ImageResource = resId;
        }

        /// <summary>
        /// This setter and the next two ignore their arguments in this stub, unlike Android, which
        /// tints the image or changes its opacity.
        /// </summary>
        public void SetColorFilter(Color color)
        {
        }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }

        public void SetAlpha(int alpha)
        {
        }

        [Register("android/widget/ImageView$ScaleType", DoNotGenerateAcw = true)]
        public sealed class ScaleType : Java.Lang.Enum
        {
            readonly string name;

            ScaleType(string name) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                this.name = name;
            }

            public static ScaleType Center { get; } = new ScaleType("CENTER");
            public static ScaleType CenterCrop { get; } = new ScaleType("CENTER_CROP");

            public override string ToString() => name;
        }
    }

    [Register("android/widget/ImageButton", DoNotGenerateAcw = true)]
    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
            Clickable = true;
            Focusable = true;
        }

        /// <summary>
        /// The attribute set is dropped here and in the next constructor, unlike Android, which
        /// reads the view's XML attributes.
        /// </summary>
        public ImageButton(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
        {
        }

        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
