// Stand-in for Android Support V7 RecyclerView: its rows are the adapter's view holders, created, bound and stacked
// after the adapter changes (or when the device looks); the device shows them under the list and taps them as the
// app wires them (ItemView clicks). Scrolling does nothing.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
    [Register("android/support/v7/widget/RecyclerView", DoNotGenerateAcw = true)]
    public class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;
        const int RowHeight = 144;
        readonly List<ViewHolder> holders = new List<ViewHolder>();
        Adapter adapter;
        bool dirty;

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Discarded; the library uses it to skip re-measuring when adapter contents change.
        /// </summary>
        public bool HasFixedSize { set { } }

        public void SetAdapter(Adapter adapter)
        {
            if (this.adapter != null)
                this.adapter.Owner = null;
            this.adapter = adapter;
            if (adapter != null)
                adapter.Owner = this;
            MarkDirty();
        }

        /// <summary>
        /// The layout manager is ignored and rows are always stacked vertically; the library lays
        /// out nothing until one is set.
        /// </summary>
        public void SetLayoutManager(LayoutManager layout)
        {
        }

        /// <summary>
        /// Both scroll calls are empty here, whereas the library animates the list to the new
        /// offset or position.
        /// </summary>
        public void SmoothScrollBy(int dx, int dy)
        {
        }

        public void SmoothScrollToPosition(int position)
        {
        }

        internal void MarkDirty()
        {
            if (dirty)
                return;
            dirty = true;
            StandIn.UiThread.Post(EnsureRows);
        }

        void EnsureRows()
        {
            if (!dirty)
                return;
            dirty = false;
            var old = new List<ViewHolder>(holders);
            foreach (var holder in holders)
            {
                RemoveChild(holder.ItemView);
                holder.AdapterPosition = -1;
            }
            holders.Clear();
            int count = adapter?.ItemCount ?? 0;
            for (int i = 0; i < count; i++)
            {
                int type = adapter.GetItemViewType(i);
                var holder = old.Find(h => h.ViewType == type) ?? adapter.OnCreateViewHolder(this, type);
                old.Remove(holder);
                holder.ViewType = type;
                holder.AdapterPosition = i;
                adapter.OnBindViewHolder(holder, i);
                holders.Add(holder);
                AddChild(holder.ItemView, holder.ItemView.LayoutParameters);
                holder.ItemView.Layout(0, i * RowHeight, Width > 0 ? Width : Display.WidthPixels, (i + 1) * RowHeight);
            }
        }

        internal override IReadOnlyList<View> DeviceRows
        {
            get
            {
                EnsureRows();
                return holders.ConvertAll(h => h.ItemView);
            }
        }

        internal override bool DeviceItemClick(int position, View row) => row.PerformClick();

        [Register("android/support/v7/widget/RecyclerView$Adapter", DoNotGenerateAcw = true)]
        public abstract class Adapter : Java.Lang.Object
        {
            internal RecyclerView Owner { get; set; }

            public abstract int ItemCount { get; }

            public virtual int GetItemViewType(int position) => 0;

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public void NotifyDataSetChanged() => Owner?.MarkDirty();

            /// <summary>
            /// Rebuilds every row, like NotifyDataSetChanged; the library updates only the removed
            /// position and shifts the rest.
            /// </summary>
            public void NotifyItemRemoved(int position) => Owner?.MarkDirty();
        }

        [Register("android/support/v7/widget/RecyclerView$ViewHolder", DoNotGenerateAcw = true)]
        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView));
            }

            public View ItemView { get; }

            public int AdapterPosition { get; internal set; } = -1;

            internal int ViewType { get; set; }
        }

        [Register("android/support/v7/widget/RecyclerView$LayoutManager", DoNotGenerateAcw = true)]
        public abstract class LayoutManager : Java.Lang.Object
        {
        }
    }

    [Register("android/support/v7/widget/LinearLayoutManager", DoNotGenerateAcw = true)]
    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context)
        {
        }
    }
}
