using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.Utilities;
using Vernacular;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// The rating prompt OBVANEXApp.OnSignificantEvent opens. It first asks whether the user is
    /// happy with the app: a happy user is asked to rate it in the store, an unhappy one to send
    /// feedback. "Later" (or Back) brings the prompt back after a day; any other answer ends it.
    /// </summary>
    [Activity(Label = "Rate Us", Theme = "@style/AppTheme.Dialog", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class RateUsAreYouHappy : BaseActivity
    {
        TextView message;
        Button positive;
        Button negative;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.RateUsAreYouHappy);
            OBVANEXApp.WasRateDisplayed = true;

            var header = FindViewById<TextView>(Resource.Id.headerTV);
            header.Typeface = TypeFaceProvider.VolkswagenBold(this);
            header.Text = Catalog.GetString("Rate Us");
            message = FindViewById<TextView>(Resource.Id.messageText);
            positive = FindViewById<Button>(Resource.Id.positiveBtn);
            negative = FindViewById<Button>(Resource.Id.negativeBtn);

            Ask(Catalog.GetString("Are you happy with calrotro?"), Catalog.GetString("Yes!"), Catalog.GetString("Not really"),
                () => Ask(Catalog.GetString("Great! Would you rate us in the store? It helps a lot."), Catalog.GetString("Rate now"), Catalog.GetString("Later"),
                    () => Answer(() => OBVANEXApp.GoToStore(this)), Later),
                () => Ask(Catalog.GetString("Sorry to hear that. Would you tell us what to improve?"), Catalog.GetString("Send feedback"), Catalog.GetString("No, thanks"),
                    () => Answer(() => StartActivity(new Intent(this, typeof(SettingsFeedback)))), () => Answer(null)));
        }

        void Ask(string question, string yes, string no, Action onYes, Action onNo)
        {
            message.Text = question;
            positive.Text = yes;
            negative.Text = no;
            positive.SetOnClickListener(new OnClickListenerWCallback(onYes));
            negative.SetOnClickListener(new OnClickListenerWCallback(onNo));
        }

        /// <summary>
        /// A final answer: the prompt is not shown again.
        /// </summary>
        void Answer(Action action)
        {
            OBVANEXApp.RateLaterPressed = DateTime.MaxValue;
            if (action != null)
            {
                action();
            }
            Finish();
        }

        void Later()
        {
            OBVANEXApp.RateLaterPressed = DateTime.Today;
            Finish();
        }

        public override void OnBackPressed()
        {
            OBVANEXApp.RateLaterPressed = DateTime.Today;
            base.OnBackPressed();
        }
    }
}
