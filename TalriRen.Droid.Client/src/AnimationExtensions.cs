using System;
using Android.App;
using Android.Views;
using Android.Views.Animations;

namespace TalriRen.Droid.Client
{
    public static class AnimationExtensions
    {
        /// <summary>
        /// Opens the activity sliding in from the right while the current one slides out to the
        /// left.
        /// </summary>
        public static void StartNewAnimatedActivity(this Activity activity, Type activityType)
        {
            activity.StartActivity(activityType);
            activity.OverridePendingTransition(Resource.Animation.right_enter_activity, Resource.Animation.left_out_activity);
        }

        /// <summary>
        /// Fades the view from its current alpha to the given one over the duration, keeping the
        /// end alpha afterwards. The animation is started on the view and returned so callers can
        /// follow its start and end.
        /// </summary>
        public static Animation GetAnimationFadeAlphaToXForSimpleView(this View view, float alpha, int durationMs)
        {
            var animation = new AlphaAnimation(view.Alpha, alpha)
            {
                Duration = durationMs,
                FillAfter = true
            };
            view.StartAnimation(animation);
            return animation;
        }
    }
}
