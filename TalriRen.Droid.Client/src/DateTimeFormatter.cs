/*
 * Turns .NET DateTime values into display strings with Android date formatting. It uses the user's
 * preferred short date and time formats. Month-and-day forms use locale-best patterns on API 18
 * and later and fixed patterns before that. Month and weekday names use plain SimpleDateFormat
 * patterns. Each method converts through ToJavaDate first.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Text.Format;
using Java.Text;
using Java.Util;
using DateFormat = Android.Text.Format.DateFormat;

namespace TalriRen.Droid.Client
{
	public class DateTimeFormatter
	{
		private readonly Context context;

		public DateTimeFormatter(Context context)
		{
			this.context = context;
		}

		public string FormatDateTime(DateTime date)
		{
			Java.Text.DateFormat df = DateFormat.GetDateFormat(context);
			Java.Text.DateFormat tf = DateFormat.GetTimeFormat(context);

			Java.Util.Date jDate = date.ToJavaDate();
			// Joins the date part and the time part with a comma and space, each in the format the
			// device is set to use.
			return string.Format("{0}, {1}", df.Format(jDate), tf.Format(jDate));
		}

		public string FormatTime(DateTime date)
		{
			Java.Text.DateFormat tf = DateFormat.GetTimeFormat(context);

			Java.Util.Date jDate = date.ToJavaDate();
			return tf.Format(jDate);
		}

		public string FormatDateNoYear(DateTime date)
		{
			var verInt = Build.VERSION.SdkInt;
			Java.Util.Date jDate = date.ToJavaDate();

			// GetBestDateTimePattern exists from API 18 (JellyBeanMr2). It reorders the skeleton's
			// fields for the default locale, so "MMMd" can come out as "d MMM" in locales that put
			// the day first.
			if (verInt >= BuildVersionCodes.JellyBeanMr2)
			{
				string pattern = DateFormat.GetBestDateTimePattern(Locale.Default, "MMMd");
				var dateFormat = new SimpleDateFormat(pattern);
				return dateFormat.Format(jDate);
			}
			else
			{
				// Older devices get a fixed month-then-day order whatever the locale.
				var dateFormat = new SimpleDateFormat("MMM d");
				return dateFormat.Format(jDate);
			}
		}

		public string DayOfWeekNoYear(DateTime date)
		{
			var verInt = Build.VERSION.SdkInt;
			Java.Util.Date jDate = date.ToJavaDate();

			if (verInt >= BuildVersionCodes.JellyBeanMr2)
			{
				string pattern = DateFormat.GetBestDateTimePattern(Locale.Default, "EEEEMMMd");
				var dateFormat = new SimpleDateFormat(pattern);
				return dateFormat.Format(jDate);
			}
			else
			{
				var dateFormat = new SimpleDateFormat("EEEE, MMM d");
				return dateFormat.Format(jDate);
			}
		}

		public string DayOfWeekNoYearShort(DateTime date)
		{
			var verInt = Build.VERSION.SdkInt;
			Java.Util.Date jDate = date.ToJavaDate();

			if (verInt >= BuildVersionCodes.JellyBeanMr2)
			{
				string pattern = DateFormat.GetBestDateTimePattern(Locale.Default, "EEEMMMd");
				var dateFormat = new SimpleDateFormat(pattern);
				return dateFormat.Format(jDate);
			}
			else
			{
				var dateFormat = new SimpleDateFormat("EEE, MMM d");
				return dateFormat.Format(jDate);
			}
		}

		public string MMM(DateTime date)
		{
			var jDate = date.ToJavaDate();
			// SimpleDateFormat built without a locale uses the default one, so month and weekday
			// names come out in the device language.
			var dFormat = new SimpleDateFormat("MMM");
			return dFormat.Format(jDate);
		}

		public string MMMM(DateTime date)
		{
			var jDate = date.ToJavaDate();
			var dFormat = new SimpleDateFormat("MMMM");
			return dFormat.Format(jDate);
		}

		public string DayOfWeekShort(DateTime date)
		{
			var jDate = date.ToJavaDate();
			var dFormat = new SimpleDateFormat("EEE");
			return dFormat.Format(jDate);
		}

		public string DayOfWeek(DateTime date)
		{
			var jDate = date.ToJavaDate();
			var dFormat = new SimpleDateFormat("EEEE");
			return dFormat.Format(jDate);
		}
	}
}
