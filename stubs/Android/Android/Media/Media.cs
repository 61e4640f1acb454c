// Stand-in for Mono.Android's Android.Media: MediaPlayer, Ringtone and RingtoneManager. Sound does
// nothing; the device has a few named notification sounds that the ringtone list shows.
using System;
using Android.Content;
using Android.Runtime;
using Uri = Android.Net.Uri;

namespace Android.Media
{
    [Flags]
    public enum RingtoneType
    {
        Ringtone = 1,
        Notification = 2,
        Alarm = 4,
        All = 7,
    }

    public enum Stream
    {
        VoiceCall = 0,
        System = 1,
        Ring = 2,
        Alarm = 4,
        Notification = 5,
    }

    [Register("android/media/MediaPlayer", DoNotGenerateAcw = true)]
    public class MediaPlayer : Java.Lang.Object
    {
        [Register("android/media/MediaPlayer$OnPreparedListener", "", "Android.Media.MediaPlayer/IOnPreparedListenerInvoker")]
        public interface IOnPreparedListener : IJavaObject
        {
            void OnPrepared(MediaPlayer mp);
        }

        [Register("android/media/MediaPlayer$OnCompletionListener", "", "Android.Media.MediaPlayer/IOnCompletionListenerInvoker")]
        public interface IOnCompletionListener : IJavaObject
        {
            void OnCompletion(MediaPlayer mp);
        }

        bool playing;

        public MediaPlayer()
        {
        }

        /// <summary>A prepared player for the URI (silent here).</summary>
        public static MediaPlayer Create(Context context, Uri uri)
        {
            return new MediaPlayer { DataSource = uri?.ToString() };
        }

        public static MediaPlayer Create(Context context, int resid)
        {
            return new MediaPlayer { DataSource = "android.resource://" + resid };
        }

        internal string DataSource { get; private set; }

        public virtual bool IsPlaying => playing;

        public virtual bool Looping { get; set; }

        public virtual void SetDataSource(Context context, Uri uri)
        {
            DataSource = uri?.ToString();
        }

        public virtual void SetDataSource(string path)
        {
            DataSource = path;
        }

        public virtual void Prepare()
        {
        }

        public virtual void SetVolume(float leftVolume, float rightVolume)
        {
        }

        /// <summary>
        /// IsPlaying stays true until Pause, Stop, Reset or Release, because playback never ends
        /// here and completion is never reported.
        /// </summary>
        public virtual void Start()
        {
            playing = true;
        }

        public virtual void Pause()
        {
            playing = false;
        }

        public virtual void Stop()
        {
            playing = false;
        }

        public virtual void Reset()
        {
            playing = false;
            DataSource = null;
        }

        public virtual void Release()
        {
            playing = false;
        }

        /// <summary>
        /// This stub calls the listener at once, during this call; Android calls it only once
        /// preparing has finished.
        /// </summary>
        public void SetOnPreparedListener(IOnPreparedListener listener)
        {
            listener?.OnPrepared(this);
        }

        /// <summary>
        /// The listener is dropped and never called; Android calls it when playback reaches the
        /// end.
        /// </summary>
        public void SetOnCompletionListener(IOnCompletionListener listener)
        {
        }
    }

    [Register("android/media/Ringtone", DoNotGenerateAcw = true)]
    public class Ringtone : Java.Lang.Object
    {
        readonly string title;
        bool playing;

        internal Ringtone(string title)
        {
            this.title = title;
        }

        public virtual string GetTitle(Context context)
        {
            return title;
        }

        public virtual bool IsPlaying => playing;

        public virtual void Play()
        {
            playing = true;
        }

        public virtual void Stop()
        {
            playing = false;
        }
    }

    [Register("android/media/RingtoneManager", DoNotGenerateAcw = true)]
    public class RingtoneManager : Java.Lang.Object
    {
        public const string ActionRingtonePicker = "android.intent.action.RINGTONE_PICKER";
        public const string ExtraRingtonePickedUri = "android.intent.extra.ringtone.PICKED_URI";
        public const string ExtraRingtoneType = "android.intent.extra.ringtone.TYPE";
        public const string ExtraRingtoneTitle = "android.intent.extra.ringtone.TITLE";
        public const int IdColumnIndex = 0;
        public const int TitleColumnIndex = 1;
        public const int UriColumnIndex = 2;

