// Stand-in for Mono.Android's Android.Views.Animations: a started animation runs its last frame
// (ApplyTransformation(1)) on the UI thread right after, and raises its start and end.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;

namespace Android.Views.Animations
{
    [Register("android/view/animation/Interpolator", "", "Android.Views.Animations.IInterpolatorInvoker")]
    public interface IInterpolator : Android.Animation.ITimeInterpolator
    {
    }

    [Register("android/view/animation/BaseInterpolator", DoNotGenerateAcw = true)]
    public abstract class BaseInterpolator : Java.Lang.Object, IInterpolator
    {
        /// <summary>
        /// No subclass overrides this, and the factor and tension arguments are dropped, so every
        /// interpolator here returns its input unchanged. Android's interpolators follow their own
        /// curves.
        /// </summary>
        public virtual float GetInterpolation(float input) => input;
    }

    public class AccelerateDecelerateInterpolator : BaseInterpolator
    {
        public AccelerateDecelerateInterpolator()
        {
        }
    }

    public class AccelerateInterpolator : BaseInterpolator
    {
        public AccelerateInterpolator()
        {
        }

        public AccelerateInterpolator(float factor)
        {
        }
    }

    public class DecelerateInterpolator : BaseInterpolator
    {
        public DecelerateInterpolator()
        {
        }

        public DecelerateInterpolator(float factor)
        {
        }
    }

    public class AnticipateOvershootInterpolator : BaseInterpolator
    {
        public AnticipateOvershootInterpolator()
        {
        }
    }

    public class LinearInterpolator : BaseInterpolator
    {
        public LinearInterpolator()
        {
        }
    }

    public class OvershootInterpolator : BaseInterpolator
    {
        public OvershootInterpolator()
        {
        }

        public OvershootInterpolator(float tension)
        {
        }
    }

    public class BounceInterpolator : BaseInterpolator
    {
        public BounceInterpolator()
        {
        }
    }

    [Register("android/view/animation/Transformation", DoNotGenerateAcw = true)]
    public class Transformation : Java.Lang.Object
    {
        public Transformation()
        {
        }

        public float Alpha { get; set; } = 1f;
    }

    public enum Dimension
    {
        Absolute = 0,
        RelativeToSelf = 1,
        RelativeToParent = 2,
    }

    [Register("android/view/animation/Animation", DoNotGenerateAcw = true)]
    public abstract class Animation : Java.Lang.Object
    {
        IAnimationListener listener;

        protected Animation()
        {
        }

        protected Animation(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public long Duration { get; set; }
        public bool FillAfter { get; set; }
        public IInterpolator Interpolator { get; set; }
        public long StartOffset { get; set; }
        public int RepeatCount { get; set; }
        public bool HasStarted { get; private set; }
        public bool HasEnded { get; private set; }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        public virtual void Initialize(int width, int height, int parentWidth, int parentHeight)
        {
        }

        protected virtual void ApplyTransformation(float interpolatedTime, Transformation t)
        {
        }

        public virtual bool WillChangeBounds() => true;

        public void Start()
        {
            HasStarted = true;
        }

        /// <summary>
        /// Android's Cancel raises the animation end for an animation that has started but not
        /// ended. Here it only sets the flag, so a pending RunAtOnce post returns without raising
        /// either the start or the end.
        /// </summary>
        public void Cancel()
        {
            HasEnded = true;
        }

        public void Reset()
        {
            HasStarted = false;
            HasEnded = false;
        }

        /// <summary>Runs the animation on a view: the last frame, start and end, right after the current UI work.</summary>
        internal void RunAtOnce(View view)
        {
            HasStarted = true;
            HasEnded = false;
            // Duration, StartOffset, RepeatCount and Interpolator are never read. The post applies
            // only time 1, one time, and OnAnimationRepeat never fires.
            StandIn.UiThread.Post(() =>
            {
                if (HasEnded)
                    return;
                listener?.OnAnimationStart(this);
                AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
                Initialize(view?.Width ?? 0, view?.Height ?? 0, 0, 0);
                ApplyTransformation(1f, new Transformation());
                HasEnded = true;
                listener?.OnAnimationEnd(this);
                AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
            });
        }

        [Register("android/view/animation/Animation$AnimationListener", "", "Android.Views.Animations.Animation/IAnimationListenerInvoker")]
        public interface IAnimationListener : IJavaObject
        {
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
            void OnAnimationStart(Animation animation);
        }

        public class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; }
        }

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; }
        }
    }

    /// <summary>
    /// Here and in the shown subclasses that follow, constructor arguments are dropped and
    /// ApplyTransformation is not overridden, so running the animation changes nothing on the view,
    /// unlike Android.
    /// </summary>
    public class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha)
        {
        }
    }

    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta)
        {
        }

        public TranslateAnimation(Dimension fromXType, float fromXValue, Dimension toXType, float toXValue, Dimension fromYType, float fromYValue, Dimension toYType, float toYValue)
        {
        }
    }

    public class ScaleAnimation : Animation
    {
        public ScaleAnimation(float fromX, float toX, float fromY, float toY)
        {
        }

        public ScaleAnimation(float fromX, float toX, float fromY, float toY, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue)
        {
        }
    }

    public class RotateAnimation : Animation
    {
        public RotateAnimation(float fromDegrees, float toDegrees)
        {
        }

        public RotateAnimation(float fromDegrees, float toDegrees, float pivotX, float pivotY)
        {
        }

        public RotateAnimation(float fromDegrees, float toDegrees, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue)
        {
        }
    }

    public class AnimationSet : Animation
    {
        readonly List<Animation> animations = new List<Animation>();

        public AnimationSet(bool shareInterpolator)
        {
        }
    }

    /// <summary>An animation loaded from a resource id (the stand-in reads no animation files).</summary>
    internal sealed class ResourceAnimation : Animation
    {
    }

    [Register("android/view/animation/AnimationUtils", DoNotGenerateAcw = true)]
    public class AnimationUtils : Java.Lang.Object
    {
        /// <summary>
        /// The context and id are ignored, and this animation does nothing when run. Android throws
        /// Resources.NotFoundException for an id that it cannot find.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id)
        {
            return new ResourceAnimation();
        }
    }
}
