// Stand-in for Android Support V4 ViewPager and PagerAdapter: the pager asks its adapter for the pages around the
// current one (OffscreenPageLimit each side), shows only the current page, raises PageSelected when the page changes
// and turns a horizontal swipe on itself into the next/previous page.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
    [Register("android/support/v4/view/PagerAdapter", DoNotGenerateAcw = true)]
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        internal abstract Java.Lang.Object InstantiateItem(ViewGroup container, int position);

        internal abstract void DestroyItem(ViewGroup container, Java.Lang.Object item);

        internal abstract Android.Views.View ViewOf(Java.Lang.Object item);
    }

    [Register("android/support/v4/view/ViewPager", DoNotGenerateAcw = true)]
    public class ViewPager : ViewGroup
    {
        readonly Dictionary<int, Java.Lang.Object> pages = new Dictionary<int, Java.Lang.Object>();
        PagerAdapter adapter;
        int current;
        int offscreenLimit = 1;
        float downX;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PagerAdapter Adapter
        {
            set
            {
                if (adapter != null)
                {
                    foreach (var page in pages.Values)
                        adapter.DestroyItem(this, page);
                }
                pages.Clear();
                adapter = value;
                current = 0;
                Populate();
            }
        }

        public int CurrentItem
        {
            get => current;
            set => SetCurrentItem(value, true);
        }

        public int OffscreenPageLimit
        {
            set
            {
                offscreenLimit = Math.Max(1, value);
                Populate();
            }
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        /// <summary>
        /// smoothScroll is ignored: the page changes at once.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || adapter.Count == 0)
                return;
            item = Math.Max(0, Math.Min(item, adapter.Count - 1));
            bool changed = item != current;
            current = item;
            Populate();
            if (changed)
                PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }

        void Populate()
        {
            if (adapter == null)
                return;
            // Pages are only ever added. Pages that leave the OffscreenPageLimit range are kept
            // and never handed to DestroyItem, unlike the real ViewPager, which destroys them.
            for (int i = Math.Max(0, current - offscreenLimit); i <= Math.Min(adapter.Count - 1, current + offscreenLimit); i++)
            {
                if (!pages.ContainsKey(i))
                    pages[i] = adapter.InstantiateItem(this, i);
            }
        }

        internal override IEnumerable<Android.Views.View> ShownChildren
        {
            get
            {
                var view = adapter != null && pages.TryGetValue(current, out var page) ? adapter.ViewOf(page) : null;
                return view != null && view.Parent == this ? new[] { view } : Array.Empty<Android.Views.View>();
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
                downX = e.GetX();
            else if (e.Action == MotionEventActions.Up && Math.Abs(e.GetX() - downX) > 100)
                SetCurrentItem(current + (e.GetX() < downX ? 1 : -1), true);
            return true;
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }
}
