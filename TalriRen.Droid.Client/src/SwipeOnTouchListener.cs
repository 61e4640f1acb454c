/*
 * Runs a callback when the gesture detector reports a handled event other than Down. It then
 * swallows the rest of that touch so the view does not also act on it.
 */
using System;
using Android.Content;
using Android.Views;

namespace TalriRen.Droid.Client
{
    public class SwipeOnTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        readonly Action action;
        readonly GestureDetector gestureDetector; 
        private long swipedDownTimeMarker;

        public SwipeOnTouchListener(Context context, Action action)
        {
            if (action == null)
                throw new ArgumentNullException("action");

            gestureDetector = new GestureDetector(context, new SwipeGestureListener());
            this.action = action;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // An Up with the recorded DownTime ends a gesture that already fired the action, so it
            // is consumed instead of passing through as a click.
            if (e.Action == MotionEventActions.Up && e.DownTime == swipedDownTimeMarker)
                return true;

            if (gestureDetector.OnTouchEvent(e) && e.Action != MotionEventActions.Down)
            {
                action();
                swipedDownTimeMarker = e.DownTime;
                return true;
            }

            return false;
        }
    }
}
