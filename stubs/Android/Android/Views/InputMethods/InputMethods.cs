// Stand-in for Mono.Android's Android.Views.InputMethods: there is no soft keyboard; the manager only records whether
// it was asked to show one.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Views.InputMethods
{
    [Flags]
    public enum ImeAction
    {
        ImeNull = 0,
        Unspecified = 0,
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6,
        Previous = 7,
        ImeMaskAction = 255,
        NoExtractUi = 268435456,
        NoFullscreen = 33554432,
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2,
    }

    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2,
    }

    [Register("android/view/inputmethod/InputMethodManager", DoNotGenerateAcw = true)]
    public sealed class InputMethodManager : Java.Lang.Object
    {
        readonly Context context;

        internal InputMethodManager(Context context)
        {
            this.context = context;
        }

        /// <summary>Whether the soft keyboard is up (as asked by the app).</summary>
        internal static bool KeyboardShown { get; private set; }

        /// <summary>
        /// Ignores the view and the flags and always returns true, while Android's ShowSoftInput
        /// can return false, for instance when the view is not the one the input method is serving.
        /// </summary>
        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            KeyboardShown = true;
            return true;
        }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            KeyboardShown = false;
            return true;
        }

        public void HideSoftInputFromInputMethod(IBinder token, HideSoftInputFlags flags)
        {
            KeyboardShown = false;
        }
    }
}
