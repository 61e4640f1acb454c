using System;
using Android.Views;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// Runs its action on a single tap or on a fling to the left; a fling to the right does
    /// nothing.
    /// </summary>
    public class SwipeLeftOrTapGestureListener : GestureDetector.SimpleOnGestureListener
    {
        private const int SWIPE_MIN_DISTANCE = 120;
        private const int SWIPE_THRESHOLD_VELOCITY = 200;

        private readonly Action action;

        public SwipeLeftOrTapGestureListener(Action action)
        {
            if (action == null)
                throw new ArgumentNullException("action");

            this.action = action;
        }

        public override bool OnDown(MotionEvent e)
        {
            return true;
        }

        public override bool OnSingleTapUp(MotionEvent e)
        {
            action();
            return true;
        }

        public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            if (e1 == null || e2 == null)
                return false;

            // Left means the finger ended further left than it started.
            if (e1.GetX() - e2.GetX() > SWIPE_MIN_DISTANCE && Math.Abs(velocityX) > SWIPE_THRESHOLD_VELOCITY)
            {
                action();
                return true;
            }

            return false;
        }
    }
}
