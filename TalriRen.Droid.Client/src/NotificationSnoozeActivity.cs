/*
 * Shows a dialog-style list of fixed snooze durations and hands the chosen number of minutes back
 * to the activity that started it. Each row of `data` is a dictionary: its `text` entry is bound
 * to the row label by a SimpleAdapter, and its `value` entry is read back when Set is pressed.
 * Tapping a row marks it checked. Set then looks up the checked position and returns "SnoozeTime"
 * with Result.Ok. Cancel closes the dialog without setting a result.
 */
namespace TalriRen.Droid.Client
{
    using System;
    using System.Collections.Generic;

    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Runtime;
    using Android.Widget;

    using TalriRen.Droid.Client.Activities;
    using TalriRen.Droid.Client.Utilities;
    using TalriRen.ViewModels;

    [Activity(Label = "NotificationSnoozeActivity", Theme = "@style/AppTheme.Dialog")]
    public class NotificationSnoozeActivity : BaseActivity
    {
        /// <summary>
        /// Key for the displayed label; OnCreate also passes it as the SimpleAdapter's only "from"
        /// column, so only this entry appears in the rows.
        /// </summary>
        private const string text = "text";
        /// <summary>
        /// Key for the snooze length in minutes; the Set handler unboxes it with an int cast, so
        /// entries must hold ints.
        /// </summary>
        private const string value = "value";
        private ListView lvSnoozeItems;
        private readonly TimeViewModel _vmTime;
        private Button btnSet;
        private Button btnCancel;

        /// <summary>
        /// Java-backed collections so the list can be passed straight to SimpleAdapter, and list
        /// position equals row position. Values are minutes, e.g. "1 Day" is 1440 and "2 Days" is
        /// 1440*2 = 2880.
        /// </summary>
        readonly IList<IDictionary<string, object>> data = new JavaList<IDictionary<string, object>>
                                                           {
                                                           new JavaDictionary<string, object>
                                                           {
                                                               { text, Vernacular.Catalog.GetString("5 Minutes") },
                                                               { value, 5 },
                                                           },
                                                           new JavaDictionary<string, object>
                                                           {
                                                               { text, Vernacular.Catalog.GetString("15 Minutes") },
                                                               { value, 15 },
                                                           },
                                                           new JavaDictionary<string, object>
                                                           {
                                                               { text, Vernacular.Catalog.GetString("30 Minutes") },
                                                               { value, 30 },
                                                           },
                                                           new JavaDictionary<string, object>
                                                           {
                                                               { text, Vernacular.Catalog.GetString("1 Hour") },
                                                               { value, 60 },
                                                           },
                                                           new JavaDictionary<string, object>
                                                           {
                                                               { text, Vernacular.Catalog.GetString("2 Hours") },
                                                               { value, 120 },

                                                           },
                                                           new JavaDictionary<string, object>
                                                           {
                                                               { text, Vernacular.Catalog.GetString("1 Day") },
                                                               { value, 1440 },

                                                           },
                                                           new JavaDictionary<string, object>
                                                           {
                                                               { text, Vernacular.Catalog.GetString("2 Days") },
                                                               { value, 1440*2 },

                                                           }
                                                       };

        public NotificationSnoozeActivity() : base()
        {
            // Resolved from the shared service container each time Android constructs this
            // activity.
            _vmTime = TalriRen.Utilities.ServiceContainer.Resolve<TimeViewModel>();
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The layout must be inflated before the FindViewById calls below, which look up views
            // in it.
            this.SetContentView(Resource.Layout.snooze_alert_dialog);

            this.btnSet = this.FindViewById<Button>(Resource.Id.bTN_SNOOZE_OK);
            this.btnCancel = this.FindViewById<Button>(Resource.Id.bTN_SNOOZE_CANCEL);

            // Both buttons get the same cached typeface instance from the provider.
            btnSet.Typeface = btnCancel.Typeface = TypeFaceProvider.VolkswagenBold(this);
            btnSet.Text = Vernacular.Catalog.GetString("Set");
            btnCancel.Text = Vernacular.Catalog.GetString("Cancel");

            this.FindViewById<TextView>(Resource.Id.textView1).Text = Vernacular.Catalog.GetString("Remind me again in:");
            this.lvSnoozeItems = this.FindViewById<ListView>(Resource.Id.list_item_time);

            // Maps each dictionary's `text` entry onto the title view in every row_modal row;
            // `value` is never shown.
            var adapter = new SimpleAdapter(this, this.data, Resource.Layout.row_modal,
                                                new[] { NotificationSnoozeActivity.text },
                                                new[] { Resource.Id.tVN_SNOOZE_TITLE });

            this.lvSnoozeItems.Adapter = adapter;
            // Set reads CheckedItemPosition, so a tap has to mark its row as checked for Set to
            // see it.
            this.lvSnoozeItems.ItemClick += (sender, e) => { this.lvSnoozeItems.SetItemChecked(e.Position, true); };
            this.btnSet.Click += (sender, e) =>
                                 {
                                     var position = this.lvSnoozeItems.CheckedItemPosition;
                                     // With no checked row the position is negative, so Set does
                                     // nothing and the dialog stays open.
                                     if (position < 0 || position >= data.Count)
                                     {
                                         return;
                                     }

                                     // Copies the launching intent and adds the minutes, e.g. the
                                     // fourth row (position 3) returns 60.
                                     SetResult(Result.Ok, new Intent(Intent).PutExtra("SnoozeTime", (int)data[position][value]));
                                     Finish();
                                 };

            // No SetResult here, so the caller receives Android's default cancelled result.
            this.btnCancel.Click += (sender, e) => { Finish(); };
        }


    }
}
