/*
 * Shows the portrait languages screen by running the base activity setup and then inflating its
 * layout, adding no behavior of its own.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Graphics;
using Android.Content;
using Android.Media;
using Android.Provider;
using Android.Text;
using Android.Content.PM;

using Mindscape.Raygun4Net;

namespace TalriRen.Droid.Client.Activities
{
	[Activity (Label = "Languages", ScreenOrientation = ScreenOrientation.Portrait )]			
	public class SettingsAdvancedLanguages : BaseActivity
	{		
		protected override void OnCreate (Bundle bundle)
		{			
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.SettingsAdvancedLanguagesWindow);
		}
	}
}
