/*
 * Runs a dialog-style form for adding a manual link: an account name, a URL and a due day of the
 * month. Each field is validated through MyLinksViewModel, and a valid form adds a sub-account. If
 * the switch is on, it also saves a monthly, all-day "Pay bill" task with a reminder, linked to
 * that sub-account. It then closes and opens the MyLinks screen. The switch is tied to the
 * due-date field: entering a date turns it on, and turning it on by hand requires a due date that
 * passes task validation.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using TalriRen.Utilities;
using TalriRen.Droid.Client.CustomViews;
using Newtonsoft.Json;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using Android.Views;
using Android.Content.PM;
using Java.Lang;
using TalriRen.ViewModels;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.Utilities;

namespace TalriRen.Droid.Client
{
    [Activity(Label = "ManualLink", Theme = "@style/AppTheme.Dialog", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class ManualLink : BaseActivity
    {
        #region Private Fields
        private const int RIGHT_OFF = Resource.Drawable.blue_circle_filled;
        private const int LEFT_OFF = Resource.Drawable.blue_circle_empty;

        private LinearLayout _llForm;

        private OBVANEX_HelveticaET _etAccountName;
        private OBVANEX_HelveticaET _etURL;
        private OBVANEX_HelveticaET _etDueDate;

        private Button _btnDone;
        private Button _btnCancel;

        private SwitchBetter switchBtn;
        private MyLinksViewModel myLinksVM;
        #endregion

        #region Ovberriden methods
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.manual_link_detail);

            myLinksVM = ServiceContainer.Resolve<MyLinksViewModel>();

            InitView();
            SetClicks();
        }

        private void InitView()
        {
            _etAccountName = FindViewById<OBVANEX_HelveticaET>(Resource.Id.etAccountName);
            _etURL = FindViewById<OBVANEX_HelveticaET>(Resource.Id.etURL);
            _etDueDate = FindViewById<OBVANEX_HelveticaET>(Resource.Id.etDueDate);
            _llForm = FindViewById<LinearLayout>(Resource.Id.llForm);

            _btnCancel = FindViewById<Button>(Resource.Id.btnCancelCommon);
            _btnDone = FindViewById<Button>(Resource.Id.btnDone);
            
            _btnDone.Typeface = _btnCancel.Typeface = TypeFaceProvider.VolkswagenBold(this);

            switchBtn = FindViewById<SwitchBetter>(Resource.Id.switchBtn);
            switchBtn.OnText = Vernacular.Catalog.GetString("Yes");
            switchBtn.OffText = Vernacular.Catalog.GetString("No");

            // Clicks go through OnSwitch, which decides the new state rather than letting the
            // switch toggle freely.
            switchBtn.SetOnClickListener(new OnClickListenerWCallback(OnSwitch));
            // Any non-empty due date turns the switch on; clearing the field does not turn it off.
            _etDueDate.TextChanged += (sender, e) =>
            {
                if (!string.IsNullOrEmpty(_etDueDate.Text))
                    switchBtn.Checked = true;
            };
        }
        #endregion

        /// <summary>
        /// Turning the switch off is always allowed. Turning it on happens only when
        /// IsBillDateValidForTask returns null; any returned string is shown as the popup message
        /// and the switch stays off.
        /// </summary>
        void OnSwitch()
        {
            if (!switchBtn.Checked)
            {
                var dueDateValidationError = myLinksVM.IsBillDateValidForTask(_etDueDate.Text);
                if (dueDateValidationError == null)
                {
                    switchBtn.Checked = true;
                    return;
                }

                var popup = new PopupDialog(this);
                popup.SetTitle(Vernacular.Catalog.GetString("Date Required"));
                popup.SetMessage(dueDateValidationError);
                popup.SetPositiveBtn(Vernacular.Catalog.GetString("OK"), () => { });
                popup.Show();
            }
            else switchBtn.Checked = false;
        }

        #region setting up event handlers
        void SetClicks()
        {
            _btnDone.Click += delegate
            {
                var isValid = true;
                // The non-short-circuit &= runs every Validate call, so each invalid field can
                // report its error at once instead of stopping at the first one.
                isValid &= _etAccountName.Validate(myLinksVM.IsAccountValid);
                isValid &= _etURL.Validate(myLinksVM.IsUrlValid);
                // A task needs a due date that satisfies the stricter task rule. Without the
                // switch, the plain bill-date rule is applied.
                isValid &= switchBtn.Checked ? _etDueDate.Validate(myLinksVM.IsBillDateValidForTask) : _etDueDate.Validate(myLinksVM.IsBillDateValid);

                if (isValid)
                {
                    // A missing "ProviderType" extra is logged but does not stop the save;
                    // AddSubAccount then receives -1.
                    int providerType = Intent.GetIntExtra("ProviderType", -1);
                    if (providerType == -1)
                        OBVANEXApp.LogException(new System.InvalidOperationException("providerType can not be -1"));

                    // An empty due date is stored as 0.
                    var subAccount = myLinksVM.AddSubAccount(providerType, _etAccountName.Text, _etURL.Text, !string.IsNullOrEmpty(_etDueDate.Text) ? int.Parse(_etDueDate.Text) : 0);
                    if (switchBtn.Checked)
                    {
                        //create bill payment tasks
                        int dueDate = int.Parse(_etDueDate.Text);

                        // The task's first due date is this month if the due day has not yet
                        // passed, otherwise next month. For example, on the 20th a due day of 25
                        // gives this month, while 15 gives next month.
                        var monthDate = dueDate >= System.DateTime.Now.Day ? System.DateTime.Now : System.DateTime.Now.AddMonths(1);
                        var end = new System.DateTime(monthDate.Year, monthDate.Month, dueDate, 0, 0, 0, System.DateTimeKind.Local);
                        // The reminder fires at noon of the day before, since end is midnight
                        // local on the due day.
                        var reminder = new OBVANEX_Reminder { AlertTime = DateUtilities.ToUnixTimeString(end.AddHours(-12)), IsRelativeReminder = true };

                        // The task repeats monthly and is tied to the new sub-account through
                        // ThirdPartyId.
                        var item = new Data.OBVANEX_Task
                        {
                            Text = Vernacular.Catalog.GetString("Pay bill") + " - " + _etAccountName.Text,
                            Reccurence = new OBVANEX_Recurrence((int)ETaskRecurrenceUnit.Month),
                            Reminder = reminder,
                            AllDay = true,
                            EndDate = end,
                            Status = (int)EItemStatus.Active,
                            TaskType = (int)ETaskType.SubAccount,
                            ThirdPartyId = subAccount.SubNonProviderID
                        };

                        //create bill payment tasks
                        var tasksViewModel = ServiceContainer.Resolve<TasksViewModel>();

                        try
                        {
                            tasksViewModel.SaveTask(item, true);
                            // Setting the static flag marks the task list for refresh after this
                            // new task.
                            TasksViewModel.ShouldUpdateTasksList = true;
                        }
                        catch (System.NullReferenceException ex)
                        {
                            // The task is serialized into the log data before the exception is
                            // rethrown, so the failing task's contents are recorded.
                            var properties = new System.Collections.Generic.Dictionary<string, string> { { "task", JsonConvert.SerializeObject(item) } };
                            OBVANEXApp.LogException(ex, true, extraData: properties);
                            throw ex;
                        }
                    }

                    // Finish runs first, so this form is not left on the back stack under MyLinks.
                    Finish();
                    StartActivity(new Intent(this, typeof(MyLinks)));
                }
            };
            _btnCancel.Click += (sender, e) => Finish();

        }
        #endregion
    }
}
