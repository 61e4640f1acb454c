/*
 * Small helpers that show or hide the soft keyboard for an EditText, convert a DateTime to a Java
 * Date, and validate an EditText's text.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Util;
using Object = Java.Lang.Object;

namespace TalriRen.Droid.Client
{
	public static class ExtensionMethods
	{
		public static void ShowKeyboard(this EditText view, ShowFlags flags = 0)
		{
			var manager = (InputMethodManager)view.Context.GetSystemService(Context.InputMethodService);
			manager.ShowSoftInput(view, flags);
		}

		public static void HideKeyboard(this EditText view, HideSoftInputFlags flags = HideSoftInputFlags.None)
		{
			var manager = (InputMethodManager)view.Context.GetSystemService(Context.InputMethodService);
			manager.HideSoftInputFromWindow(view.WindowToken, flags);
		}

		public static Date ToJavaDate(this DateTime date)
		{
			Calendar cal = Calendar.Instance;
			// Java months count from zero, hence Month - 1. Seconds and milliseconds are not set,
			// so they keep the current time's values from Calendar.Instance.
			cal.Set(date.Year, date.Month - 1, date.Day, date.Hour, date.Minute);
			return cal.Time;
		}

		public static bool Validate(this EditText et, Func<string, string> validator)
		{
			// The validator returns null for valid text or an error message, which is then shown
			// on the field.
			var message = validator(et.Text);
			if (message != null)
			{
				et.Error = message;
				return false;
			}

			return true;
		}
	}
}
