/*
 * Serves a fixed pair of fragments to a pager; callers must fill both slots of Fragments, because
 * GetItem returns whatever is stored there.
 */
namespace TalriRen.Droid.Client {
	public class MainFragmentPagerAdapter : Android.Support.V13.App.FragmentPagerAdapter
	{
		public Android.App.Fragment[] Fragments = new Android.App.Fragment[2];

		public MainFragmentPagerAdapter(Android.App.FragmentManager fm): base(fm)
        {

        }

		public override int Count
		{
			get
			{
				return 2;
			}
		}

		public override Android.App.Fragment GetItem(int position)
		{
			return Fragments[position];
		}
		
	};
}
