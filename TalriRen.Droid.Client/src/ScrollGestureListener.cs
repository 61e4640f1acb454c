/*
 * Turns mostly vertical scroll gestures into scroll-up or scroll-down callbacks, firing at most
 * once per touch sequence.
 */
namespace TalriRen.Droid.Client {
	public class ScrollGestureListener : Android.Views.GestureDetector.SimpleOnGestureListener {
		private readonly System.Action onScrollUp;
		private readonly System.Action onScrollDown;
		private long start;

		public ScrollGestureListener() {}

		public ScrollGestureListener(System.Action onScrollUp, System.Action onScrollDown) {
			this.onScrollUp = onScrollUp;
			this.onScrollDown = onScrollDown;
		}

		public override bool OnScroll(Android.Views.MotionEvent e1, Android.Views.MotionEvent e2, float distanceX, float distanceY) {
			if (e1 == null) {
				return false;
			}
			// Movement must be under 5 horizontally and over 10 vertically. start keeps the down
			// event's time, so later scroll calls within the same gesture are ignored.
			if (System.Math.Abs(distanceX) < 5 && System.Math.Abs(distanceY) > 10 && e1.EventTime != start) {
				start = e1.EventTime;
				System.Console.WriteLine(distanceY);
				// distanceY is the previous position minus the current one, so a negative value
				// means the finger moved down.
				if (distanceY < 0 && this.onScrollDown != null) {
					this.onScrollDown();
				}
				if (distanceY > 0 && this.onScrollUp != null) {
					this.onScrollUp();
				}
				return true;
			}
			else {
				return false;
			}
		}
	}
}
