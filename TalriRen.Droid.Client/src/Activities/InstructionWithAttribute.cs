/*
 * Shows a fixed page of localized texts explaining each task attribute, and closes when the button
 * is tapped. It reads no extras and returns no result.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using TalriRen.Droid.Client.Utilities;
using Vernacular;

namespace TalriRen.Droid.Client.Activities
{
    /// <summary>
    /// The instruction an instructional task opens (TasksFragment): what each of a task's
    /// attributes (time, share, labels, notes) does and how to reach it.
    /// </summary>
    [Activity(Label = "Instruction", Theme = "@style/AppTheme.Splash", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class InstructionWithAttribute : BaseActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The layout must contain the header, the four attribute text views and the done
            // button; each is looked up by id and used without a null check.
            SetContentView(Resource.Layout.InstructionWithAttribute);

            var header = FindViewById<TextView>(Resource.Id.headerTV);
            header.Typeface = TypeFaceProvider.VolkswagenBold(this);
            header.Text = Catalog.GetString("Tap a task to open its attributes");
            FindViewById<TextView>(Resource.Id.tvTime).Text = Catalog.GetString("Time: set the due date and time, a reminder and how the task repeats.");
            FindViewById<TextView>(Resource.Id.tvShare).Text = Catalog.GetString("Share: send the task to friends by their e-mail.");
            FindViewById<TextView>(Resource.Id.tvLabels).Text = Catalog.GetString("Labels: group tasks under your own labels.");
            FindViewById<TextView>(Resource.Id.tvNotes).Text = Catalog.GetString("Notes: add text, voice or photo notes.");

            var done = FindViewById<Button>(Resource.Id.btnDone);
            done.Text = Catalog.GetString("Got it");
            // Finish simply closes the page, with no result for the caller.
            done.Click += (sender, e) => Finish();
        }
    }
}
