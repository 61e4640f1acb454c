/*
 * Adapts a .NET Action to Android's click listener interface, running it on each click if it is
 * not null.
 */
using System;
using Android.Views;
using Java.Lang;

namespace TalriRen.Droid.Client
{
	public class OnClickListenerWCallback : Java.Lang.Object, View.IOnClickListener
	{
		private readonly Action onClickCallback;

		public OnClickListenerWCallback(Action callback)
		{
			onClickCallback = callback;
		}

		public void OnClick(View v)
		{
			if (onClickCallback != null) onClickCallback();
		}
	}
}
