/*
 * Two Animation subclasses change a view's layout height on each frame and request a new layout.
 * ExpandAnim grows the height from 0 to a given target. ColapseAnim shrinks the height from its
 * current value and hides the view at the end.
 */
using System;
using Android.Views;
using Android.Widget;

namespace TalriRen.Droid.Client
{
    class ExpandAnim : Android.Views.Animations.Animation
    {
        private readonly View v;
        private readonly int targetHeight;

        public ExpandAnim(View v, int targetHeight)
        {
            this.v = v;
            this.targetHeight = targetHeight;
        }

        protected override void ApplyTransformation(float interpolatedTime, Android.Views.Animations.Transformation t)
        {
            base.ApplyTransformation(interpolatedTime, t);
            // The height scales linearly with progress; for example, a target of 200 at 0.5 gives
            // 100. The last frame uses targetHeight directly so rounding cannot leave it short.
            v.LayoutParameters.Height = interpolatedTime == 1
            ? targetHeight
            : Convert.ToInt32(targetHeight * interpolatedTime);
            v.RequestLayout();
        }

        public override bool WillChangeBounds()
        {
            return true;
        }

    }

    class ColapseAnim : Android.Views.Animations.Animation
    {
        private readonly View v;
        private readonly int startingHeight;

        public ColapseAnim(View v)
        {
            this.v = v;
            // The height is read when the object is built, so the view must already be laid out;
            // before layout, Height is 0 and nothing would shrink.
            this.startingHeight = v.Height;
        }

        protected override void ApplyTransformation(float interpolatedTime, Android.Views.Animations.Transformation t)
        {
            base.ApplyTransformation(interpolatedTime, t);
            if (interpolatedTime == 1)
            {
                // On the final frame the view becomes Gone, and its LayoutParameters.Height is
                // left at the last shrunken value.
                v.Visibility = ViewStates.Gone;
            }
            else
            {
                v.LayoutParameters.Height = Convert.ToInt32(startingHeight * (1 - interpolatedTime));
            }
            v.RequestLayout();
        }

        public override bool WillChangeBounds()
        {
            return true;
        }

    }
}
