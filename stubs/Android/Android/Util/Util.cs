// Stand-in for Mono.Android's Android.Util: Log (printed to the console as logcat lines), DisplayMetrics
// of a 1080x1920 xxhdpi phone, TypedValue.ApplyDimension, IAttributeSet and AndroidException.
using System;
using Android.Runtime;

namespace Android.Util
{
    [Register("android/util/AndroidException", DoNotGenerateAcw = true)]
    public class AndroidException : Java.Lang.Exception
    {
        public AndroidException()
        {
        }

        public AndroidException(string name) : base(name)
        {
        }

        protected AndroidException(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
        Pt = 3,
        In = 4,
        Mm = 5,
    }

    public enum DisplayMetricsDensity
    {
        Low = 120,
        Medium = 160,
        Default = 160,
        Tv = 213,
        High = 240,
        Xhigh = 320,
        Xxhigh = 480,
        Xxxhigh = 640,
    }

    [Register("android/util/DisplayMetrics", DoNotGenerateAcw = true)]
    public class DisplayMetrics : Java.Lang.Object
    {
        public DisplayMetrics()
        {
        }

        /// <summary>
        /// A new DisplayMetrics starts with these phone values in this stub, while Android's
        /// constructor leaves every field zero until SetToDefaults or a display fills them.
        /// </summary>
        public DisplayMetricsDensity DensityDpi { get; set; } = DisplayMetricsDensity.Xxhigh;

        public float Density { get; set; } = 3f;

        public float ScaledDensity { get; set; } = 3f;

        public int WidthPixels { get; set; } = 1080;

        public int HeightPixels { get; set; } = 1920;

        public float Xdpi { get; set; } = 480f;
    }

    [Register("android/util/TypedValue", DoNotGenerateAcw = true)]
    public class TypedValue : Java.Lang.Object
    {
        public TypedValue()
        {
        }

        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Px:
                    return value;
                case ComplexUnitType.Dip:
                    return value * metrics.Density;
                case ComplexUnitType.Sp:
                    return value * metrics.ScaledDensity;
                case ComplexUnitType.Pt:
                    return value * metrics.Xdpi * (1.0f / 72);
                case ComplexUnitType.In:
                    return value * metrics.Xdpi;
                case ComplexUnitType.Mm:
                    return value * metrics.Xdpi * (1.0f / 25.4f);
                default:
                    return 0;
            }
        }
    }

    /// <summary>The attributes of a view from layout XML (the stand-in inflater may pass its own or null).</summary>
    [Register("android/util/AttributeSet", "", "Android.Util.IAttributeSetInvoker")]
    public interface IAttributeSet : IJavaObject
    {
    }

    [Register("android/util/Log", DoNotGenerateAcw = true)]
    public sealed class Log : Java.Lang.Object
    {
        Log()
        {
        }

        static int Print(char level, string tag, string msg)
        {
            string line = level + "/" + tag + ": " + msg;
            Console.WriteLine(line);
            return line.Length;
        }

        public static int Debug(string tag, string msg)
        {
            return Print('D', tag, msg);
        }

        public static int Info(string tag, string msg)
        {
            return Print('I', tag, msg);
        }

        public static int Error(string tag, string msg)
        {
            return Print('E', tag, msg);
        }
    }
}
