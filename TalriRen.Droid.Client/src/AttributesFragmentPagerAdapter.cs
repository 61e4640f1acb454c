/*
 * Feeds a pager with fragments from a caller-supplied list. Count and GetItem read that same list
 * instance, so later changes to it change what the pager shows.
 */
using System.Collections.Generic;
using Android.App;
using Android.Support.V13.App;

namespace TalriRen.Droid.Client
{
    public class AttributesFragmentPagerAdapter : FragmentStatePagerAdapter
    {
        private readonly List<Fragment> fragments;

        public AttributesFragmentPagerAdapter(FragmentManager fm, List<Fragment> frags) : base(fm)
        {
            fragments = frags;
        }

        public override int Count
        {
            get { return fragments.Count; }
        }

        public override Fragment GetItem(int position)
        {
            return fragments[position];
        }
    }
}
