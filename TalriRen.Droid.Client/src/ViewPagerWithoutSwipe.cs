namespace TalriRen.Droid.Client {
	/// <summary>
	/// Pager whose pages change only through code, never by user swipes.
	/// </summary>
	public class ViewPagerWithoutSwipe : Android.Support.V4.View.ViewPager {
		public ViewPagerWithoutSwipe(Android.Content.Context context): base(context) {
		}

		public ViewPagerWithoutSwipe(Android.Content.Context context, Android.Util.IAttributeSet attrs): base(context, attrs) {
		}

		// Disable swiping from tab to tab
		public override bool OnTouchEvent(Android.Views.MotionEvent e) {
			return false;
		}


		// Dont forget to disable touch interception!
		public override bool OnInterceptTouchEvent(Android.Views.MotionEvent ev) {
			// Not intercepting lets touches reach the child views instead of the pager.
			return false;
		}
	}
}
