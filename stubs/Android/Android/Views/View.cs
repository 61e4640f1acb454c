// Stand-in for Mono.Android's Android.Views.View: keeps its state (id, tag, visibility, enabled, position, listeners)
// and raises click, long-click, touch and focus events for real; drawing and layout do nothing.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    [Register("android/view/View", DoNotGenerateAcw = true)]
    public class View : Java.Lang.Object
    {
        public const int NoId = -1;

        Context context;
        int id = NoId;
        ViewStates visibility = ViewStates.Visible;
        bool enabled = true;
        bool focused;
        float x, y;
        ViewTreeObserver treeObserver;

        IOnClickListener clickListener;
        EventHandler clickHandler;
        IOnLongClickListener longClickListener;
        EventHandler<LongClickEventArgs> longClickHandler;
        IOnTouchListener touchListener;
        EventHandler<TouchEventArgs> touchHandler;
        EventHandler<FocusChangeEventArgs> focusHandler;

        public View(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// The attribute set is ignored, so id, visibility, padding and the like from XML are not
        /// read here, unlike Android's View, which applies them in this constructor.
        /// </summary>
        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
        {
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context => context;

        internal void SetContextInternal(Context value)
        {
            if (context == null)
                context = value;
        }

        public virtual int Id
        {
            get => id;
            set => id = value;
        }

        public Java.Lang.Object Tag { get; set; }

        public virtual ViewStates Visibility
        {
            get => visibility;
            set => visibility = value;
        }

        public virtual bool Enabled
        {
            get => enabled;
            set => enabled = value;
        }

        public bool Clickable { get; set; }
        public bool LongClickable { get; set; }
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public virtual bool Selected { get; set; }
        public bool DrawingCacheEnabled { get; set; }
        public bool SaveEnabled { get; set; } = true;
        public bool SaveFromParentEnabled { get; set; } = true;
        public bool SoundEffectsEnabled { get; set; } = true;
        public float Alpha { get; set; } = 1f;
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public float Rotation { get; set; }
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public int ScrollX { get; set; }
        public int ScrollY { get; set; }
        public string ContentDescription { get; set; }
        public Drawable Background { get; set; }

        public int Width { get; internal set; }
        public int Height { get; internal set; }
        /// <summary>
        /// Gives the current Height with no state bits, since Measure does nothing; Android returns
        /// the size and state of the last measure pass.
        /// </summary>
        public int MeasuredHeightAndState => Height;
        public int Top => (int)y;
        public int Left => (int)x;
        public int Bottom => (int)y + Height;
        public int Right => (int)x + Width;
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public IViewParent Parent { get; internal set; }

        public View RootView
        {
            get
            {
                View view = this;
                while (view.Parent is View parent)
                    view = parent;
                return view;
            }
        }

        public Android.Content.Res.Resources Resources => context?.Resources;

        public Android.OS.IBinder WindowToken => null;

        public ViewTreeObserver ViewTreeObserver => treeObserver ??= new ViewTreeObserver();

        public bool HasFocus => focused;
        public bool IsFocused => focused;
        /// <summary>
        /// A view with no parent counts as shown when it and its ancestors are Visible; Android's
        /// isShown also returns false for a view not attached to a window.
        /// </summary>
        public bool IsShown
        {
            get
            {
                View view = this;
                while (view != null)
                {
                    if (view.visibility != ViewStates.Visible)
                        return false;
                    view = view.Parent as View;
                }
                return true;
            }
        }

        public bool HasOnClickListeners => clickListener != null || clickHandler != null;

        internal bool HasTouchListeners => touchListener != null || touchHandler != null;

        internal bool HasLongClickListeners => longClickListener != null || longClickHandler != null;

        // Position (the stand-in has no layout pass: a view is where SetX/SetY put it).
        public float GetX() => x;
        /// <summary>
        /// X and Y are stored on their own: TranslationX and TranslationY never enter GetX or GetY,
        /// and Layout overwrites them, whereas Android computes X as left plus translation and SetX
        /// changes the translation.
        /// </summary>
        public float GetY() => y;
        public void SetX(float value) => x = value;
        public void SetY(float value) => y = value;

        public void GetLocationInWindow(int[] location)
        {
            GetLocationOnScreen(location);
        }

        /// <summary>
        /// Adds up the X and Y of the view and its ancestors only; Android also subtracts parent
        /// scroll, adds translations and adds the window's position on screen.
        /// </summary>
        public void GetLocationOnScreen(int[] location)
        {
            float sx = 0, sy = 0;
            View view = this;
            while (view != null)
            {
                sx += view.x;
                sy += view.y;
                view = view.Parent as View;
            }
            if (location != null && location.Length >= 2)
            {
                location[0] = (int)sx;
                location[1] = (int)sy;
            }
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
        }

        public void Layout(int l, int t, int r, int b)
        {
            x = l;
            y = t;
            Width = r - l;
            Height = b - t;
        }

        public virtual void Invalidate()
        {
        }

        public virtual void RequestLayout()
        {
        }

        public void SetBackgroundColor(Color color)
        {
            Background = new ColorDrawable(color);
        }

        public void SetBackgroundDrawable(Drawable d)
        {
            Background = d;
        }

        public void SetBackgroundResource(int resid)
        {
            // Clears the background whatever the resource id; Android loads the drawable for a
            // nonzero id and only clears it for 0.
            Background = null;
        }

        public void SetLayerType(LayerType layerType, Paint paint)
        {
        }

        // Finding views.
        public View FindViewById(int id)
        {
            if (id == NoId)
                return null;
            return FindViewTraversal(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        internal virtual View FindViewTraversal(int id)
        {
            return this.id == id ? this : null;
        }

        public View FindViewWithTag(Java.Lang.Object tag)
        {
            return FindViewWithTagTraversal(tag);
        }

        internal virtual View FindViewWithTagTraversal(Java.Lang.Object tag)
        {
            return tag != null && Equals(tag, Tag) ? this : null;
        }

        // Focus.
        public bool RequestFocus()
        {
            // Always takes focus and returns true, even when the view is not focusable, hidden or
            // disabled, cases in which Android's requestFocus returns false and leaves focus where
            // it was.
            SetFocused(true);
            return true;
        }

        public void ClearFocus()
        {
            SetFocused(false);
        }

        internal void SetFocused(bool value)
        {
            if (focused == value)
                return;
            if (value)
            {
                // One focused view per window.
                var others = new List<View>();
                StandIn.Views.ViewWalk.Each(RootView, v =>
                {
                    if (v != this && v.focused)
                        others.Add(v);
                });
                foreach (var other in others)
                    other.SetFocused(false);
            }
            focused = value;
            OnFocusChanged(value);
            focusHandler?.Invoke(this, new FocusChangeEventArgs(value));
        }

        internal virtual void OnFocusChanged(bool gainFocus)
        {
        }

        /// <summary>The next (or previous) shown focusable view of the window in layout order, disabled ones too as on Android 5.1; null if none.</summary>
        public View FocusSearch(FocusSearchDirection direction)
        {
            var candidates = new List<View>();
            StandIn.Views.ViewWalk.Each(RootView, v =>
            {
                if (v == this || (v.FocusableInTouchMode && v.IsShown))
                    candidates.Add(v);
            });
            int index = candidates.IndexOf(this);
            // Left, Up, Right and Down also step one place back or forward in layout order here,
            // with no geometry; Android's FocusFinder picks directional neighbours by their
            // position on screen.
            bool backward = direction == FocusSearchDirection.Backward || direction == FocusSearchDirection.Up || direction == FocusSearchDirection.Left;
            int next = backward ? index - 1 : index + 1;
            return index >= 0 && next >= 0 && next < candidates.Count ? candidates[next] : null;
        }

        // Animation: ends at once.
        public ViewPropertyAnimator Animate()
        {
            return new ViewPropertyAnimator(this);
        }

        public Android.Views.Animations.Animation Animation { get; set; }

        public void StartAnimation(Android.Views.Animations.Animation animation)
        {
            Animation = animation;
            animation?.RunAtOnce(this);
        }

        public void ClearAnimation()
        {
            Animation = null;
        }

        // Posting to the UI thread.
        public bool Post(Action action)
        {
            StandIn.UiThread.Post(action);
            return true;
        }

        public bool Post(Java.Lang.IRunnable action)
        {
            StandIn.UiThread.Post(action.Run);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            StandIn.UiThread.PostDelayed(action, delayMillis);
            return true;
        }

        public bool PostDelayed(Java.Lang.IRunnable action, long delayMillis)
        {
            StandIn.UiThread.PostDelayed(action.Run, delayMillis);
            return true;
        }

        public bool RemoveCallbacks(Action action)
        {
            StandIn.UiThread.RemoveCallbacks(action);
            return true;
        }

        // Listeners and events.
        public void SetOnClickListener(IOnClickListener l)
        {
            clickListener = l;
            clickHandler = null;
            if (l != null)
                Clickable = true;
        }

        public event EventHandler Click
        {
            add
            {
                clickListener = null;
                clickHandler += value;
                Clickable = true;
            }
            remove
            {
                clickHandler -= value;
            }
        }

        public void SetOnLongClickListener(IOnLongClickListener l)
        {
            longClickListener = l;
            longClickHandler = null;
            if (l != null)
                LongClickable = true;
        }

        public void SetOnTouchListener(IOnTouchListener l)
        {
            touchListener = l;
            touchHandler = null;
        }

        public event EventHandler<TouchEventArgs> Touch
        {
            add
            {
                touchListener = null;
                touchHandler += value;
            }
            remove
            {
                touchHandler -= value;
            }
        }

        public event EventHandler<FocusChangeEventArgs> FocusChange
        {
            add => focusHandler += value;
            remove => focusHandler -= value;
        }

        /// <summary>True for the window's own frame, which the device's screen does not list.</summary>
        internal bool HiddenFromScreen { get; set; }

        /// <summary>The android:onClick handler name from the layout, if any.</summary>
        internal string OnClickMethod { get; set; }

        public virtual bool PerformClick()
        {
            if (clickListener != null)
            {
                clickListener.OnClick(this);
                return true;
            }
            if (clickHandler != null)
            {
                clickHandler(this, EventArgs.Empty);
                return true;
            }
            if (OnClickMethod != null)
            {
                StandIn.Views.ClickMethods.Invoke(this, OnClickMethod);
                return true;
            }
            return false;
        }

        public virtual bool PerformLongClick()
        {
            if (longClickListener != null)
                return longClickListener.OnLongClick(this);
            if (longClickHandler != null)
            {
                var args = new LongClickEventArgs(true);
                longClickHandler(this, args);
                return args.Handled;
            }
            return false;
        }

        /// <summary>Touch dispatch as Android does it: the touch listener first, then OnTouchEvent.</summary>
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            return DispatchToSelf(e);
        }

        /// <summary>This view's own handling of a touch (no interception): listener, Touch event, OnTouchEvent.</summary>
        internal bool DispatchToSelf(MotionEvent e)
        {
            if (enabled && touchListener != null && touchListener.OnTouch(this, e))
                return true;
            if (enabled && touchHandler != null)
            {
                var args = new TouchEventArgs(true, e);
                touchHandler(this, args);
                if (args.Handled)
                    return true;
            }
            return OnTouchEvent(e);
        }

        float touchDownX, touchDownY;
        bool touchMoved;

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            bool clickable = Clickable || LongClickable;
            if (!clickable)
                return false;
            if (!enabled)
                return true;
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    touchDownX = e.GetX();
                    touchDownY = e.GetY();
                    touchMoved = false;
                    break;
                case MotionEventActions.Move:
                    // Any drift over 8 units from the down point cancels the click, and holding
                    // never long-clicks; Android uses a density-based touch slop, cancels only
                    // when the pointer leaves the view, and long-clicks a held press.
                    if (Math.Abs(e.GetX() - touchDownX) > 8 || Math.Abs(e.GetY() - touchDownY) > 8)
                        touchMoved = true;
                    break;
                case MotionEventActions.Up:
                    if (!touchMoved)
                        PerformClick();
                    break;
            }
            return true;
        }

        /// <summary>
        /// Both key handlers always return false; Android's View takes the center and Enter keys on
        /// a clickable, enabled view and clicks it on key up.
        /// </summary>
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            return false;
        }

        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e)
        {
            return false;
        }

        public override string ToString()
        {
            return GetType().Name + "{" + StandIn.Views.ViewIds.NameOf(id) + "}";
        }

        [Register("android/view/View$OnClickListener", "", "Android.Views.View/IOnClickListenerInvoker")]
        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        [Register("android/view/View$OnLongClickListener", "", "Android.Views.View/IOnLongClickListenerInvoker")]
        public interface IOnLongClickListener : IJavaObject
        {
            bool OnLongClick(View v);
        }

        [Register("android/view/View$OnTouchListener", "", "Android.Views.View/IOnTouchListenerInvoker")]
        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        [Register("android/view/View$OnFocusChangeListener", "", "Android.Views.View/IOnFocusChangeListenerInvoker")]
        public interface IOnFocusChangeListener : IJavaObject
        {
            void OnFocusChange(View v, bool hasFocus);
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; }
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e)
            {
                Handled = handled;
                KeyCode = keyCode;
                Event = e;
            }

            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
        }
    }

    [Flags]
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public enum LayerType
    {
        None = 0,
        Software = 1,
        Hardware = 2,
    }

    [Flags]
    public enum FocusSearchDirection
    {
        Backward = 1,
        Forward = 2,
        Left = 17,
        Up = 33,
        Right = 66,
        Down = 130,
    }
}
