/*
 * Shows a dialog-styled list of the TaskRecurrenceUnit values, marks the row whose index arrives
 * in the "unit" extra, lets the user pick exactly one row, and returns the chosen index under
 * "rec" when Done is pressed. OnCreate first calls Init to bind the views and wire the Done
 * button. It then builds the items list, which the item-click handler and the Done handler both
 * read and update.
 */
using Android.App;

using Android.OS;
using Android.Widget;
using TalriRen.Droid.Client.Adapters;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Droid.Client.Utilities.AndroidModels;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using Vernacular;

namespace TalriRen.Droid.Client.Activities
{
    [Activity(Label = "Popup", Theme = "@style/AppTheme.Dialog", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class OBVANEX_Popup_Set_Repeated_Unit : BaseActivity
    {
        TextView _tvHeader;
        ListView _lv;
        private readonly TasksViewModel _vmTask;
        OBVANEX_GeneralPopupAdapter _adapter;
        /// <summary>
        /// Shared selection state: the adapter renders it, the click handler rewrites IsSelected,
        /// and the Done handler scans it for the result.
        /// </summary>
        System.Collections.Generic.List<OBVANEX_SimplePopupModel> items;
        Button btnSet;

        public OBVANEX_Popup_Set_Repeated_Unit()
        {
            _vmTask = ServiceContainer.Resolve<TasksViewModel>();
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.OBVANEX_Popup_Set_Repeated_Unit);

            // Init must run before the header text is set, since it assigns _tvHeader and the
            // other view fields.
            Init();

            _tvHeader.Text = Catalog.GetString("Set Repeat");

            var itemNames = TaskRecurrenceUnit.Values;
            items = new System.Collections.Generic.List<OBVANEX_SimplePopupModel>();

            // When the extra is missing the default is -1, so no index i matches and nothing
            // starts selected; with unit = 2 the third row starts selected.
            var selected = this.Intent.GetIntExtra("unit", -1);

            for (int i = 0; i < itemNames.Count; i++)
            {
                var item = itemNames[i];
                items.Add(new OBVANEX_SimplePopupModel { Text = item.ToString(), IsSelected = i == selected });
            }

            _adapter = new OBVANEX_GeneralPopupAdapter(this, items);
            _lv.Adapter = _adapter;
            _lv.ItemClick += _lv_ItemClick;
        }

        void _lv_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Only the tapped row ends up selected and every other row is cleared, so tapping row
            // 1 leaves only items[1] true before NotifyDataSetChanged redraws the list.
            for (int i = 0; i < items.Count; i++)
            {
                if (i != e.Position)
                {
                    items[i].IsSelected = false;
                }
                else
                {
                    items[i].IsSelected = true;
                }
            }

            _adapter.NotifyDataSetChanged();
        }

        void Init()
        {
            _tvHeader = FindViewById<TextView>(Resource.Id.tvPopupSoundReminderHeader);

            _lv = FindViewById<ListView>(Resource.Id.lvPopupSoundReminder);

            btnSet = FindViewById<Button>(Resource.Id.btnSetRepeatedUnit);

            btnSet.Text = Catalog.GetString("Done");

            btnSet.Typeface = TypeFaceProvider.VolkswagenBold(this);

            btnSet.Click += delegate
            {
                var result = new Android.Content.Intent();
                // The index starts at 0, so if no row was ever selected the first unit's index is
                // returned; the click handler keeps at most one row selected, so the loop finds at
                // most one match.
                int returnedIndex = 0;
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].IsSelected)
                    {
                        returnedIndex = i;
                    }
                }

                result.PutExtra("rec", returnedIndex);
                // The calling activity receives Ok together with the index, and then the dialog
                // closes.
                SetResult(Android.App.Result.Ok, result);
                Finish();
            };
        }
    }
}
