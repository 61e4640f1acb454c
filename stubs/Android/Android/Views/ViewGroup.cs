// Stand-in for Mono.Android's Android.Views.ViewGroup: a list of children with the usual add/remove/find members
// and touch dispatch through OnInterceptTouchEvent; layout does nothing.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public interface IViewParent : IJavaObject
    {
    }

    public interface IViewManager : IJavaObject
    {
        void AddView(View view, ViewGroup.LayoutParams @params);
        void RemoveView(View view);
        void UpdateViewLayout(View view, ViewGroup.LayoutParams @params);
    }

    [Register("android/view/ViewGroup", DoNotGenerateAcw = true)]
    public abstract class ViewGroup : View, IViewManager, IViewParent
    {
        readonly List<View> children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public bool AnimationCacheEnabled { get; set; }
        public DescendantFocusability DescendantFocusability { get; set; }

        public int ChildCount => children.Count;

        public View GetChildAt(int index)
        {
            return index >= 0 && index < children.Count ? children[index] : null;
        }

        public int IndexOfChild(View child)
        {
            return children.IndexOf(child);
        }

        public virtual void AddView(View child)
        {
            AddView(child, -1, child?.LayoutParameters);
        }

        public virtual void AddView(View child, int index)
        {
            AddView(child, index, child?.LayoutParameters);
        }

        public virtual void AddView(View child, int width, int height)
        {
            AddView(child, -1, new LayoutParams(width, height));
        }

        public virtual void AddView(View child, LayoutParams @params)
        {
            AddView(child, -1, @params);
        }

        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child == null)
                throw new ArgumentNullException(nameof(child));
            // Throws InvalidOperationException, where Android through Xamarin throws
            // Java.Lang.IllegalStateException with this message.
            if (child.Parent != null)
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            if (@params != null)
                child.LayoutParameters = @params;
            else if (child.LayoutParameters == null)
                child.LayoutParameters = GenerateDefaultLayoutParams();
            child.Parent = this;
            // An index past the end appends the child; Android throws IndexOutOfBoundsException
            // for an index above the child count.
            if (index < 0 || index > children.Count)
                children.Add(child);
            else
                children.Insert(index, child);
            OnViewAdded(child);
        }

        protected virtual LayoutParams GenerateDefaultLayoutParams()
        {
            return new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        }

        public virtual void OnViewAdded(View child)
        {
        }

        public virtual void OnViewRemoved(View child)
        {
        }

        public virtual void RemoveView(View view)
        {
            RemoveChild(view);
        }

        /// <summary>Takes a child out without the subclass's say (adapter views refuse RemoveView).</summary>
        internal void RemoveChild(View view)
        {
            if (view != null && children.Remove(view))
            {
                view.Parent = null;
                OnViewRemoved(view);
            }
        }

        /// <summary>Puts a child in without the subclass's say (adapter views refuse AddView).</summary>
        internal void AddChild(View child, LayoutParams @params)
        {
            if (child.Parent is ViewGroup old)
                old.RemoveChild(child);
            if (@params != null)
                child.LayoutParameters = @params;
            else if (child.LayoutParameters == null)
                child.LayoutParameters = GenerateDefaultLayoutParams();
            child.Parent = this;
            children.Add(child);
            OnViewAdded(child);
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in children.ToArray())
                RemoveView(child);
        }

        public virtual void UpdateViewLayout(View view, LayoutParams @params)
        {
            // Sets the params without checks; Android throws IllegalArgumentException when the
            // view is not a child or the params don't suit this group.
            if (view != null)
                view.LayoutParameters = @params;
        }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
                return this;
            foreach (var child in children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                    return found;
            }
            return null;
        }

        internal override View FindViewWithTagTraversal(Java.Lang.Object tag)
        {
            var self = base.FindViewWithTagTraversal(tag);
            if (self != null)
                return self;
            foreach (var child in children)
            {
                var found = child.FindViewWithTagTraversal(tag);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>The children as the device sees them (list views give their adapter rows instead).</summary>
        internal virtual IEnumerable<View> ShownChildren => children;

        /// <summary>For list-like groups, the rows the device shows (indented under the list; "item" and row taps
        /// use them); null for other groups.</summary>
        internal virtual IReadOnlyList<View> DeviceRows => null;

        /// <summary>The item click of row n (a tap on it or "item LIST n"); false if the group has none.</summary>
        internal virtual bool DeviceItemClick(int position, View row) => false;

        public virtual bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return false;
        }

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            // The device delivers touches to the view it names; a group reached directly asks its interceptor first.
            OnInterceptTouchEvent(e);
            // Whatever the interceptor returns, the touch goes to this group's own handling and
            // never on to a child; Android hands a touch that is not intercepted to the child
            // under the pointer.
            return base.DispatchTouchEvent(e);
        }

        /// <summary>
        /// A no-op virtual here; in Android's ViewGroup OnLayout is abstract and each subclass must
        /// place its children.
        /// </summary>
        protected virtual void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }

        [Register("android/view/ViewGroup$LayoutParams", DoNotGenerateAcw = true)]
        public class LayoutParams : Java.Lang.Object
        {
            public const int FillParent = -1;
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(LayoutParams source)
            {
                if (source != null)
                {
                    Width = source.Width;
                    Height = source.Height;
                }
            }

            /// <summary>
            /// Width and Height stay 0, since the attributes are not read; Android takes them from
            /// layout_width and layout_height and throws if they are missing.
            /// </summary>
            public LayoutParams(Context c, IAttributeSet attrs)
            {
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        [Register("android/view/ViewGroup$MarginLayoutParams", DoNotGenerateAcw = true)]
        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
            }

            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    public enum DescendantFocusability
    {
        BeforeDescendants = 131072,
        AfterDescendants = 262144,
        BlockDescendants = 393216,
    }
}
