/*
 * Displays a portrait Facebook settings screen from its layout and keeps a reference to the header
 * text view. It then rewrites the description text view as a spannable string, where two fixed
 * character ranges are tinted with the button color and made tappable through custom clickable
 * spans. OnCreate runs these steps in order after inflating the layout.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.Graphics;
using Android.Content.PM;
using Android.Text.Style;
using TalriRen.Droid.Client.CustomViews;
using Android.Text.Method;

namespace TalriRen.Droid.Client.Activities
{
	[Activity (Label = "Facebook settings", Theme = "@style/Theme.Splash", ScreenOrientation = ScreenOrientation.Portrait)]
	public class FacebookSettings : BaseActivity
	{
		private OBVANEX_VW_LIGHT_TV _tvHeader;


		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			// The layout must be inflated before InitView and ColorTerms, or their FindViewById
			// lookups have no views to find.
			SetContentView (Resource.Layout.FacebookSettingsWindow);
			InitView();
            InitData();
			SetClicks ();			
			ColorTerms ();
		}

        private void SetClicks()
        {
           
        }

        private void InitData()
        {
           
        }

        private void InitView()
        {
            _tvHeader = FindViewById<OBVANEX_VW_LIGHT_TV>(Resource.Id.fb_header);            
        }
        
		private void ColorTerms() {
			var rm = FindViewById<OBVANEX_HelveticaTV> (Resource.Id.tvFacebookSettingsDesc);
			// The spans are laid over the text the layout already holds, so the offsets below only
			// line up with that exact string.
			SpannableString s = new SpannableString (rm.Text);

			// Seting custom textClick handler for our term and policy links			
			OBVANEXClickableSpanTerms termsClick = new OBVANEXClickableSpanTerms ();
			OBVANEXClickableSpanPrivacy policyClick = new OBVANEXClickableSpanPrivacy ();		

			var color = this.Resources.GetColor (Resource.Color.Button);


			// The offsets are fixed, with the start included and the end excluded. Each range gets
			// both a color span and a click span, so editing the description text means changing
			// both pairs of numbers.
			s.SetSpan (new ForegroundColorSpan (color), 47, 63, 0);
			s.SetSpan (new ForegroundColorSpan (color), 68, 82, 0);
			s.SetSpan (termsClick, 47, 63, 0);
			s.SetSpan (policyClick, 68, 82, 0);

			// Seting end applying the spannable text to textview
			FindViewById<OBVANEX_HelveticaTV> (Resource.Id.tvFacebookSettingsDesc).TextFormatted = s;
			// LinkMovementMethod sends taps on the text to the clickable spans; without it they
			// would not respond.
			FindViewById<OBVANEX_HelveticaTV> (Resource.Id.tvFacebookSettingsDesc).MovementMethod = LinkMovementMethod.Instance;
		}
	}
}
