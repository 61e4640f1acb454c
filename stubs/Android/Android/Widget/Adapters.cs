// Stand-in for Mono.Android's adapter views and adapters: AdapterView builds its rows from the adapter (GetView)
// after the current UI work or when the device looks, keeps them as its children, and raises item click, long click
// and selection for real. ListView (with headers and footers), GridView, ExpandableListView and Spinner build on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Imitates Android's adapter views. When the adapter changes, the view is marked dirty and one
    /// rebuild is posted to the UI thread. That rebuild is skipped while the hosting activity is
    /// stopped, and EnsureRows runs it when it is needed. The rebuild asks the adapter for every
    /// row at once, stacks the rows at a fixed height and keeps them as children. Taps, selection,
    /// checked state and group expansion go through PerformItemClick and FireItemSelected to the
    /// registered listener or event handlers. Nothing scrolls, and no row is left unbuilt for being
    /// off screen.
    /// </summary>
    [Register("android/widget/Adapter", "", "Android.Widget.IAdapterInvoker")]
    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        int ViewTypeCount { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        int GetItemViewType(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    [Register("android/widget/ListAdapter", "", "Android.Widget.IListAdapterInvoker")]
    public interface IListAdapter : IAdapter
    {
        bool AreAllItemsEnabled();
        bool IsEnabled(int position);
    }

    [Register("android/widget/SpinnerAdapter", "", "Android.Widget.ISpinnerAdapterInvoker")]
    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    [Register("android/widget/Filterable", "", "Android.Widget.IFilterableInvoker")]
    public interface IFilterable : IJavaObject
    {
    }

    [Register("android/widget/BaseAdapter", DoNotGenerateAcw = true)]
    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        protected BaseAdapter()
        {
        }

        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>Adapter views listening for NotifyDataSetChanged.</summary>
        internal event Action Changed;

        public abstract int Count { get; }
        public virtual bool HasStableIds => false;
        public virtual bool IsEmpty => Count == 0;
        public virtual int ViewTypeCount => 1;

        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public virtual int GetItemViewType(int position) => 0;
        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return GetView(position, convertView, parent);
        }

        public virtual bool AreAllItemsEnabled() => true;
        public virtual bool IsEnabled(int position) => true;

        public virtual void NotifyDataSetChanged()
        {
            Changed?.Invoke();
        }

        public virtual void NotifyDataSetInvalidated()
        {
            Changed?.Invoke();
        }
    }

    [Register("android/widget/BaseAdapter", DoNotGenerateAcw = true)]
    public abstract class BaseAdapter<T> : BaseAdapter
    {
        protected BaseAdapter()
        {
        }

        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position)
        {
            object item = this[position];
            if (item == null || item is Java.Lang.Object)
                return (Java.Lang.Object)item;
            return item is string text ? new Java.Lang.String(text) : new StandIn.Views.Boxed(item);
        }
    }

    /// <summary>Rows are the layout given (a TextView, or its Text1) showing each item's ToString().</summary>
    [Register("android/widget/ArrayAdapter", DoNotGenerateAcw = true)]
    public class ArrayAdapter : BaseAdapter, IFilterable
    {
        readonly Context context;
        readonly int resource;
        readonly int textViewResourceId;
        int dropDownResource;
        bool notifyOnChange = true;
        internal readonly List<object> Items;

        public ArrayAdapter(Context context, int textViewResourceId) : this(context, textViewResourceId, 0, (IList)null)
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId) : this(context, resource, textViewResourceId, (IList)null)
        {
        }

        public ArrayAdapter(Context context, int textViewResourceId, IList objects) : this(context, textViewResourceId, 0, objects)
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList objects)
        {
            this.context = context;
            this.resource = resource;
            this.textViewResourceId = textViewResourceId;
            dropDownResource = resource;
            Items = objects == null ? new List<object>() : objects.Cast<object>().ToList();
        }

        public ArrayAdapter(Context context, int textViewResourceId, Java.Lang.Object[] objects) : this(context, textViewResourceId, 0, (IList)objects)
        {
        }

        public Context Context => context;

        public override int Count => Items.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            object item = Items[position];
            if (item == null || item is Java.Lang.Object)
                return (Java.Lang.Object)item;
            return item is string text ? new Java.Lang.String(text) : new StandIn.Views.Boxed(item);
        }

        public override long GetItemId(int position) => position;

        public void SetDropDownViewResource(int resource)
        {
            dropDownResource = resource;
        }

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
            notifyOnChange = true;
        }

        internal void Changed()
        {
            if (notifyOnChange)
                NotifyDataSetChanged();
        }

        public void Add(Java.Lang.Object @object)
        {
            Items.Add(@object);
            Changed();
        }

        public void Clear()
        {
            Items.Clear();
            Changed();
        }

        public void Insert(Java.Lang.Object @object, int index)
        {
            Items.Insert(index, @object);
            Changed();
        }

        public void Remove(Java.Lang.Object @object)
        {
            Items.Remove(@object);
            Changed();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return MakeRow(position, convertView, parent, resource);
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return MakeRow(position, convertView, parent, dropDownResource);
        }

        View MakeRow(int position, View convertView, ViewGroup parent, int layout)
        {
            var view = convertView ?? LayoutInflater.From(context).Inflate(layout, parent, false);
            // When no TextView is found, this falls back to Text1 and otherwise leaves the row
            // unfilled, where Android's ArrayAdapter throws IllegalStateException.
            TextView text = textViewResourceId == 0 ? view as TextView : view.FindViewById<TextView>(textViewResourceId);
            if (text == null)
                text = view as TextView ?? view.FindViewById<TextView>(Android.Resource.Id.Text1);
            if (text != null)
            {
                object item = Items[position];
                if (item is Java.Lang.ICharSequence chars)
                    text.TextFormatted = chars;
                else
                    text.Text = item?.ToString() ?? "";
            }
            return view;
        }
    }

    [Register("android/widget/ArrayAdapter", DoNotGenerateAcw = true)]
    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId) : base(context, textViewResourceId)
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId) : base(context, resource, textViewResourceId)
        {
        }

        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, 0, ToList(objects))
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, ToList(objects))
        {
        }

        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, textViewResourceId, 0, ToList(objects))
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, T[] objects) : base(context, resource, textViewResourceId, ToList(objects))
        {
        }

        static IList ToList(IEnumerable<T> objects)
        {
            return objects == null ? null : objects.Cast<object>().ToList();
        }

        public new T GetItem(int position)
        {
            return (T)Items[position];
        }

        public void Add(T @object)
        {
            Items.Add(@object);
            Changed();
        }

        public void Insert(T @object, int index)
        {
            Items.Insert(index, @object);
            Changed();
        }

        public void Remove(T @object)
        {
            Items.Remove(@object);
            Changed();
        }

        public void Sort(IComparer<T> comparer)
        {
            var sorted = Items.Cast<T>().OrderBy(x => x, comparer).Cast<object>().ToList();
            Items.Clear();
            Items.AddRange(sorted);
            Changed();
        }
    }

    /// <summary>Rows from a layout whose views (by id) show the mapped values of each item's dictionary.</summary>
    [Register("android/widget/SimpleAdapter", DoNotGenerateAcw = true)]
    public class SimpleAdapter : BaseAdapter, IFilterable
    {
        readonly Context context;
        readonly IList<IDictionary<string, object>> data;
        readonly int resource;
        readonly string[] from;
        readonly int[] to;

        public SimpleAdapter(Context context, IList<IDictionary<string, object>> data, int resource, string[] from, int[] to)
        {
            this.context = context;
            this.data = data ?? new List<IDictionary<string, object>>();
            this.resource = resource;
            this.from = from ?? new string[0];
            this.to = to ?? new int[0];
        }

        public override int Count => data.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            return new StandIn.Views.Boxed(data[position]);
        }

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(context).Inflate(resource, parent, false);
            var item = data[position];
            for (int i = 0; i < from.Length && i < to.Length; i++)
            {
                item.TryGetValue(from[i], out object value);
                var target = view.FindViewById(to[i]);
                // Targets that are neither checkable, text nor image views are skipped silently,
                // and a non-int value for an ImageView is ignored. Android's SimpleAdapter throws
                // for unsupported views and reads a text value as a resource id or URI.
                if (target is CompoundButton button && value is bool on)
                    button.Checked = on;
                else if (target is TextView text)
                    text.Text = value?.ToString() ?? "";
                else if (target is ImageView image && value is int res)
                    image.SetImageResource(res);
            }
            return view;
        }
    }

    [Register("android/widget/AdapterView", DoNotGenerateAcw = true)]
    public abstract class AdapterView : ViewGroup
    {
        internal const int InvalidPosition = -1;

        IOnItemClickListener itemClickListener;
        EventHandler<ItemClickEventArgs> itemClickHandler;
        IOnItemLongClickListener itemLongClickListener;
        EventHandler<ItemLongClickEventArgs> itemLongClickHandler;
        IOnItemSelectedListener itemSelectedListener;
        EventHandler<ItemSelectedEventArgs> itemSelectedHandler;
        EventHandler<NothingSelectedEventArgs> nothingSelectedHandler;
        IAdapter observed;
        bool dirty;
        bool building;
        readonly List<View> rows = new List<View>();

        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The adapter as the stand-in sees it (subclasses keep theirs here).</summary>
        internal abstract IAdapter RawAdapterInternal { get; }

        View emptyView;

        /// <summary>Shown instead of the list while the adapter is empty (as Android does).</summary>
        public View EmptyView
        {
            get => emptyView;
            set
            {
                emptyView = value;
                UpdateEmptyStatus();
            }
        }

        void UpdateEmptyStatus()
        {
            if (emptyView == null)
                return;
            var adapter = RawAdapterInternal;
            bool empty = adapter == null || adapter.IsEmpty;
            emptyView.Visibility = empty ? ViewStates.Visible : ViewStates.Gone;
            Visibility = empty ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// This counts only the adapter's items. Android's ListView also counts header and footer
        /// views when it has any.
        /// </summary>
        public int Count => RawAdapterInternal?.Count ?? 0;

        /// <summary>
        /// Always 0 here, because nothing scrolls. On Android this follows the scroll position.
        /// </summary>
        public int FirstVisiblePosition => 0;

        public virtual int SelectedItemPosition { get; internal set; } = InvalidPosition;

        public virtual Java.Lang.Object SelectedItem => SelectedItemPosition < 0 ? null : GetItemAtPosition(SelectedItemPosition);

        public abstract void SetSelection(int position);

        public virtual Java.Lang.Object GetItemAtPosition(int position)
        {
            var adapter = RawAdapterInternal;
            int index = position - HeaderCountInternal;
            return adapter == null || index < 0 || index >= adapter.Count ? null : adapter.GetItem(index);
        }

        public virtual long GetItemIdAtPosition(int position)
        {
            var adapter = RawAdapterInternal;
            int index = position - HeaderCountInternal;
            return adapter == null || index < 0 || index >= adapter.Count ? long.MinValue : adapter.GetItemId(index);
        }

        public int GetPositionForView(View view)
        {
            while (view != null)
            {
                int index = rows.IndexOf(view);
                if (index >= 0)
                    return index;
                view = view.Parent as View;
            }
            return InvalidPosition;
        }

        // Headers and footers (ListView) come before and after the adapter's rows.
        internal virtual int HeaderCountInternal => 0;
        internal virtual IReadOnlyList<View> HeaderViews => Array.Empty<View>();
        internal virtual IReadOnlyList<View> FooterViews => Array.Empty<View>();

        /// <summary>Called by subclasses when their adapter changes: the rows are built after the current UI work.</summary>
        internal void AdapterChanged(IAdapter adapter)
        {
            if (observed is BaseAdapter oldAdapter)
                oldAdapter.Changed -= MarkDirty;
            observed = adapter;
            if (adapter is BaseAdapter newAdapter)
                newAdapter.Changed += MarkDirty;
            MarkDirty();
        }

        void MarkDirty()
        {
            if (dirty)
                return;
            dirty = true;
            StandIn.UiThread.Post(() =>
            {
                // No layout pass in a stopped activity (Android draws no stopped window): the rows wait until looked at.
                if (dirty && !(Context is Android.App.Activity activity && activity.LifeState == Android.App.Activity.State.Stopped))
                    Layout();
            });
        }

        /// <summary>Builds the rows now if the adapter changed since (the device's "layout pass").</summary>
        internal void EnsureRows()
        {
            if (dirty)
                Layout();
        }

        void Layout()
        {
            if (building)
                return;
            building = true;
            try
            {
                dirty = false;
                BuildRows();
                UpdateEmptyStatus();
                OnRowsBuilt();
            }
            finally
            {
                building = false;
            }
        }

        internal virtual void BuildRows()
        {
            var adapter = RawAdapterInternal;
            var old = rows.ToList();
            var oldTypes = oldRowTypes;
            foreach (var row in old)
                RemoveChild(row);
            rows.Clear();
            var types = new List<int>();
            foreach (var header in HeaderViews)
                AddRow(header, -1, types);
            int count = adapter?.Count ?? 0;
            int h = HeaderViews.Count;
            for (int i = 0; i < count; i++)
            {
                int type = adapter.GetItemViewType(i);
                View convert = null;
                int oldIndex = h + i;
                // A row is reused only when it came from the same index, with the same view type,
                // and now has no parent. Android instead recycles any scrapped view of the
                // matching type.
                if (oldIndex < old.Count && oldIndex < oldTypes.Count && oldTypes[oldIndex] == type && type >= 0 && old[oldIndex].Parent == null)
                    convert = old[oldIndex];
                var row = MakeRow(adapter, i, convert);
                if (row != null)
                    AddRow(row, type, types);
            }
            foreach (var footer in FooterViews)
                AddRow(footer, -1, types);
            oldRowTypes = types;
        }

        List<int> oldRowTypes = new List<int>();

        internal virtual View MakeRow(IAdapter adapter, int position, View convertView)
        {
            return adapter.GetView(position, convertView, this);
        }

        void AddRow(View row, int type, List<int> types)
        {
            // The stand-in's layout: rows stacked from the top, RowHeight each, as wide as the list.
            int top = rows.Count * RowHeight;
            rows.Add(row);
            types.Add(type);
            AddChild(row, row.LayoutParameters);
            // Every row gets RowHeight and the full width whatever its content needs, where
            // Android measures each row.
            row.Layout(0, top, Width > 0 ? Width : Display.WidthPixels, top + RowHeight);
        }

        /// <summary>The height the stand-in gives every row (48dp).</summary>
        internal const int RowHeight = 144;

        /// <summary>The position of the row at a point of the list (rows are RowHeight tall); -1 if none.</summary>
        public int PointToPosition(int x, int y)
        {
            EnsureRows();
            for (int i = 0; i < rows.Count; i++)
            {
                var row = rows[i];
                if (y >= row.GetY() && y < row.GetY() + row.Height)
                    return i;
            }
            return InvalidPosition;
        }

        internal virtual void OnRowsBuilt()
        {
        }

        /// <summary>The rows built so far (no layout pass forced).</summary>
        internal int BuiltRowCount => rows.Count;

        internal View BuiltRow(int index) => index >= 0 && index < rows.Count ? rows[index] : null;

        internal int RowCount
        {
            get
            {
                EnsureRows();
                return rows.Count;
            }
        }

        internal View RowAt(int position)
        {
            EnsureRows();
            return position >= 0 && position < rows.Count ? rows[position] : null;
        }

        internal IReadOnlyList<View> Rows
        {
            get
            {
                EnsureRows();
                return rows;
            }
        }

        internal override IEnumerable<View> ShownChildren => DeviceRows;

        internal override IReadOnlyList<View> DeviceRows => Rows;

        internal override bool DeviceItemClick(int position, View row)
        {
            PerformItemClick(row, position, GetItemIdAtPosition(position));
            return true;
        }

        public override void AddView(View child)
        {
            throw new NotSupportedException("addView(View) is not supported in AdapterView");
        }

        public override void AddView(View child, int index)
        {
            throw new NotSupportedException("addView(View, int) is not supported in AdapterView");
        }

        public override void AddView(View child, LayoutParams @params)
        {
            throw new NotSupportedException("addView(View, LayoutParams) is not supported in AdapterView");
        }

        public override void AddView(View child, int index, LayoutParams @params)
        {
            throw new NotSupportedException("addView(View, int, LayoutParams) is not supported in AdapterView");
        }

        public override void RemoveView(View child)
        {
            throw new NotSupportedException("removeView(View) is not supported in AdapterView");
        }

        public override void RemoveAllViews()
        {
            throw new NotSupportedException("removeAllViews() is not supported in AdapterView");
        }

        // Item events.
        public virtual bool PerformItemClick(View view, int position, long id)
        {
            bool handled = false;
            if (itemClickListener != null)
            {
                itemClickListener.OnItemClick(this, view, position, id);
                handled = true;
            }
            else if (itemClickHandler != null)
            {
                itemClickHandler(this, new ItemClickEventArgs(this, view, position, id));
                handled = true;
            }
            return handled;
        }

        internal bool PerformItemLongClick(View view, int position, long id)
        {
            if (itemLongClickListener != null)
                return itemLongClickListener.OnItemLongClick(this, view, position, id);
            if (itemLongClickHandler != null)
            {
                var args = new ItemLongClickEventArgs(true, this, view, position, id);
                itemLongClickHandler(this, args);
                return args.Handled;
            }
            return false;
        }

        internal void FireItemSelected(int position)
        {
            if (position < 0)
            {
                itemSelectedListener?.OnNothingSelected(this);
                nothingSelectedHandler?.Invoke(this, new NothingSelectedEventArgs(this));
                return;
            }
            var view = RowAt(position);
            long id = GetItemIdAtPosition(position);
            itemSelectedListener?.OnItemSelected(this, view, position, id);
            itemSelectedHandler?.Invoke(this, new ItemSelectedEventArgs(this, view, position, id));
        }

        public IOnItemClickListener OnItemClickListener
        {
            get => itemClickListener;
            set
            {
                itemClickListener = value;
                itemClickHandler = null;
            }
        }

        public event EventHandler<ItemClickEventArgs> ItemClick
        {
            add
            {
                itemClickListener = null;
                itemClickHandler += value;
            }
            remove
            {
                itemClickHandler -= value;
            }
        }

        public event EventHandler<ItemLongClickEventArgs> ItemLongClick
        {
            add
            {
                itemLongClickListener = null;
                itemLongClickHandler += value;
            }
            remove
            {
                itemLongClickHandler -= value;
            }
        }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected
        {
            add
            {
                itemSelectedListener = null;
                itemSelectedHandler += value;
            }
            remove
            {
                itemSelectedHandler -= value;
            }
        }

        [Register("android/widget/AdapterView$OnItemClickListener", "", "Android.Widget.AdapterView/IOnItemClickListenerInvoker")]
        public interface IOnItemClickListener : IJavaObject
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }

        [Register("android/widget/AdapterView$OnItemLongClickListener", "", "Android.Widget.AdapterView/IOnItemLongClickListenerInvoker")]
        public interface IOnItemLongClickListener : IJavaObject
        {
            bool OnItemLongClick(AdapterView parent, View view, int position, long id);
        }

        [Register("android/widget/AdapterView$OnItemSelectedListener", "", "Android.Widget.AdapterView/IOnItemSelectedListenerInvoker")]
        public interface IOnItemSelectedListener : IJavaObject
        {
            void OnItemSelected(AdapterView parent, View view, int position, long id);
            void OnNothingSelected(AdapterView parent);
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id)
            {
                Handled = handled;
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public bool Handled { get; set; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent)
            {
                Parent = parent;
            }

            public AdapterView Parent { get; }
        }
    }

    [Register("android/widget/AdapterView", DoNotGenerateAcw = true)]
    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract T Adapter { get; set; }

        internal override IAdapter RawAdapterInternal => Adapter;
    }

    public enum ChoiceMode
    {
        None = 0,
        Single = 1,
        Multiple = 2,
        MultipleModal = 3,
    }

    public enum ScrollState
    {
        Idle = 0,
        TouchScroll = 1,
        Fling = 2,
    }

    [Register("android/widget/AbsListView", DoNotGenerateAcw = true)]
    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        IListAdapter adapter;
        readonly SortedSet<int> checkedPositions = new SortedSet<int>();
        IOnScrollListener scrollListener;
        EventHandler<ScrollEventArgs> scrollHandler;
        EventHandler<ScrollStateChangedEventArgs> scrollStateHandler;

        protected AbsListView(Context context) : base(context)
        {
        }

        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AbsListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override IListAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                checkedPositions.Clear();
                AdapterChanged(value);
            }
        }

        /// <summary>The row under the finger (the device's hit test sets it before a gesture).</summary>
        internal View TouchedRow { get; set; }

        float touchDownX, touchDownY;
        bool touchMoved;

        /// <summary>A tap on a row that nothing in the row took is the list's item click.</summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action & MotionEventActions.Mask)
            {
                case MotionEventActions.Down:
                    touchDownX = e.GetX();
                    touchDownY = e.GetY();
                    touchMoved = false;
                    break;
                case MotionEventActions.Move:
                    // The movement allowance is a fixed 8 px here, where Android takes the touch
                    // slop from ViewConfiguration.
                    if (Math.Abs(e.GetX() - touchDownX) > 8 || Math.Abs(e.GetY() - touchDownY) > 8)
                        touchMoved = true;
                    break;
                case MotionEventActions.Up:
                {
                    var row = TouchedRow;
                    TouchedRow = null;
                    if (!touchMoved && row != null && Enabled)
                    {
                        int position = GetPositionForView(row);
                        if (position >= 0)
                            PerformItemClick(row, position, GetItemIdAtPosition(position));
                    }
                    break;
                }
                case MotionEventActions.Cancel:
                    TouchedRow = null;
                    break;
            }
            return true;
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
        {
            return new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        }

        public ChoiceMode ChoiceMode { get; set; }
        public bool ScrollingCacheEnabled { get; set; }
        public TranscriptMode TranscriptMode { get; set; }

        public int CheckedItemCount => checkedPositions.Count;

        public int CheckedItemPosition => ChoiceMode == ChoiceMode.Single && checkedPositions.Count == 1 ? checkedPositions.Min : InvalidPosition;

        public bool IsItemChecked(int position) => checkedPositions.Contains(position);

        public void SetItemChecked(int position, bool value)
        {
            if (ChoiceMode == ChoiceMode.None)
                return;
            if (ChoiceMode == ChoiceMode.Single && value)
                checkedPositions.Clear();
            if (value)
                checkedPositions.Add(position);
            else
                checkedPositions.Remove(position);
            SyncCheckedRows();
        }

        /// <summary>Checkable rows (CheckedTextView, CompoundButton) show the list's checked state, as on Android.</summary>
        void SyncCheckedRows()
        {
            if (ChoiceMode == ChoiceMode.None)
                return;
            int count = BuiltRowCount;
            for (int i = 0; i < count; i++)
            {
                var row = BuiltRow(i);
                if (row is CheckedTextView checkedText)
                    checkedText.Checked = IsItemChecked(i);
                else if (row is CompoundButton button)
                    button.Checked = IsItemChecked(i);
            }
        }

        public override bool PerformItemClick(View view, int position, long id)
        {
            if (ChoiceMode == ChoiceMode.Single)
                SetItemChecked(position, true);
            else if (ChoiceMode == ChoiceMode.Multiple || ChoiceMode == ChoiceMode.MultipleModal)
                SetItemChecked(position, !IsItemChecked(position));
            return base.PerformItemClick(view, position, id);
        }

        /// <summary>
        /// This only records the position. Android's list also scrolls to that row.
        /// </summary>
        public override void SetSelection(int position)
        {
            SelectedItemPosition = position;
        }

        public void SetSelectionFromTop(int position, int y)
        {
            // The y offset is ignored; Android places the row y pixels from the top.
            SetSelection(position);
        }

        /// <summary>
        /// Empty here, so no scrolling happens, unlike Android.
        /// </summary>
        public void SmoothScrollToPosition(int position)
        {
        }

        /// <summary>
        /// Empty here, so the list does not move, unlike Android.
        /// </summary>
        public void SmoothScrollBy(int distance, int duration)
        {
        }

        public event EventHandler<ScrollEventArgs> Scroll
        {
            add => scrollHandler += value;
            remove => scrollHandler -= value;
        }

        // Every row counts as visible: after each layout the scroll listener hears where the list stands.
        internal override void OnRowsBuilt()
        {
            SyncCheckedRows();
            int total = RawAdapterInternal == null ? 0 : BuiltRowCount;
            // This reports every built row as visible from 0, headers and footers included.
            // Android reports only the rows actually on screen.
            scrollListener?.OnScroll(this, 0, total, total);
            scrollHandler?.Invoke(this, new ScrollEventArgs(this, 0, total, total));
        }

        /// <summary>The device scrolls a list: the listener hears the state changes.</summary>
        internal void ScrollStateChange(ScrollState state)
        {
            scrollListener?.OnScrollStateChanged(this, state);
            scrollStateHandler?.Invoke(this, new ScrollStateChangedEventArgs(this, state));
        }

        [Register("android/widget/AbsListView$OnScrollListener", "", "Android.Widget.AbsListView/IOnScrollListenerInvoker")]
        public interface IOnScrollListener : IJavaObject
        {
            void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);
            void OnScrollStateChanged(AbsListView view, ScrollState scrollState);
        }

        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
            {
                View = view;
                FirstVisibleItem = firstVisibleItem;
                VisibleItemCount = visibleItemCount;
                TotalItemCount = totalItemCount;
            }

            public AbsListView View { get; }
            public int FirstVisibleItem { get; }
            public int VisibleItemCount { get; }
            public int TotalItemCount { get; }
        }

        public class ScrollStateChangedEventArgs : EventArgs
        {
            public ScrollStateChangedEventArgs(AbsListView view, ScrollState scrollState)
            {
                View = view;
                ScrollState = scrollState;
            }

            public AbsListView View { get; }
            public ScrollState ScrollState { get; }
        }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, int viewType) : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }
        }
    }

    public enum TranscriptMode
    {
        Disabled = 0,
        Normal = 1,
        AlwaysScroll = 2,
    }

    [Register("android/widget/ListView", DoNotGenerateAcw = true)]
    public class ListView : AbsListView
    {
        readonly List<View> headers = new List<View>();
        readonly List<View> footers = new List<View>();

        public ListView(Context context) : base(context)
        {
        }

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int HeaderViewsCount => headers.Count;

        internal override int HeaderCountInternal => headers.Count;
        internal override IReadOnlyList<View> HeaderViews => headers;
        internal override IReadOnlyList<View> FooterViews => footers;

        public void AddHeaderView(View v)
        {
            headers.Add(v);
            AdapterChanged(Adapter);
        }

        /// <summary>
        /// The data and isSelectable arguments are ignored here. On Android they set what
        /// GetItemAtPosition returns for the header and whether it can be selected.
        /// </summary>
        public void AddHeaderView(View v, Java.Lang.Object data, bool isSelectable)
        {
            AddHeaderView(v);
        }

        public void AddFooterView(View v)
        {
            footers.Add(v);
            AdapterChanged(Adapter);
        }

        /// <summary>
        /// The data and isSelectable arguments are ignored here, unlike Android.
        /// </summary>
        public void AddFooterView(View v, Java.Lang.Object data, bool isSelectable)
        {
            AddFooterView(v);
        }
    }

    /// <summary>
    /// Rows are stacked in one column like a list. Android's GridView lays items out in columns.
    /// </summary>
    [Register("android/widget/GridView", DoNotGenerateAcw = true)]
    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context)
        {
        }

        public GridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    [Register("android/widget/ExpandableListAdapter", "", "Android.Widget.IExpandableListAdapterInvoker")]
    public interface IExpandableListAdapter : IJavaObject
    {
        int GroupCount { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        Java.Lang.Object GetChild(int groupPosition, int childPosition);
        long GetChildId(int groupPosition, int childPosition);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        int GetChildrenCount(int groupPosition);
        Java.Lang.Object GetGroup(int groupPosition);
        long GetGroupId(int groupPosition);
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        bool IsChildSelectable(int groupPosition, int childPosition);
        bool AreAllItemsEnabled();
        void OnGroupCollapsed(int groupPosition);
        void OnGroupExpanded(int groupPosition);
    }

    [Register("android/widget/BaseExpandableListAdapter", DoNotGenerateAcw = true)]
    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        internal event Action Changed;

        protected BaseExpandableListAdapter()
        {
        }

        public abstract int GroupCount { get; }
        public abstract bool HasStableIds { get; }
        public virtual bool IsEmpty => GroupCount == 0;
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract int GetChildrenCount(int groupPosition);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);
        public virtual bool AreAllItemsEnabled() => true;

        public virtual void OnGroupCollapsed(int groupPosition)
        {
        }

        public virtual void OnGroupExpanded(int groupPosition)
        {
        }

        public virtual void NotifyDataSetChanged()
        {
            Changed?.Invoke();
        }

        public virtual void NotifyDataSetInvalidated()
        {
            Changed?.Invoke();
        }
    }

    /// <summary>Rows are the groups, each followed by its children when expanded.</summary>
    [Register("android/widget/ExpandableListView", DoNotGenerateAcw = true)]
    public class ExpandableListView : ListView
    {
        IExpandableListAdapter expandableAdapter;
        readonly HashSet<int> expanded = new HashSet<int>();
        readonly List<(int Group, int Child)> rowMap = new List<(int, int)>();
        EventHandler<ChildClickEventArgs> childClickHandler;
        EventHandler<GroupClickEventArgs> groupClickHandler;
        EventHandler<GroupExpandEventArgs> groupExpandHandler;
        EventHandler<GroupCollapseEventArgs> groupCollapseHandler;

        public ExpandableListView(Context context) : base(context)
        {
        }

        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public IExpandableListAdapter ExpandableListAdapter => expandableAdapter;

        public void SetAdapter(IExpandableListAdapter adapter)
        {
            if (expandableAdapter is BaseExpandableListAdapter oldAdapter)
                oldAdapter.Changed -= Refresh;
            expandableAdapter = adapter;
            if (adapter is BaseExpandableListAdapter newAdapter)
                newAdapter.Changed += Refresh;
            expanded.Clear();
            Adapter = adapter == null ? null : new StandIn.Views.ExpandableRows(this);
        }

        void Refresh()
        {
            (Adapter as BaseAdapter)?.NotifyDataSetChanged();
        }

        internal IReadOnlyList<(int Group, int Child)> RowMap => rowMap;

        internal void RebuildMap()
        {
            rowMap.Clear();
            if (expandableAdapter == null)
                return;
            for (int g = 0; g < expandableAdapter.GroupCount; g++)
            {
                rowMap.Add((g, -1));
                if (expanded.Contains(g))
                    for (int c = 0; c < expandableAdapter.GetChildrenCount(g); c++)
                        rowMap.Add((g, c));
            }
        }

        public bool IsGroupExpanded(int groupPosition) => expanded.Contains(groupPosition);

        public bool ExpandGroup(int groupPosition)
        {
            if (!expanded.Add(groupPosition))
                return false;
            expandableAdapter?.OnGroupExpanded(groupPosition);
            groupExpandHandler?.Invoke(this, new GroupExpandEventArgs(groupPosition));
            Refresh();
            return true;
        }

        public bool ExpandGroup(int groupPosition, bool animate)
        {
            return ExpandGroup(groupPosition);
        }

        public bool CollapseGroup(int groupPosition)
        {
            if (!expanded.Remove(groupPosition))
                return false;
            expandableAdapter?.OnGroupCollapsed(groupPosition);
            groupCollapseHandler?.Invoke(this, new GroupCollapseEventArgs(groupPosition));
            Refresh();
            return true;
        }

        public override bool PerformItemClick(View view, int position, long id)
        {
            int index = position - HeaderViewsCount;
            RebuildMap();
            if (index < 0 || index >= rowMap.Count)
                return base.PerformItemClick(view, position, id);
            var (group, child) = rowMap[index];
            if (child < 0)
            {
                var args = new GroupClickEventArgs(this, view, group, expandableAdapter.GetGroupId(group));
                if (groupClickHandler != null)
                {
                    groupClickHandler(this, args);
                    if (args.Handled)
                        return true;
                }
                if (IsGroupExpanded(group))
                    CollapseGroup(group);
                else
                    ExpandGroup(group);
                return true;
            }
            if (childClickHandler != null)
            {
                var args = new ChildClickEventArgs(this, view, group, child, expandableAdapter.GetChildId(group, child));
                childClickHandler(this, args);
                return args.Handled;
            }
            return false;
        }

        public event EventHandler<ChildClickEventArgs> ChildClick
        {
            add => childClickHandler += value;
            remove => childClickHandler -= value;
        }

        public class ChildClickEventArgs : EventArgs
        {
            public ChildClickEventArgs(ExpandableListView parent, View clickedView, int groupPosition, int childPosition, long id)
            {
                Parent = parent;
                ClickedView = clickedView;
                GroupPosition = groupPosition;
                ChildPosition = childPosition;
                Id = id;
                Handled = true;
            }

            public bool Handled { get; set; }
            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public int ChildPosition { get; }
            public long Id { get; }
        }

        public class GroupClickEventArgs : EventArgs
        {
            public GroupClickEventArgs(ExpandableListView parent, View clickedView, int groupPosition, long id)
            {
                Parent = parent;
                ClickedView = clickedView;
                GroupPosition = groupPosition;
                Id = id;
            }

            public bool Handled { get; set; }
            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public long Id { get; }
        }

        public class GroupExpandEventArgs : EventArgs
        {
            public GroupExpandEventArgs(int groupPosition)
            {
                GroupPosition = groupPosition;
            }

            public int GroupPosition { get; }
        }

        public class GroupCollapseEventArgs : EventArgs
        {
            public GroupCollapseEventArgs(int groupPosition)
            {
                GroupPosition = groupPosition;
            }

            public int GroupPosition { get; }
        }
    }

    [Register("android/widget/AbsSpinner", DoNotGenerateAcw = true)]
    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        ISpinnerAdapter adapter;
        int reported = InvalidPosition;

        protected AbsSpinner(Context context) : base(context)
        {
        }

        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override ISpinnerAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                reported = InvalidPosition;
                SelectedItemPosition = value != null && value.Count > 0 ? 0 : InvalidPosition;
                AdapterChanged(value);
            }
        }

        public override void SetSelection(int position)
        {
            SelectedItemPosition = position;
            // Android reports a new selection on the next layout pass, after the current UI work.
            StandIn.UiThread.Post(ReportSelection);
        }

        public void SetSelection(int position, bool animate)
        {
            SetSelection(position);
        }

        // The first layout after the adapter is set reports the selection, as Android does.
        internal override void OnRowsBuilt()
        {
            int count = adapter?.Count ?? 0;
            if (SelectedItemPosition >= count)
                SelectedItemPosition = count > 0 ? count - 1 : InvalidPosition;
            if (SelectedItemPosition < 0 && count > 0)
                SelectedItemPosition = 0;
            ReportSelection();
        }

        void ReportSelection()
        {
            if (reported == SelectedItemPosition)
                return;
            reported = SelectedItemPosition;
            FireItemSelected(SelectedItemPosition);
        }
    }

    /// <summary>The device sees only the selected row; "item SPINNER N" selects row N.</summary>
    [Register("android/widget/Spinner", DoNotGenerateAcw = true)]
    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context)
        {
        }

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// defStyleAttr is dropped here, while Android applies the given default style.
        /// </summary>
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        internal override IReadOnlyList<View> DeviceRows
        {
            get
            {
                var selected = RowAt(SelectedItemPosition);
                return selected == null ? Array.Empty<View>() : new[] { selected };
            }
        }

        internal override bool DeviceItemClick(int position, View row)
        {
            return false;
        }
    }
}
