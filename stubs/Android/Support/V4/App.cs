// Stand-in for Android Support V4 App (ActivityCompat, ActivityOptionsCompat, NotificationCompat): starts go to the
// activity, options are empty bundles, and NotificationCompat.Builder wraps the framework's Notification.Builder.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Support.V4.App
{
    [Register("android/support/v4/app/ActivityCompat", DoNotGenerateAcw = true)]
    public class ActivityCompat : Android.Support.V4.Content.ContextCompat
    {
        public static void StartActivity(Activity activity, Intent intent, Bundle options)
        {
            // The options bundle is ignored here, unlike the real ActivityCompat, which passes it
            // on so the start can use its animations and transitions.
            activity.StartActivity(intent);
        }

        public static void StartActivityForResult(Activity activity, Intent intent, int requestCode, Bundle options)
        {
            // The options bundle is ignored here as well.
            activity.StartActivityForResult(intent, requestCode);
        }
    }

    [Register("android/support/v4/app/ActivityOptionsCompat", DoNotGenerateAcw = true)]
    public class ActivityOptionsCompat : Java.Lang.Object
    {
        public static ActivityOptionsCompat MakeCustomAnimation(Context context, int enterResId, int exitResId)
        {
            return new ActivityOptionsCompat();
        }

        public static ActivityOptionsCompat MakeSceneTransitionAnimation(Activity activity, Android.Views.View sharedElement, string sharedElementName)
        {
            return new ActivityOptionsCompat();
        }

        /// <summary>
        /// This always returns an empty bundle, so the animations asked for in MakeCustomAnimation
        /// or MakeSceneTransitionAnimation are never carried, unlike the real
        /// ActivityOptionsCompat.
        /// </summary>
        public Bundle ToBundle()
        {
            return new Bundle();
        }
    }

    [Register("android/support/v4/app/NotificationCompat", DoNotGenerateAcw = true)]
    public class NotificationCompat : Java.Lang.Object
    {
        public const int PriorityLow = -1;

        [Register("android/support/v4/app/NotificationCompat$Style", DoNotGenerateAcw = true)]
        public abstract class Style : Java.Lang.Object
        {
            internal abstract void Apply(Notification notification);
        }

        [Register("android/support/v4/app/NotificationCompat$BigTextStyle", DoNotGenerateAcw = true)]
        public class BigTextStyle : Style
        {
            string text;

            public BigTextStyle BigText(string cs)
            {
                text = cs;
                return this;
            }

            internal override void Apply(Notification notification)
            {
                notification.Extras.PutString(Notification.ExtraBigText, text);
            }
        }

        [Register("android/support/v4/app/NotificationCompat$Builder", DoNotGenerateAcw = true)]
        public class Builder : Java.Lang.Object
        {
            readonly Notification.Builder builder;
            Style style;

            public Builder(Context context)
            {
                builder = new Notification.Builder(context);
            }

            public Notification Build()
            {
                var notification = builder.Build();
                style?.Apply(notification);
                return notification;
            }

            public Builder SetAutoCancel(bool autoCancel) { builder.SetAutoCancel(autoCancel); return this; }
            public Builder SetColor(int argb) { builder.SetColor(argb); return this; }
            public Builder SetContentIntent(PendingIntent intent) { builder.SetContentIntent(intent); return this; }
            public Builder SetContentText(string text) { builder.SetContentText(text); return this; }
            public Builder SetContentTitle(string title) { builder.SetContentTitle(title); return this; }
            public Builder SetPriority(int pri) { builder.SetPriority(pri); return this; }
            public Builder SetShowWhen(bool show) { builder.SetShowWhen(show); return this; }
            public Builder SetSmallIcon(int icon) { builder.SetSmallIcon(icon); return this; }
            public Builder SetSound(Android.Net.Uri sound) { builder.SetSound(sound); return this; }
            public Builder SetStyle(Style style) { this.style = style; return this; }
            public Builder SetSubText(string text) { builder.SetSubText(text); return this; }
            public Builder SetWhen(long when) { builder.SetWhen(when); return this; }
        }
    }
}
