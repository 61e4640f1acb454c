// Stand-in for Android Support V4 DrawerLayout: its NavigationView children are drawers, shown on the device's screen
// once OpenDrawer opened them; the other children are the content.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AView = Android.Views.View;

namespace Android.Support.V4.Widget
{
    [Register("android/support/v4/widget/DrawerLayout", DoNotGenerateAcw = true)]
    public class DrawerLayout : ViewGroup
    {
        readonly HashSet<AView> open = new HashSet<AView>();

        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void OpenDrawer(AView drawerView)
        {
            open.Add(drawerView);
        }

        internal override IEnumerable<AView> ShownChildren => base.ShownChildren.Where(child => !(child is Android.Support.Design.Widget.NavigationView) || open.Contains(child));
    }
}
