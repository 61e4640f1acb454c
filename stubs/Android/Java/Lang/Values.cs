// Stand-in for Mono.Android's Java.Lang value classes (Enum, String, Number and its boxes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Android.Runtime;

namespace Java.Lang
{
    public interface ICharSequence : IJavaObject, IEnumerable<char>
    {
    }

    [Register("java/lang/Enum", DoNotGenerateAcw = true)]
    public abstract class Enum : Object, IComparable, Java.IO.ISerializable
    {
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Enums are ordered here by the ordinal order of their names. Java orders enum constants
        /// by their declaration ordinal.
        /// </summary>
        public int CompareTo(object other)
        {
            return string.CompareOrdinal(ToString(), other?.ToString());
        }

        public int CompareTo(Object other)
        {
            return string.CompareOrdinal(ToString(), other?.ToString());
        }

        public override string ToString()
        {
            return JNIEnv.Target(Handle)?.ToString() ?? base.ToString();
        }
    }

    [Register("java/lang/String", DoNotGenerateAcw = true)]
    public sealed class String : Object, ICharSequence
    {
        readonly string value;

        public String(string value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value;
        }

        public override bool Equals(object obj)
        {
            return obj is String other && other.value == value;
        }

        /// <summary>
        /// This uses .NET's string hash, which differs from Java's String.hashCode and on .NET Core
        /// can change from one process to the next.
        /// </summary>
        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public IEnumerator<char> GetEnumerator()
        {
            return value.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return value.GetEnumerator();
        }
    }

    [Register("java/lang/Number", DoNotGenerateAcw = true)]
    public abstract class Number : Object
    {
        protected Number()
        {
        }

        protected Number(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract int IntValue();

        public abstract long LongValue();

        public virtual double DoubleValue()
        {
            return LongValue();
        }

        public override bool Equals(object obj)
        {
            // Equality goes through DoubleValue. Two Longs above 2^53 that round to the same
            // double, such as 9007199254740992 and 9007199254740993, are therefore equal here, and
            // two Double NaNs are unequal here. Java's Long.equals and Double.equals treat both of
            // these cases the other way.
            return obj != null && obj.GetType() == GetType() && ((Number)obj).DoubleValue() == DoubleValue();
        }

        public override int GetHashCode()
        {
            return DoubleValue().GetHashCode();
        }

        /// <summary>
        /// Formatting goes through the double value, so Double(1.0) prints "1" here where Java
        /// prints "1.0". A large Long also prints its rounded double value.
        /// </summary>
        public override string ToString()
        {
            return DoubleValue().ToString(CultureInfo.InvariantCulture);
        }
    }

    [Register("java/lang/Integer", DoNotGenerateAcw = true)]
    public sealed class Integer : Number
    {
        readonly int value;

        public Integer(int value)
        {
            this.value = value;
        }

        public static Integer ValueOf(int value)
        {
            return new Integer(value);
        }

        public static implicit operator Integer(int value)
        {
            return new Integer(value);
        }

        public static explicit operator int(Integer value)
        {
            return value.value;
        }

        public override int IntValue()
        {
            return value;
        }

        public override long LongValue()
        {
            return value;
        }
    }

    [Register("java/lang/Long", DoNotGenerateAcw = true)]
    public sealed class Long : Number
    {
        readonly long value;

        public Long(long value)
        {
            this.value = value;
        }

        public static Long ValueOf(long value)
        {
            return new Long(value);
        }

        public static implicit operator Long(long value)
        {
            return new Long(value);
        }

        public static explicit operator long(Long value)
        {
            return value.value;
        }

        public override int IntValue()
        {
            return (int)value;
        }

        public override long LongValue()
        {
            return value;
        }
    }

    [Register("java/lang/Double", DoNotGenerateAcw = true)]
    public sealed class Double : Number
    {
        readonly double value;

        public Double(double value)
        {
            this.value = value;
        }

        public override int IntValue()
        {
            return (int)value;
        }

        public override long LongValue()
        {
            return (long)value;
        }

        public override double DoubleValue()
        {
            return value;
        }
    }

    [Register("java/lang/Boolean", DoNotGenerateAcw = true)]
    public sealed class Boolean : Object
    {
        readonly bool value;

        public Boolean(bool value)
        {
            this.value = value;
        }

        public static Boolean ValueOf(bool value)
        {
            return new Boolean(value);
        }

        public bool BooleanValue()
        {
            return value;
        }

        public override bool Equals(object obj)
        {
            return obj is Boolean other && other.value == value;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override string ToString()
        {
            return value ? "true" : "false";
        }
    }
}

namespace Java.Math
{
    [Register("java/math/BigDecimal", DoNotGenerateAcw = true)]
    public class BigDecimal : Java.Lang.Number
    {
        protected BigDecimal(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override int IntValue()
        {
            return Convert.ToInt32(JNIEnv.Target(Handle));
        }

        public override long LongValue()
        {
            return Convert.ToInt64(JNIEnv.Target(Handle));
        }
    }
}

namespace Java.Util
{
    [Register("java/util/Currency", DoNotGenerateAcw = true)]
    public sealed class Currency : Java.Lang.Object, Java.IO.ISerializable
    {
        Currency(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Java.IO
{
    [Register("java/io/Serializable", "", "Java.IO.ISerializableInvoker")]
    public interface ISerializable : IJavaObject
    {
    }

    [Register("java/io/IOException", DoNotGenerateAcw = true)]
    public class IOException : Java.Lang.Exception
    {
        public IOException()
        {
        }

        public IOException(string message) : base(message)
        {
        }

        protected IOException(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
