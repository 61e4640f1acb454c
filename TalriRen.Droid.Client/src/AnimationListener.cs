using System;
using Android.Animation;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// Runs one action when an animation starts and another when it ends; either may be null.
    /// </summary>
    public class AnimationListener : Java.Lang.Object, Animator.IAnimatorListener
    {
        private readonly Action startAction;
        private readonly Action endAction;

        public AnimationListener(Action onStart, Action onEnd)
        {
            startAction = onStart;
            endAction = onEnd;
        }

        #region IAnimatorListener implementation

        /// <summary>
        /// Cancel is followed by an end event, so a cancelled animation still runs the end action.
        /// </summary>
        public void OnAnimationCancel(Animator animation)
        {
        }

        public void OnAnimationEnd(Animator animation)
        {
            if (endAction != null)
                endAction();
        }

        public void OnAnimationRepeat(Animator animation)
        {
        }

        public void OnAnimationStart(Animator animation)
        {
            if (startAction != null)
                startAction();
        }

        #endregion
    }
}
