// Stand-in for Mono.Android's Android.Animation: an animator ends right after the current UI work (end values set where
// the property is known), raising its start and end events and calling its listeners.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Animation
{
    [Register("android/animation/TimeInterpolator", "", "Android.Animation.ITimeInterpolatorInvoker")]
    public interface ITimeInterpolator : IJavaObject
    {
        float GetInterpolation(float input);
    }

    [Register("android/animation/Animator", DoNotGenerateAcw = true)]
    public abstract class Animator : Java.Lang.Object
    {
        readonly List<IAnimatorListener> listeners = new List<IAnimatorListener>();

        protected Animator()
        {
        }

        protected Animator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual long StartDelay { get; set; }
        public virtual long Duration { get; set; }
        public bool IsRunning { get; private set; }
        public bool IsStarted { get; private set; }

        public virtual Animator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        /// <summary>
        /// The interpolator is ignored here, while Android uses it to shape each frame's progress.
        /// </summary>
        public virtual void SetInterpolator(ITimeInterpolator value)
        {
        }

        public event EventHandler AnimationStart;
        public event EventHandler AnimationEnd;
        public event EventHandler AnimationCancel;

        int run;

        /// <summary>Starts (start listeners at once, as Android); the end values and the end come right after the
        /// current UI work.</summary>
        public virtual void Start()
        {
            int current = ++run;
            IsStarted = true;
            IsRunning = true;
            foreach (var l in listeners.ToArray())
                l.OnAnimationStart(this);
            AnimationStart?.Invoke(this, EventArgs.Empty);
            // StartDelay and Duration are never waited for here, while Android runs the animation
            // over StartDelay plus Duration.
            StandIn.UiThread.Post(() =>
            {
                if (current == run && IsRunning)
                    Finish();
            });
        }

        void Finish()
        {
            ApplyEnd();
            IsRunning = false;
            IsStarted = false;
            foreach (var l in listeners.ToArray())
                l.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }

        internal virtual void ApplyEnd()
        {
        }

        public virtual void Cancel()
        {
            if (!IsRunning)
                return;
            IsRunning = false;
            IsStarted = false;
            foreach (var l in listeners.ToArray())
                l.OnAnimationCancel(this);
            AnimationCancel?.Invoke(this, EventArgs.Empty);
            foreach (var l in listeners.ToArray())
                l.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Jumps to the end at once.</summary>
        public virtual void End()
        {
            // An animator that is not running is left alone here. Android's ValueAnimator.end()
            // starts it first, so its end values and listeners still run.
            if (IsRunning)
                Finish();
        }

        [Register("android/animation/Animator$AnimatorListener", "", "Android.Animation.Animator/IAnimatorListenerInvoker")]
        public interface IAnimatorListener : IJavaObject
        {
            void OnAnimationCancel(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationRepeat(Animator animation);
            void OnAnimationStart(Animator animation);
        }
    }

    [Register("android/animation/AnimatorListenerAdapter", DoNotGenerateAcw = true)]
    public abstract class AnimatorListenerAdapter : Java.Lang.Object, Animator.IAnimatorListener
    {
        public virtual void OnAnimationCancel(Animator animation)
        {
        }

        public virtual void OnAnimationEnd(Animator animation)
        {
        }

        public virtual void OnAnimationRepeat(Animator animation)
        {
        }

        public virtual void OnAnimationStart(Animator animation)
        {
        }
    }

    [Register("android/animation/ValueAnimator", DoNotGenerateAcw = true)]
    public class ValueAnimator : Animator
    {
        public ValueAnimator()
        {
        }

        /// <summary>
        /// Stored only: the stub never repeats and never calls OnAnimationRepeat, while Android
        /// replays the animation RepeatCount more times.
        /// </summary>
        public int RepeatCount { get; set; }

        /// <summary>
        /// The values are dropped, so no animated value or update events exist here, unlike
        /// Android.
        /// </summary>
        public static ValueAnimator OfFloat(params float[] values)
        {
            return new ValueAnimator();
        }

        public static ValueAnimator OfInt(params int[] values)
        {
            return new ValueAnimator();
        }

        public new virtual ValueAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }
    }

    [Register("android/animation/ObjectAnimator", DoNotGenerateAcw = true)]
    public sealed class ObjectAnimator : ValueAnimator
    {
        Java.Lang.Object target;
        string propertyName;
        float? endFloat;
        int? endInt;

        public ObjectAnimator()
        {
        }

        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values)
        {
            return new ObjectAnimator
            {
                target = target,
                propertyName = propertyName,
                endFloat = values != null && values.Length > 0 ? values[values.Length - 1] : (float?)null,
            };
        }

        public static ObjectAnimator OfInt(Java.Lang.Object target, string propertyName, params int[] values)
        {
            return new ObjectAnimator
            {
                target = target,
                propertyName = propertyName,
                endInt = values != null && values.Length > 0 ? values[values.Length - 1] : (int?)null,
            };
        }

        public Java.Lang.Object Target
        {
            get => target;
            set => target = value;
        }

        public string PropertyName
        {
            get => propertyName;
            set => propertyName = value;
        }

        public new ObjectAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        internal override void ApplyEnd()
        {
            float? value = endFloat ?? (float?)endInt;
            if (value == null || propertyName == null)
                return;
            if (target is Android.Views.View view)
            {
                float v = value.Value;
                switch (propertyName)
                {
                    case "x": view.SetX(v); return;
                    case "y": view.SetY(v); return;
                    case "alpha": view.Alpha = v; return;
                    case "scaleX": view.ScaleX = v; return;
                    case "scaleY": view.ScaleY = v; return;
                    case "rotation": view.Rotation = v; return;
                    case "translationX": view.TranslationX = v; return;
                    case "translationY": view.TranslationY = v; return;
                }
            }
            // Any other property: a public setter of that name ("SetFoo" or property "Foo"), if the target has one.
            string name = char.ToUpperInvariant(propertyName[0]) + propertyName.Substring(1);
            var type = target?.GetType();
            var prop = type?.GetProperty(name);
            if (prop != null && prop.CanWrite)
            {
                if (prop.PropertyType == typeof(int))
                    prop.SetValue(target, (int)value.Value);
                else if (prop.PropertyType == typeof(float))
                    prop.SetValue(target, value.Value);
                return;
            }
            var setter = type?.GetMethod("Set" + name, new[] { endInt != null ? typeof(int) : typeof(float) });
            setter?.Invoke(target, new object[] { endInt != null ? (object)endInt.Value : value.Value });
        }
    }

    [Register("android/animation/AnimatorSet", DoNotGenerateAcw = true)]
    public sealed class AnimatorSet : Animator
    {
        readonly List<Animator> children = new List<Animator>();

        public AnimatorSet()
        {
        }

        public void PlayTogether(params Animator[] items)
        {
            if (items != null)
                children.AddRange(items);
        }

        /// <summary>
        /// Only the set's own Duration changes here, while Android's AnimatorSet gives this
        /// duration to every child.
        /// </summary>
        public new AnimatorSet SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        public override void Start()
        {
            foreach (var child in children)
                child.Start();
            base.Start();
        }

        public override void Cancel()
        {
            foreach (var child in children)
                child.Cancel();
            base.Cancel();
        }
    }
}
