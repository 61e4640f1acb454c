/*
 * Builds a dialog-themed screen from the launching intent: the layout is inflated first, then the
 * title and message views are filled from its string extras, and the OK button's click finishes
 * the activity.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.Utilities;
using Vernacular;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// The popup a push message shows (PushHandlerService): its "Title" and "Message" extras and
    /// an OK button that closes it.
    /// </summary>
    [Activity(Label = "calrotro", Theme = "@style/AppTheme.Dialog", ExcludeFromRecents = true)]
    public class PopupDialogActivity : BaseActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.PopupDialogActivity);

            // The views can only be found after SetContentView has inflated the layout, so these
            // lookups must follow it.
            var title = FindViewById<TextView>(Resource.Id.txtTitle);
            title.Typeface = TypeFaceProvider.VolkswagenBold(this);
            title.Text = Intent.GetStringExtra(Extras.Title);
            FindViewById<TextView>(Resource.Id.messageText).Text = Intent.GetStringExtra(Extras.Message);

            var ok = FindViewById<Button>(Resource.Id.positiveBtn);
            ok.Text = Catalog.GetString("OK");
            // Finish closes the popup without setting any result for a caller.
            ok.Click += (sender, e) => Finish();
        }
    }
}
