// Stand-in for Android Support Design widgets: FloatingActionButton (an image button) and NavigationView, which
// inflates its app:headerLayout and app:menu attributes and shows each menu item as a tappable row; the row, or the
// device's `menu ID`, raises NavigationItemSelected.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.Design.Widget
{
    [Register("android/support/design/widget/FloatingActionButton", DoNotGenerateAcw = true)]
    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    [Register("android/support/design/widget/NavigationView", DoNotGenerateAcw = true)]
    public class NavigationView : FrameLayout, StandIn.IDeviceMenuView
    {
        readonly StandIn.DeviceMenu menu = new StandIn.DeviceMenu();
        int rows;

        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var xml = attrs as StandIn.Views.XmlAttributes;
            int header = StandIn.AppResources.IdOfReference(xml?.Get("headerLayout"));
            if (header != 0)
                LayoutInflater.From(context).Inflate(header, this, true);
            int menuRes = StandIn.AppResources.IdOfReference(xml?.Get("menu"));
            if (menuRes != 0)
                new MenuInflater(context).Inflate(menuRes, menu);
            // Rows are built once, at construction, from the items that are visible then. Later
            // changes to the menu's items, such as their visibility or titles, are not shown,
            // unlike the real NavigationView, which rebuilds its list when the menu changes.
            foreach (StandIn.DeviceMenuItem item in menu.Items)
            {
                if (!item.IsVisible)
                    continue;
                var row = new TextView(context) { Id = item.ItemId, Text = item.Title };
                row.Click += (sender, e) => Select(item);
                base.AddView(row, ChildCount, null);
                rows++;
            }
        }

        // Header views from the layout go above the item rows.
        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            base.AddView(child, index < 0 ? ChildCount - rows : index, @params);
        }

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        void Select(IMenuItem item)
        {
            NavigationItemSelected?.Invoke(this, new NavigationItemSelectedEventArgs(item));
        }

        bool StandIn.IDeviceMenuView.SelectItem(string idName)
        {
            var item = menu.FindItemByIdName(idName);
            if (item == null)
                return false;
            Select(item);
            return true;
        }

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(IMenuItem menuItem)
            {
                MenuItem = menuItem;
            }

            public IMenuItem MenuItem { get; }
        }
    }
}
