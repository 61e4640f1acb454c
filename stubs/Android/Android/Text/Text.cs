// Stand-in for Mono.Android's Android.Text, Android.Text.Method and Android.Text.Style: spannable text keeps its
// spans (a ClickableSpan can be clicked), input types and movement/transformation methods are plain values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Runtime;
using Java.Lang;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        ClassDatetime = 4,
        TextVariationUri = 16,
        TextVariationEmailAddress = 32,
        TextVariationEmailSubject = 48,
        TextVariationShortMessage = 64,
        TextVariationLongMessage = 80,
        TextVariationPersonName = 96,
        TextVariationPostalAddress = 112,
        TextVariationPassword = 128,
        TextVariationVisiblePassword = 144,
        TextVariationWebEditText = 160,
        TextVariationFilter = 176,
        TextVariationPhonetic = 192,
        TextVariationWebEmailAddress = 208,
        TextVariationWebPassword = 224,
        NumberVariationPassword = 16,
        NumberFlagSigned = 4096,
        NumberFlagDecimal = 8192,
        TextFlagCapCharacters = 4096,
        TextFlagCapWords = 8192,
        TextFlagCapSentences = 16384,
        TextFlagAutoCorrect = 32768,
        TextFlagAutoComplete = 65536,
        TextFlagMultiLine = 131072,
        TextFlagImeMultiLine = 262144,
        TextFlagNoSuggestions = 524288,
        MaskClass = 15,
        MaskVariation = 4080,
        MaskFlags = 16773120,
    }

    [Flags]
    public enum SpanTypes
    {
        InclusiveExclusive = 17,
        InclusiveInclusive = 18,
        ExclusiveExclusive = 33,
        ExclusiveInclusive = 34,
        Paragraph = 51,
        MarkMark = 17,
        MarkPoint = 18,
        PointMark = 33,
        PointPoint = 34,
    }

    [Register("android/text/Spanned", "", "Android.Text.ISpannedInvoker")]
    public interface ISpanned : ICharSequence
    {
        int GetSpanStart(Java.Lang.Object tag);
        int GetSpanEnd(Java.Lang.Object tag);
    }

    [Register("android/text/Spannable", "", "Android.Text.ISpannableInvoker")]
    public interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
        void RemoveSpan(Java.Lang.Object what);
    }

    [Register("android/text/Editable", "", "Android.Text.IEditableInvoker")]
    public interface IEditable : ICharSequence, ISpannable
    {
        void Clear();
    }

    [Register("android/text/TextWatcher", "", "Android.Text.ITextWatcherInvoker")]
    public interface ITextWatcher : IJavaObject
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(ICharSequence s, int start, int count, int after);
        void OnTextChanged(ICharSequence s, int start, int before, int count);
    }

    /// <summary>Text with spans: the text itself plus (span, start, end) entries.</summary>
    [Register("android/text/SpannableString", DoNotGenerateAcw = true)]
    public class SpannableString : Java.Lang.Object, ISpannable
    {
        readonly string text;
        internal readonly List<(Java.Lang.Object What, int Start, int End)> Spans = new List<(Java.Lang.Object, int, int)>();

        public SpannableString(string source)
        {
            text = source ?? "";
        }

        /// <summary>
        /// Only a SpannableString source keeps its spans in this stub; Android copies the spans of
        /// any Spanned source, so a SpannableStringBuilder passed here arrives with no spans.
        /// </summary>
        public SpannableString(ICharSequence source)
        {
            text = source?.ToString() ?? "";
            if (source is SpannableString other)
                Spans.AddRange(other.Spans);
        }

        /// <summary>
        /// The flags are ignored and the range is not checked in this stub. Android throws for a
        /// range outside the text, and setting an object that is already a span moves it, where
        /// this stub adds a second entry and the lookups return the first one.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            Spans.Add((what, start, end));
        }

        public void RemoveSpan(Java.Lang.Object what)
        {
            Spans.RemoveAll(s => ReferenceEquals(s.What, what));
        }

        public int GetSpanStart(Java.Lang.Object tag)
        {
            foreach (var s in Spans)
                if (ReferenceEquals(s.What, tag))
                    return s.Start;
            return -1;
        }

        public int GetSpanEnd(Java.Lang.Object tag)
        {
            foreach (var s in Spans)
                if (ReferenceEquals(s.What, tag))
                    return s.End;
            return -1;
        }

        public int Length() => text.Length;

        public override string ToString() => text;

        public IEnumerator<char> GetEnumerator() => text.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => text.GetEnumerator();
    }

    [Register("android/text/SpannableStringBuilder", DoNotGenerateAcw = true)]
    public class SpannableStringBuilder : Java.Lang.Object, IEditable
    {
        readonly System.Text.StringBuilder text = new System.Text.StringBuilder();
        readonly List<(Java.Lang.Object What, int Start, int End)> spans = new List<(Java.Lang.Object, int, int)>();

        public SpannableStringBuilder()
        {
        }

        /// <summary>
        /// A null string leaves the builder empty in this stub, while Android's constructor throws
        /// a NullPointerException.
        /// </summary>
        public SpannableStringBuilder(string text)
        {
            this.text.Append(text);
        }

        public SpannableStringBuilder Append(string value)
        {
            text.Append(value);
            return this;
        }

        public void Clear()
        {
            text.Clear();
            spans.Clear();
        }

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            spans.Add((what, start, end));
        }

        public void RemoveSpan(Java.Lang.Object what)
        {
            spans.RemoveAll(s => ReferenceEquals(s.What, what));
        }

        public int GetSpanStart(Java.Lang.Object tag) => spans.Where(s => ReferenceEquals(s.What, tag)).Select(s => s.Start).DefaultIfEmpty(-1).First();
        public int GetSpanEnd(Java.Lang.Object tag) => spans.Where(s => ReferenceEquals(s.What, tag)).Select(s => s.End).DefaultIfEmpty(-1).First();

        public int Length() => text.Length;

        public override string ToString() => text.ToString();

        public IEnumerator<char> GetEnumerator() => text.ToString().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
        {
            Text = text;
            Start = start;
            BeforeCount = beforeCount;
            AfterCount = afterCount;
        }

        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable)
        {
            Editable = editable;
        }

        public IEditable Editable { get; }
    }

    [Register("android/text/TextUtils", DoNotGenerateAcw = true)]
    public class TextUtils : Java.Lang.Object
    {
        public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);

        public static bool IsEmpty(ICharSequence str) => str == null || str.ToString().Length == 0;

        public static string Join(string delimiter, IEnumerable<string> tokens) => string.Join(delimiter, tokens);
    }

    /// <summary>
    /// This class has none of Android's static members, such as FromHtml.
    /// </summary>
    [Register("android/text/Html", DoNotGenerateAcw = true)]
    public class Html : Java.Lang.Object
    {
    }
}

