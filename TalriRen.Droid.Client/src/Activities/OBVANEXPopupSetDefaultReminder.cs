/*
 * Shows a dialog with a list of reminder choices and returns the chosen one to the caller. The
 * list rows are the keys of ClientConstants.ReminderNotificationValues. The row matching the
 * "RelativeReminder" extra starts checked. Done returns the mapped value for the checked row under
 * "choice" with Result.Ok. The second button returns a separate result code instead.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using Vernacular;
using TalriRen.Droid.Client.Utilities;

namespace TalriRen.Droid.Client.Activities
{
    [Activity(Label = "Popup Default Reminder Pickers", Theme = "@style/AppTheme.Dialog", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class OBVANEXPopupSetDefaultReminder : BaseActivity
    {
        OBVANEX_VW_BOLD_TV _tvHeader;
        ListView _lv;
        TimeViewModel vm;
        Button btnSet;
        Button btnClear;

        public OBVANEXPopupSetDefaultReminder()
        {
            vm = ServiceContainer.Resolve<TimeViewModel>();
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.popup_reminders_picker);

            _tvHeader = FindViewById<OBVANEX_VW_BOLD_TV>(Resource.Id.tvHeader);
            _lv = FindViewById<ListView>(Resource.Id.lv);
            btnSet = FindViewById<Button>(Resource.Id.btnSet);
            btnClear = FindViewById<Button>(Resource.Id.btnClear);

            btnClear.Typeface = btnSet.Typeface = TypeFaceProvider.VolkswagenBold(this);
            btnSet.Text = Catalog.GetString("Done");
            // Only the button's label depends on the "IsSettings" extra; both labels lead to the
            // same handler and the same result code.
            btnClear.Text = Intent.GetBooleanExtra("me.valtebex.www.IsSettings", false) ? Catalog.GetString("Cancel") : Catalog.GetString("Clear");

            btnSet.Click += (sender, e) =>
            {
                // When exactly one row is checked, the checked row's text is used as the
                // dictionary key to look up the returned value. Otherwise the activity finishes
                // without calling SetResult, so the caller receives the default canceled result.
                if (_lv.CheckedItemCount == 1)
                    SetResult(Result.Ok, new Intent().PutExtra("choice", ClientConstants.ReminderNotificationValues[_lv.GetItemAtPosition(_lv.CheckedItemPosition).ToString()]));

                this.Finish();
            };

            btnClear.Click += (sender, e) =>
            {
                // FirstUser + 1 gives the caller a code that differs from both Ok and the default
                // canceled result, so it can tell this button apart from Done.
                SetResult(Result.FirstUser + 1);
                this.Finish();
            };

            // Only the presence of the "Title" extra is checked, not its value.
            _tvHeader.Text = Intent.HasExtra("Title") ? Catalog.GetString("Reminder: ") : Catalog.GetString("Default Reminder: ");

            // Both the adapter and the search loop below enumerate this same Keys collection, so a
            // position found in the loop matches the adapter's row order.
            var reminderValues = ClientConstants.ReminderNotificationValues.Keys;

            _lv.Adapter = new ArrayAdapter<string>(
                this, Resource.Layout.reminder_notification_row, Resource.Id.reminders_time, reminderValues.ToList());

            //highlight the checked item
            var saved = Intent.GetStringExtra("RelativeReminder");
            //iterate in order to get right position index.
            int pos = 0;
            // If "RelativeReminder" is missing or matches no key, index stays 0 and the first row
            // is checked.
            int index = 0;
            foreach (var item in reminderValues)
            {
                if (item == saved)
                {
                    index = pos;
                    break;
                }
                pos++;
            }
            _lv.SetItemChecked(index, true);

            _lv.ItemClick += (sender, e) =>
            {
                // Marks the tapped row as checked, so CheckedItemPosition in the Done handler
                // reflects the user's last tap.
                _lv.SetItemChecked(e.Position, true);
            };
        }
    }
}
