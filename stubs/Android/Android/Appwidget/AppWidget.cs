// Stand-in for Mono.Android's Android.Appwidget: the launcher side of a home-screen widget is played by
// the device (`widget` command, see StandIn.WidgetHost); the manager keeps the widget's RemoteViews.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Widget;

namespace Android.Appwidget
{
    [Register("android/appwidget/AppWidgetManager", DoNotGenerateAcw = true)]
    public class AppWidgetManager : Java.Lang.Object
    {
        public const string ActionAppwidgetUpdate = "android.appwidget.action.APPWIDGET_UPDATE";
        public const string ActionAppwidgetDeleted = "android.appwidget.action.APPWIDGET_DELETED";
        public const string ActionAppwidgetDisabled = "android.appwidget.action.APPWIDGET_DISABLED";
        public const string ActionAppwidgetEnabled = "android.appwidget.action.APPWIDGET_ENABLED";
        public const string ExtraAppwidgetId = "appWidgetId";
        public const string ExtraAppwidgetIds = "appWidgetIds";
        public const int InvalidAppwidgetId = 0;

        static readonly AppWidgetManager instance = new AppWidgetManager();

        AppWidgetManager()
        {
        }

        /// <summary>
        /// The context is ignored and one shared manager is returned to every caller, whereas
        /// Android looks the manager up as a system service of the given context.
        /// </summary>
        public static AppWidgetManager GetInstance(Context context)
        {
            return instance;
        }

        public int[] GetAppWidgetIds(ComponentName provider)
        {
            return StandIn.WidgetHost.IdsFor(provider);
        }

        public void NotifyAppWidgetViewDataChanged(int[] appWidgetIds, int viewId)
        {
            StandIn.WidgetHost.DataChanged(appWidgetIds, viewId);
        }

        public void NotifyAppWidgetViewDataChanged(int appWidgetId, int viewId)
        {
            StandIn.WidgetHost.DataChanged(new[] { appWidgetId }, viewId);
        }

        public void PartiallyUpdateAppWidget(int[] appWidgetIds, RemoteViews views)
        {
            if (appWidgetIds == null)
                return;
            foreach (int id in appWidgetIds)
                StandIn.WidgetHost.Update(id, views, true);
        }

        public void PartiallyUpdateAppWidget(int appWidgetId, RemoteViews views)
        {
            StandIn.WidgetHost.Update(appWidgetId, views, true);
        }

        public void UpdateAppWidget(int appWidgetId, RemoteViews views)
        {
            StandIn.WidgetHost.Update(appWidgetId, views, false);
        }

        public void UpdateAppWidget(int[] appWidgetIds, RemoteViews views)
        {
            if (appWidgetIds == null)
                return;
            foreach (int id in appWidgetIds)
                StandIn.WidgetHost.Update(id, views, false);
        }

        public void UpdateAppWidget(ComponentName provider, RemoteViews views)
        {
            foreach (int id in GetAppWidgetIds(provider))
                StandIn.WidgetHost.Update(id, views, false);
        }
    }

    [Register("android/appwidget/AppWidgetProvider", DoNotGenerateAcw = true)]
    public class AppWidgetProvider : BroadcastReceiver
    {
        public AppWidgetProvider()
        {
        }

        protected AppWidgetProvider(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnReceive(Context context, Intent intent)
        {
            switch (intent?.Action)
            {
                case AppWidgetManager.ActionAppwidgetUpdate:
                    var ids = intent.GetIntArrayExtra(AppWidgetManager.ExtraAppwidgetIds);
                    if (ids != null && ids.Length > 0)
                        OnUpdate(context, AppWidgetManager.GetInstance(context), ids);
                    break;
                case AppWidgetManager.ActionAppwidgetDeleted:
                    // Android's provider reads the single appWidgetId extra for a deletion and
                    // passes it on as a one-item array; this stub reads the appWidgetIds array
                    // instead and calls nothing when that array is absent.
                    var deleted = intent.GetIntArrayExtra(AppWidgetManager.ExtraAppwidgetIds);
                    if (deleted != null)
                        OnDeleted(context, deleted);
                    break;
                case AppWidgetManager.ActionAppwidgetEnabled:
                    OnEnabled(context);
                    break;
                case AppWidgetManager.ActionAppwidgetDisabled:
                    OnDisabled(context);
                    break;
            }
        }

        public virtual void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
        {
        }

        public virtual void OnDeleted(Context context, int[] appWidgetIds)
        {
        }

        public virtual void OnEnabled(Context context)
        {
        }

        public virtual void OnDisabled(Context context)
        {
        }
    }
}
