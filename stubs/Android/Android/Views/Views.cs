// Stand-in for Mono.Android's Android.Views window and helper types: Window, LayoutInflater (reads the app's layout
// XML through StandIn.Views.Inflater), IWindowManager/Display, ViewTreeObserver, ViewPropertyAnimator (ends at once),
// ViewStub, menus and the flag enums.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    [Register("android/view/Window", DoNotGenerateAcw = true)]
    public class Window : Java.Lang.Object
    {
        readonly Context context;
        readonly Android.Widget.FrameLayout decor;
        readonly WindowManagerLayoutParams attributes = new WindowManagerLayoutParams();

        internal Window(Context context)
        {
            this.context = context;
            decor = new Android.Widget.FrameLayout(context);
            // The decor view itself carries the content id, so DecorView and the content frame are
            // one view here; in Android the content frame is a descendant of the decor view.
            decor.Id = Android.Resource.Id.Content;
            decor.HiddenFromScreen = true;
        }

        public Context Context => context;

        public View DecorView => decor;

        /// <summary>True once SetContentView ran.</summary>
        internal bool HasContent { get; private set; }

        public WindowManagerLayoutParams Attributes => attributes;

        public Drawable BackgroundDrawable { get; private set; }

        public View CurrentFocus
        {
            get
            {
                View found = null;
                StandIn.Views.ViewWalk.Each(decor, v =>
                {
                    if (found == null && v.IsFocused)
                        found = v;
                });
                return found;
            }
        }

        public void SetContentView(int layoutResID)
        {
            decor.RemoveAllViews();
            LayoutInflater.From(context).Inflate(layoutResID, decor, true);
            HasContent = true;
        }

        public void SetContentView(View view)
        {
            SetContentView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        public void SetContentView(View view, ViewGroup.LayoutParams @params)
        {
            decor.RemoveAllViews();
            // A view that already has a parent is quietly taken out of it first; Android's addView
            // throws in that case.
            if (view != null)
            {
                (view.Parent as ViewGroup)?.RemoveChild(view);
                decor.AddView(view, @params);
            }
            HasContent = true;
        }

        public View FindViewById(int id)
        {
            return decor.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        /// <summary>
        /// Always true and changes nothing; Android returns whether the feature is supported and
        /// throws once content has been added.
        /// </summary>
        public bool RequestFeature(WindowFeatures featureId)
        {
            return true;
        }

        public void SetBackgroundDrawable(Drawable drawable)
        {
            BackgroundDrawable = drawable;
        }

        public void SetLayout(int width, int height)
        {
            attributes.Width = width;
            attributes.Height = height;
        }

        public void SetSoftInputMode(SoftInput mode)
        {
            attributes.SoftInputMode = mode;
        }

        public void SetGravity(GravityFlags gravity)
        {
            attributes.Gravity = gravity;
        }

        public void AddFlags(WindowManagerFlags flags)
        {
            attributes.Flags |= flags;
        }

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
        {
            attributes.Flags = (attributes.Flags & ~mask) | (flags & mask);
        }
    }

    [Register("android/view/WindowManager$LayoutParams", DoNotGenerateAcw = true)]
    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }

        public float DimAmount { get; set; }
        public float Alpha { get; set; } = 1f;
        public GravityFlags Gravity { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public SoftInput SoftInputMode { get; set; }
        public WindowManagerFlags Flags { get; set; }
    }

    [Flags]
    public enum WindowManagerFlags
    {
        DimBehind = 2,
        NotFocusable = 8,
        NotTouchModal = 32,
        KeepScreenOn = 128,
        Fullscreen = 1024,
        ShowWhenLocked = 524288,
        DismissKeyguard = 4194304,
        TurnScreenOn = 2097152,
    }

    public enum WindowFeatures
    {
        OptionsPanel = 0,
        NoTitle = 1,
        Progress = 2,
        LeftIcon = 3,
        RightIcon = 4,
        IndeterminateProgress = 5,
        ContextMenu = 6,
        CustomTitle = 7,
        ActionBar = 8,
        ActionBarOverlay = 9,
        ActionModeOverlay = 10,
        SwipeToDismiss = 11,
        ContentTransitions = 12,
        ActivityTransitions = 13,
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        AdjustUnspecified = 0,
        StateUnchanged = 1,
        StateHidden = 2,
        StateAlwaysHidden = 3,
        StateVisible = 4,
        StateAlwaysVisible = 5,
        MaskState = 15,
        AdjustResize = 16,
        AdjustPan = 32,
        AdjustNothing = 48,
        MaskAdjust = 240,
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        FillHorizontal = 7,
        ClipHorizontal = 8,
        CenterVertical = 16,
        Center = 17,
        Top = 48,
        Bottom = 80,
        FillVertical = 112,
        Fill = 119,
        ClipVertical = 128,
        Start = 8388611,
        End = 8388613,
    }

    [Register("android/view/WindowManager", "", "Android.Views.IWindowManagerInvoker")]
    public interface IWindowManager : IViewManager
    {
        Display DefaultDisplay { get; }
    }

    [Register("android/view/Display", DoNotGenerateAcw = true)]
    public class Display : Java.Lang.Object
    {
        internal const int WidthPixels = 1080;
        internal const int HeightPixels = 1920;
        internal const float Density = 3f;

        internal Display()
        {
        }

        /// <summary>
        /// Sizes and rotation are fixed constants whatever the device; Android reports the real
        /// display.
        /// </summary>
        public int Width => WidthPixels;
        public int Height => HeightPixels;
        public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;

        public void GetSize(Point outSize)
        {
            if (outSize != null)
            {
                outSize.X = WidthPixels;
                outSize.Y = HeightPixels;
            }
        }

        public void GetMetrics(DisplayMetrics outMetrics)
        {
            StandIn.Views.Screen.Fill(outMetrics);
        }
    }

    public enum SurfaceOrientation
    {
        Rotation0 = 0,
        Rotation90 = 1,
        Rotation180 = 2,
        Rotation270 = 3,
    }

    [Register("android/view/LayoutInflater", DoNotGenerateAcw = true)]
    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;

        internal LayoutInflater(Context context)
        {
            this.context = context;
        }

        public Context Context => context;

        public static LayoutInflater From(Context context)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));
            return new LayoutInflater(context);
        }

        public static LayoutInflater FromContext(Context context)
        {
            return From(context);
        }

        public virtual View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            return StandIn.Views.Inflater.Inflate(context, this, resource, root, attachToRoot);
        }
    }

    [Register("android/view/ViewTreeObserver", DoNotGenerateAcw = true)]
    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        readonly List<IOnPreDrawListener> preDrawListeners = new List<IOnPreDrawListener>();
        EventHandler globalLayout;

        internal ViewTreeObserver()
        {
        }

        // There is no layout pass: listeners hear one "pass" posted to the UI thread after they are added.
        public void AddOnPreDrawListener(IOnPreDrawListener listener)
        {
            preDrawListeners.Add(listener);
            StandIn.UiThread.Post(() =>
            {
                if (preDrawListeners.Contains(listener))
                    listener.OnPreDraw();
            });
        }

        public void RemoveOnPreDrawListener(IOnPreDrawListener victim)
        {
            preDrawListeners.Remove(victim);
        }

        public event EventHandler GlobalLayout
        {
            add
            {
                globalLayout += value;
                StandIn.UiThread.Post(() =>
                {
                    if (globalLayout != null && Array.IndexOf(globalLayout.GetInvocationList(), value) >= 0)
                        value(this, EventArgs.Empty);
                });
            }
            remove
            {
                globalLayout -= value;
            }
        }

        public class PreDrawEventArgs : EventArgs
        {
            public PreDrawEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        [Register("android/view/ViewTreeObserver$OnPreDrawListener", "", "Android.Views.ViewTreeObserver/IOnPreDrawListenerInvoker")]
        public interface IOnPreDrawListener : IJavaObject
        {
            bool OnPreDraw();
        }
    }

    /// <summary>Sets the end values at once; the listener hears start and end on the UI thread right after.</summary>
    [Register("android/view/ViewPropertyAnimator", DoNotGenerateAcw = true)]
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View view;
        Android.Animation.Animator.IAnimatorListener listener;
        Action endAction;
        bool scheduled;

        internal ViewPropertyAnimator(View view)
        {
            this.view = view;
        }

        ViewPropertyAnimator Change(Action apply)
        {
            apply();
            Schedule();
            return this;
        }

        void Schedule()
        {
            if (scheduled)
                return;
            scheduled = true;
            StandIn.UiThread.Post(Finish);
        }

        void Finish()
        {
            var animator = new Android.Animation.ValueAnimator();
            listener?.OnAnimationStart(animator);
            listener?.OnAnimationEnd(animator);
            endAction?.Invoke();
        }

        /// <summary>
        /// Duration, StartDelay and the interpolator are kept or taken but never used, since end
        /// values are set at once.
        /// </summary>
        public long Duration { get; private set; }
        public long StartDelay { get; private set; }

        public ViewPropertyAnimator Alpha(float value) => Change(() => view.Alpha = value);
        public ViewPropertyAnimator ScaleX(float value) => Change(() => view.ScaleX = value);
        public ViewPropertyAnimator ScaleY(float value) => Change(() => view.ScaleY = value);
        public ViewPropertyAnimator Rotation(float value) => Change(() => view.Rotation = value);
        public ViewPropertyAnimator X(float value) => Change(() => view.SetX(value));
        public ViewPropertyAnimator XBy(float value) => Change(() => view.SetX(view.GetX() + value));
        public ViewPropertyAnimator Y(float value) => Change(() => view.SetY(value));
        public ViewPropertyAnimator YBy(float value) => Change(() => view.SetY(view.GetY() + value));
        public ViewPropertyAnimator TranslationX(float value) => Change(() => view.TranslationX = value);
        public ViewPropertyAnimator TranslationY(float value) => Change(() => view.TranslationY = value);
        public ViewPropertyAnimator TranslationYBy(float value) => Change(() => view.TranslationY += value);

        public ViewPropertyAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        public ViewPropertyAnimator SetStartDelay(long startDelay)
        {
            StartDelay = startDelay;
            return this;
        }

        public ViewPropertyAnimator SetInterpolator(Android.Animation.ITimeInterpolator interpolator)
        {
            return this;
        }

        public ViewPropertyAnimator SetListener(Android.Animation.Animator.IAnimatorListener listener)
        {
            this.listener = listener;
            Schedule();
            return this;
        }

        public void Start()
        {
            Schedule();
        }

        /// <summary>
        /// Does nothing, so a Finish already posted still calls the listener's start and end;
        /// Android's cancel stops the animation and reports OnAnimationCancel.
        /// </summary>
        public void Cancel()
        {
        }
    }

    [Register("android/view/ViewStub", DoNotGenerateAcw = true)]
    public sealed class ViewStub : View
    {
        public ViewStub(Context context) : base(context)
        {
            Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Ignores the attribute set, so layout and inflatedId from XML are not read; Android's
        /// ViewStub reads both here.
        /// </summary>
        public ViewStub(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public int LayoutResource { get; set; }
        public int InflatedId { get; set; } = NoId;

        /// <summary>Making the stub visible inflates it (as Android does).</summary>
        public override ViewStates Visibility
        {
            get => base.Visibility;
            // Once inflated, the stub has no parent, so later changes stay on the stub; Android
            // passes them on to the inflated view.
            set
            {
                base.Visibility = value;
                if (value != ViewStates.Gone && Parent is ViewGroup)
                    Inflate();
            }
        }

        public View Inflate()
        {
            var parent = Parent as ViewGroup;
            if (parent == null)
                throw new InvalidOperationException("ViewStub must have a non-null ViewGroup viewParent");
            // A LayoutResource of 0 goes to the inflater as is; Android's ViewStub throws
            // IllegalArgumentException first.
            var view = LayoutInflater.From(Context).Inflate(LayoutResource, parent, false);
            if (InflatedId != NoId)
                view.Id = InflatedId;
            int index = parent.IndexOfChild(this);
            parent.RemoveView(this);
            parent.AddView(view, index, LayoutParameters ?? view.LayoutParameters);
            return view;
        }
    }

    [Register("android/view/SurfaceView", DoNotGenerateAcw = true)]
    public class SurfaceView : View
    {
        public SurfaceView(Context context) : base(context)
        {
        }

        public SurfaceView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    [Register("android/view/Menu", "", "Android.Views.IMenuInvoker")]
    public interface IMenu : IJavaObject
    {
        bool HasVisibleItems { get; }
        IMenuItem Add(string title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        int Size();
        void Clear();
        void RemoveItem(int id);
        void SetGroupVisible(int group, bool visible);
    }

    [Register("android/view/MenuItem", "", "Android.Views.IMenuItemInvoker")]
    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        int GroupId { get; }
        int Order { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        bool IsCheckable { get; }
        bool IsChecked { get; }
        bool IsEnabled { get; }
        bool IsVisible { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetTitle(int title);
        IMenuItem SetCheckable(bool checkable);
        IMenuItem SetChecked(bool @checked);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetIcon(Drawable icon);
    }

    [Register("android/view/MenuInflater", DoNotGenerateAcw = true)]
    public class MenuInflater : Java.Lang.Object
    {
        readonly Context context;

        public MenuInflater(Context context)
        {
            this.context = context;
        }

        public virtual void Inflate(int menuRes, IMenu menu)
        {
            StandIn.DeviceMenu.InflateInto(context, menuRes, menu);
        }
    }
}
