// Stand-in for Mono.Android's Android.Graphics.Drawables: drawables keep their colour, alpha and bounds; nothing is drawn
// and animations do not run.
using System;
using Android.Runtime;

namespace Android.Graphics.Drawables
{
    [Register("android/graphics/drawable/Drawable", DoNotGenerateAcw = true)]
    public abstract class Drawable : Java.Lang.Object
    {
        protected Drawable()
        {
        }

        protected Drawable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public int Alpha { get; private set; } = 255;

        public virtual void SetAlpha(int alpha)
        {
            Alpha = alpha;
        }

        public virtual void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }

        [Register("android/graphics/drawable/Drawable$Callback", "", "Android.Graphics.Drawables.Drawable/ICallbackInvoker")]
        public interface ICallback : IJavaObject
        {
        }
    }

    [Register("android/graphics/drawable/ColorDrawable", DoNotGenerateAcw = true)]
    public class ColorDrawable : Drawable
    {
        public ColorDrawable()
        {
        }

        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    [Register("android/graphics/drawable/BitmapDrawable", DoNotGenerateAcw = true)]
    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        /// <summary>
        /// The resources argument is ignored, so IntrinsicWidth and IntrinsicHeight give the raw
        /// bitmap size; Android scales them to the resources' density.
        /// </summary>
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
        public override int IntrinsicWidth => Bitmap?.Width ?? -1;
        public override int IntrinsicHeight => Bitmap?.Height ?? -1;
    }

    [Register("android/graphics/drawable/DrawableContainer", DoNotGenerateAcw = true)]
    public class DrawableContainer : Drawable
    {
        public DrawableContainer()
        {
        }
    }

    [Register("android/graphics/drawable/AnimationDrawable", DoNotGenerateAcw = true)]
    public class AnimationDrawable : DrawableContainer
    {
        public AnimationDrawable()
        {
        }

        public bool IsRunning { get; private set; }

        public void Start()
        {
            IsRunning = true;
        }

        public void Stop()
        {
            IsRunning = false;
        }

        /// <summary>
        /// Run does nothing here, so frames never change; on Android, Run moves the animation to
        /// its next frame.
        /// </summary>
        public void Run()
        {
        }
    }

    /// <summary>A placeholder for a drawable resource (the stand-in has no art).</summary>
    [Register("android/graphics/drawable/ShapeDrawable", DoNotGenerateAcw = true)]
    public class ShapeDrawable : Drawable
    {
        public ShapeDrawable()
        {
        }
    }
}
