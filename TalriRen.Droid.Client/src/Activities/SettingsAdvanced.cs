/*
 * Shows and edits advanced settings held by a SettingsViewModel resolved in the constructor:
 * temperature units, first day of the week, passcode, sound effects, default reminder times and
 * sound, interface language and sign-in state. OnCreate wires the calendar and language buttons,
 * then InitView finds the switches and attaches handlers, SetText and SetViewsWithActualSettings
 * fill them from stored values, and SetClicks wires the reminder selectors. Switch handlers write
 * straight into CurrentSettings and call UpdateSettings. Reminder, sound and passcode choices are
 * made in other activities and applied in OnActivityResult by request code, and a language change
 * saves reset reminder defaults and restarts the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Util;
using TalriRen.Data;
using TalriRen.Utilities;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.ViewModels;
using Vernacular;

namespace TalriRen.Droid.Client.Activities
{
    [Activity(Label = "Settings Advanced", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingsAdvanced : BaseActivity, View.IOnClickListener
    {
        /// <summary>
        /// Maps each display name shown in the language picker to the code passed to SetUserLocale.
        /// The picker lists Keys.ToArray() and the handler maps the tapped index back with
        /// ElementAt over the same dictionary, so both walk the entries in one order; index 3, for
        /// example, gives "Español" and "es". Names must be unique as they are keys, and the label
        /// lookup in OnCreate takes the first entry whose code matches.
        /// </summary>
        static Dictionary<string, string> languageDictionary = new Dictionary<string, string> 
        {
            {"English","en"},
            {"简体中文","zh_CN"},
            {"正體中文","zh_TW"},
            {"Español","es"},
            {"Français","fr"},
            {"Italiano","it"},
            {"Deutsch","de"},
            {"עברית", "iw"},
            {"Русский", "ru"},
            {"Português", "pt"},
            {"한국어", "ko"}, // Southkorea
            {"বাংলা", "bn"} // Bangladesh
        };
        private SwitchBetter switchFirstDayOfWeek;
        private SwitchBetter passCodeSwitch;
        private SwitchBetter soundEffectsSwitch;
        private SwitchBetter weatherUnitsSwitch;

        private OBVANEX_HelveticaTV _tvDefaultReminderTimeSelector;
        private OBVANEX_HelveticaTV _tvDefaultReminderSoundSelector;
        private TextView defaultEventReminder;
        /// <summary>
        /// CurrentSettings on this view model is changed in place by every handler here before
        /// UpdateSettings is called; LoadSettings in SetViewsWithActualSettings refreshes it.
        /// </summary>
        private readonly SettingsViewModel _vmSettings;
        private TextView uiLanguage;

        public SettingsAdvanced()
        {
            _vmSettings = TalriRen.Utilities.ServiceContainer.Resolve<SettingsViewModel>();
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.SettingsAdvancedLayout);

            this.FindViewById<View>(Resource.Id.visibleCalendarBtn).Click += (sender, e) =>
                {
                    var prefs = GetSharedPreferences("Preferences", FileCreationMode.Private);
                    var calendarsProvider = new CalendarEventsProvider(this);
                    // The calendar list is read through CalendarEventsProvider at click time, so
                    // the dialog reflects the calendars present when it opens, not when the screen
                    // was created.
                    var calendarsDialog = new DefaultVisibleCalendarsDialog(this, calendarsProvider.GetCalendars());
                    calendarsDialog.SetTitle(Catalog.GetString("Visible calendars"));
                    calendarsDialog.Show();
                };

            this.FindViewById<View>(Resource.Id.uilanguageBtn).Click += (sender, e) =>
            {
                PopupDialog languageSelector = new PopupDialog(this);
                languageSelector.SetTitle(Catalog.GetString("Languages"));
                languageSelector.SetItems(languageDictionary.Keys.ToArray(), null,
                    selectedItemIndex =>
                {
                    // Maps the tapped index back to its entry; see languageDictionary for why
                    // index and entry line up.
                    var item = languageDictionary.ElementAt(selectedItemIndex);
                    OBVANEXApp.UserInterfaceLanguage = item.Value;
                    OBVANEXApp.Instance.SetUserLocale(OBVANEXApp.UserInterfaceLanguage);
                    TasksViewModel.ShouldUpdateTasksList = true;
                    // Both stored defaults are overwritten on every language change, the event
                    // reminder with the catalog string for 15 minutes before and the task reminder
                    // with ClientConstants.OnTime, and the row is saved straight through
                    // TFMDBManager rather than through the view model.
                    var SettingsRow = TFMDBManager.GetSettings();
                    SettingsRow.DefaultEventReminder = Catalog.GetString("15 minutes before");
                    SettingsRow.DefaultReminder = ClientConstants.OnTime;
                    TFMDBManager.SaveSettings(SettingsRow);
                    // Finishing and then starting this same activity type inflates the layout
                    // again and reruns OnCreate, so every label and switch text is rebuilt under
                    // the new locale.
                    Finish();
                    StartActivity(this.GetType());
                }, true);
                languageSelector.Show();
            };

            // If the current configuration's language code equals one of the dictionary values,
            // the label shows that entry's display name; otherwise it shows the default Java
            // locale's own display name.
            uiLanguage = FindViewById<TextView>(Resource.Id.uilanguageValueTV);
            // switching to the device's set language
            uiLanguage.Text = languageDictionary.ContainsValue(BaseContext.Resources.Configuration.Locale.Language) ?
                languageDictionary.First(arg => arg.Value == BaseContext.Resources.Configuration.Locale.Language).Key :
                Java.Util.Locale.Default.DisplayName;

            // Order matters: InitView assigns the views that SetText, SetViewsWithActualSettings
            // and SetClicks then use, and each of them would fail on null fields if run first.
            InitView();

            SetText();

            SetViewsWithActualSettings();

            SetClicks();
        }

        private void SetClicks()
        {
            _tvDefaultReminderTimeSelector.SetOnClickListener(this);
            defaultEventReminder.SetOnClickListener(this);
            _tvDefaultReminderSoundSelector.Click += (s, e) =>
            {
                StartActivityForResult(new Intent(this, typeof(OBVANEXPopupSetDefaultReminderSound)), 5);
            };
        }

        private void LoadDefaultReminder()
        {
            _tvDefaultReminderTimeSelector.Text = _vmSettings.CurrentSettings.DefaultReminder;
            defaultEventReminder.Text = _vmSettings.CurrentSettings.DefaultEventReminder;
        }

        private void SetViewsWithActualSettings()
        {
            // LoadSettings runs before any of the Load methods below read CurrentSettings.
            _vmSettings.LoadSettings();

            LoadFirstDayOfWeek();

            weatherUnitsSwitch.Checked = _vmSettings.CurrentSettings.IsTempUnitsCelcius;

            var passCode = OBVANEXApp.PassCode;
            // The switch shows on whenever a non-empty passcode is stored; an empty string means
            // none is set.
            passCodeSwitch.Checked = passCode != string.Empty;

            LoadSoundEffects();

            LoadDefaultReminder();
        }

        private void LoadSoundEffects()
        {
            // Only the stored value 1 shows as on; the handler in InitView writes 1 when checked
            // and 0 when not.
            soundEffectsSwitch.Checked = _vmSettings.CurrentSettings.SoundEffects == 1;
        }

        private void LoadFirstDayOfWeek()
        {
            // Any stored value other than 1 shows the switch checked, labelled Monday; the handler
            // in InitView writes 2 when checked and 1 when not.
            switchFirstDayOfWeek.Checked = _vmSettings.CurrentSettings.FirstDayOfTheWeek != 1;
        }

        private void SetText()
        {
            // Shows the title kept by the view model; the request-code 5 result replaces it after
            // a new sound is picked.
            _tvDefaultReminderSoundSelector.Text = _vmSettings.GetCurrentSoundTitle();
            FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tv_reminder_sound)
             .Text = Catalog.GetString("Reminder Sound");
        }

        private void InitView()
        {
            weatherUnitsSwitch = FindViewById<SwitchBetter>(Resource.Id.weatherUnitsSwitch);
            weatherUnitsSwitch.OnText = Catalog.GetString("°C", "temperature Celcius degrees");
            weatherUnitsSwitch.OffText = Catalog.GetString("°F", "temperature Fahrenheit degrees");
            weatherUnitsSwitch.CheckedChanged += (sender, e) =>
            {
                _vmSettings.CurrentSettings.IsTempUnitsCelcius = e.Checked;
                _vmSettings.UpdateSettings();
            };

            switchFirstDayOfWeek = FindViewById<SwitchBetter>(Resource.Id.firstDayOfWeekSwitch);
            switchFirstDayOfWeek.OnText = Catalog.GetString("Monday");
            switchFirstDayOfWeek.OffText = Catalog.GetString("Sunday");
            switchFirstDayOfWeek.CheckedChanged += (sender, e) =>
            {
                _vmSettings.CurrentSettings.FirstDayOfTheWeek = e.Checked ? 2 : 1;
                _vmSettings.UpdateSettings();
                // The calling activity receives result code 5 whenever the week start is toggled.
                this.SetResult((Result)5);
            };

            passCodeSwitch = FindViewById<SwitchBetter>(Resource.Id.passcodeSwitch);
            passCodeSwitch.OffText = Catalog.GetString("Off");
            passCodeSwitch.OnText = Catalog.GetString("On");
            // A click listener, not CheckedChanged, decides the action from the current Checked
            // value: unchecked launches LockScreen with request 666, checked launches
            // LockScreenAuthentication with request 6. The switch's final state is settled in
            // OnActivityResult.
            passCodeSwitch.SetOnClickListener(new OnClickListenerWCallback(() =>
            {
                if (!passCodeSwitch.Checked)
                {
                    this.StartActivityForResult(typeof(LockScreen), 666);
                }
                else
                {
                    StartActivityForResult(new Intent(this, typeof(LockScreenAuthentication)), 6);
                }
            }));

            soundEffectsSwitch = FindViewById<SwitchBetter>(Resource.Id.soundeffectsSwitch);
            soundEffectsSwitch.CheckedChanged += (sender, e) =>
            {
                _vmSettings.CurrentSettings.SoundEffects = e.Checked ? 1 : 0;
                _vmSettings.UpdateSettings();
            };

            _tvDefaultReminderTimeSelector = FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tv_timeReminderSelector);
            defaultEventReminder = FindViewById<TextView>(Resource.Id.tv_EventtimeReminderSelector);
            _tvDefaultReminderSoundSelector = FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tv_reminder_soundSelector);

            // The sign-in row is wired once per creation: with a logged-in user it offers logout
            // behind a confirmation popup, otherwise it opens SignIn with a named action.
            var signin = FindViewById(Resource.Id.signin);
            TextView signintv = FindViewById<TextView>(Resource.Id.signintv);

            // Setting the sign in button text depending if the user is logged in or not
            if (_vmSettings.IsUserLoggedIn())
            {
                signintv.Text = GetString(Resource.String.signout);
                signin.Click += (sender, e) =>
                {
                    PopupDialog popup = new PopupDialog(this);
                    popup.SetTitle(Catalog.GetString("Confirm Logout"));
                    popup.SetMessage(Catalog.Format(Catalog.GetString("Are you sure you want to logout from {0}"), ApplicationServices.GetUserEmail()));
                    // Cancel only closes the popup; its callback is empty.
                    popup.SetNegativeBtn(Catalog.GetString("Cancel"), () =>
                    {
                    });
                    popup.SetPositiveBtn(Catalog.GetString("Log Out"), () =>
                    {
                        // Logout passes the region flag from PreAppActivity, clears the stored
                        // passcode, then starts Main with ClearTop and a Logout extra; ClearTop
                        // closes the activities above an existing Main in the back stack, and this
                        // screen finishes itself.
                        ApplicationServices.LogOutUser(PreAppActivity.IsUnitedStatesRegion());
                        
                        // To eliminate the user's PasscCode from then device¡
                        OBVANEXApp.PassCode = string.Empty;
                        // TO start fresh a new session
                        StartActivity(new Intent(this, typeof(Main)).
                            AddFlags(ActivityFlags.ClearTop).PutExtra("Logout", true));
                        Finish();
                    });
                    popup.Show();
                };
            }
            else
            {
                signintv.Text = Catalog.GetString("Sign In");
                signin.Click += (sender, e) =>
                {
                    Intent newAccountIntent = new Intent("me.valtebex.www.SignInToApp", null, this, typeof(SignIn));
                    StartActivity(newAccountIntent);
                };
            }
        }

        /// <summary>
        /// Handles only the two reminder selectors registered in SetClicks; both open the same
        /// picker with the current value under RelativeReminder, using request 45 for the task
        /// reminder and 10016 for the event reminder. UpdateSettings at the end runs as soon as the
        /// picker is launched, before any choice comes back.
        /// </summary>
        public void OnClick(View v)
        {
            Intent intent = null;
            switch (v.Id)
            {
                case Resource.Id.tv_timeReminderSelector:
                    intent = new Intent(this, typeof(OBVANEXPopupSetDefaultReminder));
                    intent.PutExtra("me.valtebex.www.IsSettings", true);
                    intent.PutExtra("RelativeReminder", _vmSettings.CurrentSettings.DefaultReminder);
                    StartActivityForResult(intent, 45);
                    break;
                case Resource.Id.tv_EventtimeReminderSelector:
                    intent = new Intent(this, typeof(OBVANEXPopupSetDefaultReminder));
                    intent.PutExtra("me.valtebex.www.IsSettings", true);
                    intent.PutExtra("RelativeReminder", _vmSettings.CurrentSettings.DefaultEventReminder);
                    StartActivityForResult(intent, 10016);
                    break;
            }
            _vmSettings.UpdateSettings();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Turning ON passCode
            if (requestCode == 666)
            {
                // |= can only turn the switch on, so a cancelled LockScreen leaves it as it was.
                passCodeSwitch.Checked |= resultCode == Result.Ok;
                return;
            }
            // Turning OFF PassCode
            if (requestCode == 6)
            {
                // The passcode is cleared only when authentication succeeded; if it was cancelled
                // the switch stays on.
                passCodeSwitch.Checked &= !(resultCode == Result.Ok);
                if (resultCode == Result.Ok)
                    OBVANEXApp.PassCode = string.Empty;
                return;
            }
            if (requestCode == 45)
            {
                if (resultCode == Result.Ok)
                {
                    int reminderValue = data.GetIntExtra("choice", 0);
                    // Maps the returned integer back to its display text in
                    // ReminderNotificationValues; a missing choice extra reads as 0, and First
                    // throws InvalidOperationException if no entry has that value.
                    string reminderText = (from p in ClientConstants.ReminderNotificationValues where p.Value == reminderValue select p.Key).First();
                    _tvDefaultReminderTimeSelector.Text = reminderText;
                    // The display text, not the number, is what gets stored as the default
                    // reminder.
                    _vmSettings.CurrentSettings.DefaultReminder = reminderText;
                    _vmSettings.UpdateSettings();
                }
            }
            else if (requestCode == 5)
            {
                if (resultCode == Result.Ok)
                {
                    // Title and URI come from OBVANEXPopupSetDefaultReminderSound and are saved
                    // together.
                    _tvDefaultReminderSoundSelector.Text = data.GetStringExtra("sound_title");
                    var soundPath = data.GetStringExtra("sound_uri");
                    var soundTitle = data.GetStringExtra("sound_title");
                    // The path is passed first and the title second.
                    _vmSettings.SaveReminderSound(soundPath, soundTitle);
                }
            }
            else if (requestCode == 10016)
            {
                if (resultCode == Result.Ok)
                {
                    int reminderValue = data.GetIntExtra("choice", 0);
                    // Same lookup as for request 45, but applied to the event reminder label and
                    // setting.
                    var reminderText = (from p in ClientConstants.ReminderNotificationValues where p.Value == reminderValue select p.Key).First();
                    defaultEventReminder.Text = reminderText;
                    _vmSettings.CurrentSettings.DefaultEventReminder = reminderText;
                    _vmSettings.UpdateSettings();
                }
            }
        }
    }
}
