/*
 * Wraps an Action as an Android animator listener that runs it when an animation ends, and does
 * nothing on cancel, repeat or start.
 */
using System;
using Android.Animation;
using Java.Lang;

namespace TalriRen.Droid.Client
{
	public class AnimationEndListener : Java.Lang.Object, Animator.IAnimatorListener
	{
		private Action endAction;

		public AnimationEndListener(Action action)
		{
			endAction = action;
		}

		#region IAnimatorListener implementation

		public void OnAnimationCancel(Animator animation)
		{
		}

		public void OnAnimationEnd(Animator animation)
		{
			if (endAction != null)
			{
				endAction();
				// Clearing the action means any later end event does nothing, so a reused animator
				// runs the action only once.
				endAction = null;
			}
		}

		public void OnAnimationRepeat(Animator animation)
		{
		}

		public void OnAnimationStart(Animator animation)
		{
		}

		#endregion

	}
}
