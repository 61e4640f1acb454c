// Stand-in for Mono.Android's layout containers (FrameLayout, LinearLayout, RelativeLayout, TableLayout, ScrollView,
// RadioGroup, ViewAnimator/ViewSwitcher ...): children and layout params are kept; nothing is measured or drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;

namespace Android.Widget
{
    [Register("android/widget/FrameLayout", DoNotGenerateAcw = true)]
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
        {
            return new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height)
            {
                Gravity = gravity;
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }

            public GravityFlags Gravity { get; set; }
        }
    }

    [Register("android/widget/LinearLayout", DoNotGenerateAcw = true)]
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Orientation Orientation { get; set; }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
        {
            return Orientation == Orientation.Vertical
                ? new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
                : new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        }

        /// <summary>
        /// The gravity is ignored in this stub, unlike Android, where LinearLayout uses it to place
        /// its children.
        /// </summary>
        public void SetGravity(GravityFlags gravity)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
                Weight = weight;
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }

            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; }
        }
    }

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    [Register("android/widget/RelativeLayout", DoNotGenerateAcw = true)]
    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The gravity is ignored in this stub, unlike Android, where RelativeLayout uses it to
        /// place its children.
        /// </summary>
        public void SetGravity(GravityFlags gravity)
        {
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
        {
            return new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        }

        public new class LayoutParams : MarginLayoutParams
        {
            readonly Dictionary<LayoutRules, int> rules = new Dictionary<LayoutRules, int>();

            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }

            public void AddRule(LayoutRules verb)
            {
                rules[verb] = -1;
            }

            public void AddRule(LayoutRules verb, int anchor)
            {
                rules[verb] = anchor;
            }
        }
    }

    public enum LayoutRules
    {
        LeftOf = 0,
        RightOf = 1,
        Above = 2,
        Below = 3,
        AlignBaseline = 4,
        AlignLeft = 5,
        AlignTop = 6,
        AlignRight = 7,
        AlignBottom = 8,
        AlignParentLeft = 9,
        AlignParentTop = 10,
        AlignParentRight = 11,
        AlignParentBottom = 12,
        CenterInParent = 13,
        CenterHorizontal = 14,
        CenterVertical = 15,
        StartOf = 16,
        EndOf = 17,
        AlignStart = 18,
        AlignEnd = 19,
        AlignParentStart = 20,
        AlignParentEnd = 21,
    }

    [Register("android/widget/AbsoluteLayout", DoNotGenerateAcw = true)]
    public class AbsoluteLayout : ViewGroup
    {
        public AbsoluteLayout(Context context) : base(context)
        {
        }

        public AbsoluteLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    [Register("android/widget/TableLayout", DoNotGenerateAcw = true)]
    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context)
        {
            Orientation = Orientation.Vertical;
        }

        /// <summary>
        /// The attribute set is dropped here, so only the vertical orientation is set, unlike
        /// Android, which also reads the layout's XML attributes.
        /// </summary>
        public TableLayout(Context context, IAttributeSet attrs) : this(context)
        {
        }
    }

    [Register("android/widget/TableRow", DoNotGenerateAcw = true)]
    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context)
        {
        }

        public TableRow(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    [Register("android/widget/GridLayout", DoNotGenerateAcw = true)]
    public class GridLayout : ViewGroup
    {
        public GridLayout(Context context) : base(context)
        {
        }

        public GridLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int ColumnCount { get; set; }
        public int RowCount { get; set; }
    }

    [Register("android/widget/ScrollView", DoNotGenerateAcw = true)]
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }
    }

    [Register("android/widget/HorizontalScrollView", DoNotGenerateAcw = true)]
    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }
    }

    [Register("android/widget/RadioGroup", DoNotGenerateAcw = true)]
    public class RadioGroup : LinearLayout
    {
        int checkedId = NoId;
        bool protect;

        public RadioGroup(Context context) : base(context)
        {
            Orientation = Orientation.Vertical;
        }

        /// <summary>
        /// The attribute set is dropped here, unlike Android, where RadioGroup reads attributes
        /// such as its orientation and its initially checked button.
        /// </summary>
        public RadioGroup(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public override void OnViewAdded(View child)
        {
            base.OnViewAdded(child);
            if (child is RadioButton button && button.Checked)
                OnChildChecked(button);
        }

        public void Check(int id)
        {
            if (FindViewById(id) is RadioButton button)
                button.Checked = true;
            else
                SetChecked(id);
        }

        internal void OnChildChecked(RadioButton button)
        {
            if (protect)
                return;
            protect = true;
            try
            {
                foreach (var other in Buttons())
                    if (other != button)
                        other.Checked = false;
            }
            finally
            {
                protect = false;
            }
            SetChecked(button.Id);
        }

        IEnumerable<RadioButton> Buttons()
        {
            for (int i = 0; i < ChildCount; i++)
                if (GetChildAt(i) is RadioButton button)
                    yield return button;
        }

        void SetChecked(int id)
        {
            if (checkedId == id)
                return;
            checkedId = id;
            checkedListener?.OnCheckedChanged(this, id);
            checkedHandler?.Invoke(this, new CheckedChangeEventArgs(this, id));
        }

        IOnCheckedChangeListener checkedListener;
        EventHandler<CheckedChangeEventArgs> checkedHandler;

        public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener)
        {
            checkedListener = listener;
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange
        {
            add => checkedHandler += value;
            remove => checkedHandler -= value;
        }

        [Register("android/widget/RadioGroup$OnCheckedChangeListener", "", "Android.Widget.RadioGroup/IOnCheckedChangeListenerInvoker")]
        public interface IOnCheckedChangeListener : IJavaObject
        {
            void OnCheckedChanged(RadioGroup group, int checkedId);
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(RadioGroup group, int checkedId)
            {
                Group = group;
                CheckedId = checkedId;
            }

            public RadioGroup Group { get; }
            public int CheckedId { get; }
        }
    }

    /// <summary>Shows one child at a time (the others are hidden from the device's screen).</summary>
    [Register("android/widget/ViewAnimator", DoNotGenerateAcw = true)]
    public class ViewAnimator : FrameLayout
    {
        int displayed;

        public ViewAnimator(Context context) : base(context)
        {
        }

        public ViewAnimator(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Both animations are only stored in this stub, unlike Android, which plays them when the
        /// displayed child changes.
        /// </summary>
        public Android.Views.Animations.Animation InAnimation { get; set; }
        public Android.Views.Animations.Animation OutAnimation { get; set; }

        public int DisplayedChild
        {
            get => displayed;
            set
            {
                if (ChildCount == 0)
                {
                    displayed = 0;
                    return;
                }
                // Wraps by modulo: with three children, 5 gives 2 and -5 gives 1. Android instead
                // sends any index past the end to 0 and any negative index to the last child,
                // which would be 0 and 2 here. A step of one either way gives the same result in
                // both.
                displayed = ((value % ChildCount) + ChildCount) % ChildCount;
            }
        }

        public View CurrentView => GetChildAt(displayed);

        public virtual void ShowNext()
        {
            DisplayedChild = displayed + 1;
        }

        internal override IEnumerable<View> ShownChildren
        {
            get
            {
                var current = CurrentView;
                if (current != null)
                    yield return current;
            }
        }
    }

    [Register("android/widget/ViewSwitcher", DoNotGenerateAcw = true)]
    public class ViewSwitcher : ViewAnimator
    {
        public ViewSwitcher(Context context) : base(context)
        {
        }

        public ViewSwitcher(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public View NextView => GetChildAt(DisplayedChild == 0 ? 1 : 0);

        /// <summary>
        /// Does nothing in this stub, unlike Android, where Reset hides both children by setting
        /// them to GONE.
        /// </summary>
        public void Reset()
        {
        }
    }

    [Register("android/widget/ViewFlipper", DoNotGenerateAcw = true)]
    public class ViewFlipper : ViewAnimator
    {
        public ViewFlipper(Context context) : base(context)
        {
        }

        public ViewFlipper(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
