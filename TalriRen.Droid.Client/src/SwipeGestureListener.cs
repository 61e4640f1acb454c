using System;
using Android.Views;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// Reports a mostly horizontal fling, left or right, as a swipe. Down is taken so the detector
    /// follows the whole gesture; callers ignore the Down result.
    /// </summary>
    public class SwipeGestureListener : GestureDetector.SimpleOnGestureListener
    {
        private const int SWIPE_MIN_DISTANCE = 120;
        private const int SWIPE_MAX_OFF_PATH = 250;
        private const int SWIPE_THRESHOLD_VELOCITY = 200;

        public override bool OnDown(MotionEvent e)
        {
            return true;
        }

        public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            if (e1 == null || e2 == null)
                return false;

            // Too much vertical travel makes it a scroll, not a swipe.
            if (Math.Abs(e1.GetY() - e2.GetY()) > SWIPE_MAX_OFF_PATH)
                return false;

            return Math.Abs(e1.GetX() - e2.GetX()) > SWIPE_MIN_DISTANCE && Math.Abs(velocityX) > SWIPE_THRESHOLD_VELOCITY;
        }
    }
}
