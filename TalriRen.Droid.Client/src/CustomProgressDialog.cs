/*
 * Full-screen progress dialog that shows a layout with an animation frame and an optional message,
 * starting the animation when shown and stopping it when dismissed.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;
using TalriRen.Droid.Client.Utilities;

namespace TalriRen.Droid.Client
{
	public class CustomProgressDialog : ProgressDialog
	{
		private string message;
		private AnimationDrawable loadingAnimation;
	
		public CustomProgressDialog(Context context, string message) : this(context)
		{
			this.message = message;
		}

		public CustomProgressDialog(Context context)
			: base (context, Resource.Style.AppTheme_NoActionBar)
		{
		}

		protected override void OnCreate (Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			this.SetContentView(Resource.Layout.custom_progress);
			// Assumes the image view's drawable is an AnimationDrawable, and the cast throws
			// otherwise.
			loadingAnimation = (AnimationDrawable)FindViewById<ImageView>(Resource.Id.loadingAnimation).Drawable;
			var msgText = FindViewById<TextView>(Resource.Id.msgText);
			if(!string.IsNullOrEmpty(message))
			{
				msgText.Text = message;
			}
			msgText.Typeface = TypeFaceProvider.VolkswagenMedium(Context);
		}

		public override void Show()
		{
			base.Show();
			// loadingAnimation is set in OnCreate, which base.Show triggers on the first show, so
			// it must be started after base.Show.
			loadingAnimation.Start();
		}

		public override void Dismiss()
		{
			// Dismiss can run before OnCreate has set the animation.
			if(loadingAnimation != null)
			{
				loadingAnimation.Stop();
			}
			base.Dismiss();
		}
	}
}
