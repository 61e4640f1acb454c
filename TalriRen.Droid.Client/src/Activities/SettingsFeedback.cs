/*
 * Offers two feedback rows, one for a bug report and one for a suggestion, styles their labels
 * with custom typefaces, and routes taps on either row to OnClick, which opens a mail app with a
 * prepared subject and body.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Utilities;

using Intent = Android.Content.Intent;

namespace TalriRen.Droid.Client.Activities
{
    [Activity(Label = "Settings Feedback", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class SettingsFeedback : BaseActivity, View.IOnClickListener
    {
        private TextView _tvBugToReport;
        private TextView _tvGreatSuggestion;
        private TextView title;
        private RelativeLayout _rlBug;
        private RelativeLayout _rlSuggestion;

        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);
            SetContentView (Resource.Layout.SettingsFeedbackLayout);
            Init ();
        }

        private void Init()
        {
            _rlBug = FindViewById<RelativeLayout> (Resource.Id.rl_bug);
            _rlSuggestion = FindViewById<RelativeLayout> (Resource.Id.rl_suggestion);
            _tvBugToReport = FindViewById<TextView> (Resource.Id.tv_report_bug);
            _tvGreatSuggestion = FindViewById<TextView> (Resource.Id.tv_great_suggestion);
            _tvBugToReport.Typeface = _tvGreatSuggestion.Typeface = TypeFaceProvider.Helvetica (this);
            title = FindViewById<TextView> (Resource.Id.tv_feedback);
            title.Typeface = TypeFaceProvider.VolkswagenBold (this);
            // This activity is the listener for both rows; OnClick tells them apart by view id.
            _rlBug.SetOnClickListener (this);
            _rlSuggestion.SetOnClickListener (this);
        }

        public void OnClick (View v)
        {
            // ActionSendto with a mailto URI limits the choice to apps that handle email
            // addresses. The intent is built on every click before the id is checked, so a click
            // from any other view builds it but starts nothing.
            Intent sendemailintent = new Intent (Intent.ActionSendto, global::Android.Net.Uri.FromParts ("mailto", "support@helpdesk.example", null));
            switch (v.Id)
            {
                case Resource.Id.rl_bug:
                    sendemailintent.PutExtra (Intent.ExtraSubject, 
                        "Bug Report - Android");
                    // The body comes from a template method on ClientConstants, called anew for
                    // each click.
                    sendemailintent.PutExtra (Intent.ExtraText, ClientConstants.FEEDBACK_EMAIL_BUG_TEMPLATE());
                    // CreateChooser with an empty title makes the user pick a mail app each time
                    // instead of reusing a default.
                    StartActivity (Intent.CreateChooser (sendemailintent, string.Empty));
                    break;
                case Resource.Id.rl_suggestion:
                    sendemailintent.PutExtra (Intent.ExtraSubject, 
                        "Suggestion for calrotro - Android");
                    sendemailintent.PutExtra (Intent.ExtraText, ClientConstants.FEEDBACK_EMAIL_SUGGESTION_TEMPLATE());
                    StartActivity (Intent.CreateChooser (sendemailintent, string.Empty));
                    break;
            }
        }
    }
}
