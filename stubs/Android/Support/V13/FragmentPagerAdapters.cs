// Stand-in for Android Support V13 FragmentPagerAdapter / FragmentStatePagerAdapter over Android.App fragments:
// each page is the adapter's fragment, added to the pager's container id through the activity's FragmentManager
// (so it runs its lifecycle and its view becomes the pager's child) and removed when the pager drops its adapter.
using Android.App;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V13.App
{
    [Register("android/support/v13/app/FragmentPagerAdapter", DoNotGenerateAcw = true)]
    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        readonly FragmentManager manager;

        public FragmentPagerAdapter(FragmentManager fm)
        {
            manager = fm;
        }

        public abstract Fragment GetItem(int position);

        /// <summary>
        /// GetItem runs for every page here; the library first looks for an existing fragment by
        /// tag and reattaches it.
        /// </summary>
        internal override Java.Lang.Object InstantiateItem(ViewGroup container, int position) => FragmentPages.Add(manager, container, GetItem(position));

        /// <summary>
        /// Removes the fragment; the library's FragmentPagerAdapter only detaches it, keeping it in
        /// the manager.
        /// </summary>
        internal override void DestroyItem(ViewGroup container, Java.Lang.Object item) => FragmentPages.Remove(manager, item);

        internal override View ViewOf(Java.Lang.Object item) => ((Fragment)item).View;
    }

    [Register("android/support/v13/app/FragmentStatePagerAdapter", DoNotGenerateAcw = true)]
    public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        readonly FragmentManager manager;

        public FragmentStatePagerAdapter(FragmentManager fm)
        {
            manager = fm;
        }

        public abstract Fragment GetItem(int position);

        internal override Java.Lang.Object InstantiateItem(ViewGroup container, int position) => FragmentPages.Add(manager, container, GetItem(position));

        internal override void DestroyItem(ViewGroup container, Java.Lang.Object item) => FragmentPages.Remove(manager, item);

        internal override View ViewOf(Java.Lang.Object item) => ((Fragment)item).View;
    }

    static class FragmentPages
    {
        internal static Fragment Add(FragmentManager manager, ViewGroup container, Fragment fragment)
        {
            manager.BeginTransaction().Add(container.Id, fragment).CommitAllowingStateLoss();
            manager.ExecutePendingTransactions();
            return fragment;
        }

        internal static void Remove(FragmentManager manager, Java.Lang.Object item)
        {
            manager.BeginTransaction().Remove((Fragment)item).CommitAllowingStateLoss();
            manager.ExecutePendingTransactions();
        }
    }
}