namespace Android.Text.Method
{
    [Register("android/text/method/MovementMethod", "", "Android.Text.Method.IMovementMethodInvoker")]
    public interface IMovementMethod : IJavaObject
    {
    }

    [Register("android/text/method/TransformationMethod", "", "Android.Text.Method.ITransformationMethodInvoker")]
    public interface ITransformationMethod : IJavaObject
    {
    }

    [Register("android/text/method/KeyListener", "", "Android.Text.Method.IKeyListenerInvoker")]
    public interface IKeyListener : IJavaObject
    {
    }

    [Register("android/text/method/BaseMovementMethod", DoNotGenerateAcw = true)]
    public class BaseMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public BaseMovementMethod()
        {
        }
    }

    [Register("android/text/method/ScrollingMovementMethod", DoNotGenerateAcw = true)]
    public class ScrollingMovementMethod : BaseMovementMethod
    {
        public ScrollingMovementMethod()
        {
        }

        public static IMovementMethod Instance { get; } = new ScrollingMovementMethod();
    }

    [Register("android/text/method/LinkMovementMethod", DoNotGenerateAcw = true)]
    public class LinkMovementMethod : ScrollingMovementMethod
    {
        public LinkMovementMethod()
        {
        }

        public static new IMovementMethod Instance { get; } = new LinkMovementMethod();
    }

    [Register("android/text/method/ReplacementTransformationMethod", DoNotGenerateAcw = true)]
    public abstract class ReplacementTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
    }

    [Register("android/text/method/HideReturnsTransformationMethod", DoNotGenerateAcw = true)]
    public class HideReturnsTransformationMethod : ReplacementTransformationMethod
    {
        public HideReturnsTransformationMethod()
        {
        }

        public static ITransformationMethod Instance { get; } = new HideReturnsTransformationMethod();
    }

    [Register("android/text/method/PasswordTransformationMethod", DoNotGenerateAcw = true)]
    public class PasswordTransformationMethod : HideReturnsTransformationMethod
    {
        public PasswordTransformationMethod()
        {
        }

        public static new PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod();
    }

    [Register("android/text/method/DigitsKeyListener", DoNotGenerateAcw = true)]
    public class DigitsKeyListener : Java.Lang.Object, IKeyListener
    {
        public DigitsKeyListener()
        {
        }
    }
}

namespace Android.Text.Style
{
    [Register("android/text/style/CharacterStyle", DoNotGenerateAcw = true)]
    public abstract class CharacterStyle : Java.Lang.Object
    {
    }

    [Register("android/text/style/ClickableSpan", DoNotGenerateAcw = true)]
    public abstract class ClickableSpan : CharacterStyle
    {
        protected ClickableSpan()
        {
        }

        public abstract void OnClick(Android.Views.View widget);
    }

    [Register("android/text/style/ForegroundColorSpan", DoNotGenerateAcw = true)]
    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Color color)
        {
            ForegroundColor = color;
        }

        public int ForegroundColor { get; }
    }

    [Register("android/text/style/StyleSpan", DoNotGenerateAcw = true)]
    public class StyleSpan : CharacterStyle
    {
        public StyleSpan(TypefaceStyle style)
        {
            Style = style;
        }

        public TypefaceStyle Style { get; }
    }

    [Register("android/text/style/UnderlineSpan", DoNotGenerateAcw = true)]
    public class UnderlineSpan : CharacterStyle
    {
        public UnderlineSpan()
        {
        }
    }
}

namespace Android.Text
{
    [Register("android/text/TextPaint", DoNotGenerateAcw = true)]
    public class TextPaint : Android.Graphics.Paint
    {
        public TextPaint()
        {
        }
    }
}
