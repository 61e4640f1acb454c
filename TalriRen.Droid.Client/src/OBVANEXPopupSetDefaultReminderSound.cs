/*
 * Lists three sounds bundled as raw resources, followed by every notification ringtone from
 * RingtoneManager. It marks as selected the row whose URI equals the view model's current sound
 * URI and shows the list through OBVANEX_ReminderTypeAdapter. currentSound starts as the saved or
 * system-default sound. Each row tap replaces it and plays a preview, and Done passes currentSound
 * to SettingsViewModel.SaveSoundSetting and returns it to the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Database;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects.CommonTaskModules;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Droid.Client.Activities;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using Vernacular;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// Dialog-styled activity for picking the default reminder sound. It lists the bundled sounds
    /// first, then the device notification ringtones.
    /// </summary>
    [Activity(Label = "Popup Default Reminder", Theme = "@style/AppTheme.Dialog")]
    public class OBVANEXPopupSetDefaultReminderSound : BaseActivity, View.IOnClickListener
    {
        OBVANEX_VW_BOLD_TV _tvHeader;
        ListView _lv;
        private readonly SettingsViewModel vm;
        OBVANEX_ReminderTypeAdapter _adapter;
        Button _btnSet;
        Button _btnClear;
        MediaPlayer player;
        OBVANEX_SoundModel currentSound;
        /// <summary>
        /// ListView row positions index straight into this list, so the adapter must be given this
        /// same list in this same order.
        /// </summary>
        List<OBVANEX_SoundModel> sounds = new List<OBVANEX_SoundModel>();

        public OBVANEXPopupSetDefaultReminderSound()
        {
            vm = ServiceContainer.Resolve<SettingsViewModel>();
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.OBVANEX_Popup_Set_Default_Reminder);
            // MediaPlayer.Create returns null when it cannot prepare the URI, which is why
            // OnDestroy checks for null before Release.
            player = MediaPlayer.Create(this, RingtoneManager.GetDefaultUri(RingtoneType.Notification));
            // Init runs first so the buttons are wired and currentSound holds the saved sound
            // before the list is built.
            Init();

            var electroSound = new OBVANEX_SoundModel();
            var electroSongUri = Android.Net.Uri.Parse("android.resource://" + OBVANEXConfiguration.PackageName + "/raw/electrobells");
            electroSound.Uri = electroSongUri.ToString();
            electroSound.Title = "calrotro Electro Bells";

            var cloudSong = Android.Net.Uri.Parse("android.resource://" + OBVANEXConfiguration.PackageName + "/raw/clouds");
            var cloudSound = new OBVANEX_SoundModel();
            cloudSound.Uri = cloudSong.ToString();
            cloudSound.Title = "calrotro Clouds";

            var hornSong = Android.Net.Uri.Parse("android.resource://" + OBVANEXConfiguration.PackageName + "/raw/horn");
            var hornSound = new OBVANEX_SoundModel();
            hornSound.Uri = hornSong.ToString();
            hornSound.Title = "calrotro Horn";

            var ringtoneManager = new RingtoneManager(this);
            ringtoneManager.SetType(RingtoneType.Notification);
            var cursor = ringtoneManager.Cursor;

            sounds = new List<OBVANEX_SoundModel>();
            // Bundled sounds take positions 0 to 2 in the order clouds, electro bells, horn.
            // Ringtones follow from position 3 on.
            sounds.Add(cloudSound); sounds.Add(electroSound); sounds.Add(hornSound);
            var config = TFMDBManager.GetObject<OBVANEX_Configuration>();

            if (cursor.MoveToFirst())
            {
                do
                {
                    // Column 1 of the RingtoneManager cursor is the ringtone title.
                    string title = cursor.GetString(1);
                    // GetRingtoneUri takes the cursor's current row position, so it must be read
                    // while the cursor is on that row.
                    var uriOfRingtone = ringtoneManager.GetRingtoneUri(cursor.Position);
                    if (uriOfRingtone.ToString() == config.SoundUri)
                    {
                        sounds.Add(new OBVANEX_SoundModel(title, uriOfRingtone.ToString(), true));
                    }
                    else
                    {
                        sounds.Add(new OBVANEX_SoundModel(title, uriOfRingtone.ToString(), false));
                    }
                }
                while (cursor.MoveToNext());

            }

            _tvHeader.Text = Catalog.GetString("Default Reminder Sound");

            // Selection is recomputed from the view model's current URI, which overrides the flags
            // set in the loop above.
            var uri = vm.GetCurrentSoundUri();

            // If uri equals the horn URI, only position 2 ends up selected. A URI matching no row
            // leaves nothing selected.
            for (int i = 0; i < sounds.Count; i++)
            {
                sounds[i].Selected = sounds[i].Uri == uri;
            }

            _adapter = new OBVANEX_ReminderTypeAdapter(this, sounds);

            _lv.Adapter = _adapter;

            _lv.ItemClick += _lv_ItemClick;

        }

        protected override void OnDestroy()
        {
            if (player != null)
                player.Release();

            base.OnDestroy();
        }

        /// <summary>
        /// Marks the tapped sound as selected, makes it the one Done will save, and plays it as a
        /// preview.
        /// </summary>
        void _lv_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            int i = 0;
            try
            {

                // Exactly one row ends up selected: every row except e.Position is cleared. A
                // second tap on the same row keeps it selected and plays it again.
                for (; i < sounds.Count; i++)
                {
                    if (i != e.Position)
                    {
                        sounds[i].Selected = false;
                    }
                    else
                    {
                        sounds[i].Selected = true;
                        currentSound = sounds[i];
                    }
                }
                // Redraws the rows so the list shows the new Selected flags.
                _adapter.NotifyDataSetChanged();

                //play
                if (sounds != null && sounds[e.Position] != null && !string.IsNullOrEmpty(sounds[e.Position].Uri))
                {
                    var notification = Android.Net.Uri.Parse(sounds[e.Position].Uri);
                    if (notification != null)
                    {
                        // Each tap plays through a new Ringtone rather than the MediaPlayer field.
                        // GetRingtone returns null for a URI it cannot play, hence the check.
                        var r = RingtoneManager.GetRingtone(this, notification);
                        if (r != null)
                        {
                            r.Play();
                        }
                    }
                }
            }
            catch (System.NullReferenceException ex)
            {
                // The exception is wrapped with a message and logged. Any selection changes made
                // before it stay in place.
                OBVANEXApp.LogException(new System.NullReferenceException("Default reminder sound on item click NRE", ex));

            }
        }

        private void Init()
        {
            _tvHeader = FindViewById<OBVANEX_VW_BOLD_TV>(Resource.Id.tvPopupSoundReminderHeader);

            _lv = FindViewById<ListView>(Resource.Id.lvPopupSoundReminder);
            _btnSet = FindViewById<Button>(Resource.Id.btnSetSoundReminder);
            _btnClear = FindViewById<Button>(Resource.Id.btnClearSoundReminder);
            _btnSet.Typeface = _btnClear.Typeface = TypeFaceProvider.VolkswagenBold(this);

            _btnSet.SetOnClickListener(this);
            _btnClear.SetOnClickListener(this);
            _btnSet.Text = Catalog.GetString("Done");
            _btnClear.Text = Catalog.GetString("Close");

            // The saved sound is preloaded so that pressing Done without tapping a row saves it
            // again. Without a saved URI, the system default notification sound is used.
            currentSound = GetCurrentSound();
        }

        OBVANEX_SoundModel GetCurrentSound()
        {
            OBVANEX_SoundModel sound = null;
            OBVANEX_Configuration config = TFMDBManager.GetObject<OBVANEX_Configuration>();
            try
            {
                // A saved URI is used even if it no longer matches any listed row, and its title
                // also comes from the stored configuration.
                if (config.SoundUri != null)
                {
                    var uri = config.SoundUri;
                    var title = config.SoundTitle;

                    sound = new OBVANEX_SoundModel { Uri = uri, Title = title, Selected = true };
                }
                else
                {
                    var uri = RingtoneManager.GetDefaultUri(RingtoneType.Notification);
                    // If GetRingtone returns null, or the configuration is missing, the resulting
                    // exception is caught below and sound stays null. Done then saves nothing and
                    // only closes the popup.
                    var title = RingtoneManager.GetRingtone(this, uri).GetTitle(this);
                    sound = new OBVANEX_SoundModel { Selected = true, Title = title, Uri = uri.ToString() };
                }
            }
            catch (Exception ex)
            {
                OBVANEXApp.LogException(ex);
            }

            return sound;
        }

        /// <summary>
        /// Done saves the sound and returns it as "sound_title"/"sound_uri" with Ok. Close returns
        /// no result. Both buttons finish the popup.
        /// </summary>
        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.btnSetSoundReminder:
                    // With no current sound, break skips the save and the result, but Finish still
                    // runs, so the caller receives Canceled.
                    if (currentSound == null)
                        break;
                    vm.SaveSoundSetting(currentSound.Title, currentSound.Uri);
                    var result = new Intent();

                    result.PutExtra("sound_title", currentSound.Title);
                    result.PutExtra("sound_uri", currentSound.Uri);

                    SetResult(Result.Ok, result);
                    break;
                case Resource.Id.btnClearSoundReminder:
                    break;
            }

            Finish();
        }
    }
}