        /// <summary>The device's sounds: (title, id in content://media/internal/audio/media).</summary>
        static readonly (string Title, int Id)[] notificationSounds =
        {
            ("Argon", 31), ("Beryllium", 32), ("Capella", 33), ("Helium", 34), ("Pixie Dust", 35),
        };

        static readonly (string Title, int Id)[] ringtoneSounds =
        {
            ("Andromeda", 11), ("Orion", 12), ("Titania", 13),
        };

        static readonly (string Title, int Id)[] alarmSounds =
        {
            ("Cesium", 21), ("Osmium", 22),
        };

        RingtoneType type = RingtoneType.Ringtone;

        public RingtoneManager(Android.App.Activity activity)
        {
        }

        public RingtoneManager(Context context)
        {
        }

        public void SetType(RingtoneType type)
        {
            // The type can be changed at any time here, because Cursor and GetRingtoneUri re-read
            // it on each call; Android throws once a cursor has been fetched.
            this.type = type;
        }

        (string Title, int Id)[] Sounds()
        {
            var list = new System.Collections.Generic.List<(string, int)>();
            if ((type & RingtoneType.Ringtone) != 0)
                list.AddRange(ringtoneSounds);
            if ((type & RingtoneType.Notification) != 0)
                list.AddRange(notificationSounds);
            if ((type & RingtoneType.Alarm) != 0)
                list.AddRange(alarmSounds);
            return list.ToArray();
        }

        const string MediaBase = "content://media/internal/audio/media";

        /// <summary>Rows (_id, title, uri) of the sounds of the chosen type; GetRingtoneUri(position) gives each one's URI.</summary>
        public Android.Database.ICursor Cursor
        {
            get
            {
                var rows = new System.Collections.Generic.List<object[]>();
                foreach (var sound in Sounds())
                    rows.Add(new object[] { (long)sound.Id, sound.Title, MediaBase });
                return new StandIn.Providers.RowsCursor(new[] { "_id", "title", "uri" }, rows);
            }
        }

        public Uri GetRingtoneUri(int position)
        {
            var sounds = Sounds();
            if (position < 0 || position >= sounds.Length)
                return null;
            return Uri.Parse(MediaBase + "/" + sounds[position].Id);
        }

        public static Uri GetDefaultUri(RingtoneType type)
        {
            switch (type)
            {
                case RingtoneType.Notification:
                    return Uri.Parse("content://settings/system/notification_sound");
                case RingtoneType.Alarm:
                    return Uri.Parse("content://settings/system/alarm_alert");
                // Any other value, including All or a combination of flags, gives the ringtone URI
                // here; Android returns null.
                default:
                    return Uri.Parse("content://settings/system/ringtone");
            }
        }

        /// <summary>A ringtone for a sound URI; its title is the sound's name ("Default (Argon)"-style for default URIs).</summary>
        public static Ringtone GetRingtone(Context context, Uri ringtoneUri)
        {
            string text = ringtoneUri?.ToString() ?? "";
            switch (text)
            {
                case "content://settings/system/notification_sound":
                    return new Ringtone("Default (" + notificationSounds[0].Title + ")");
                case "content://settings/system/alarm_alert":
                    return new Ringtone("Default (" + alarmSounds[0].Title + ")");
                case "content://settings/system/ringtone":
                    return new Ringtone("Default (" + ringtoneSounds[0].Title + ")");
            }
            foreach (var group in new[] { notificationSounds, ringtoneSounds, alarmSounds })
            {
                foreach (var sound in group)
                {
                    if (text == MediaBase + "/" + sound.Id)
                        return new Ringtone(sound.Title);
                }
            }
            return new Ringtone("Unknown ringtone");
        }
    }

    [Register("android/media/AudioManager", DoNotGenerateAcw = true)]
    public class AudioManager : Java.Lang.Object
    {
        internal AudioManager(Context context)
        {
        }
    }
}
