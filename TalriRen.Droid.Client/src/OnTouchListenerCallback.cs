using System;
using Android.Views;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// Adapts a managed function to a Java touch listener; its result tells whether the touch was
    /// consumed.
    /// </summary>
    public class OnTouchListenerCallback : Java.Lang.Object, View.IOnTouchListener
    {
        private readonly Func<View, MotionEvent, bool> onTouchCallback;

        public OnTouchListenerCallback(Func<View, MotionEvent, bool> callback)
        {
            if (callback == null)
                throw new ArgumentNullException("callback");

            onTouchCallback = callback;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            return onTouchCallback(v, e);
        }
    }
}
