// Stand-in for Mono.Android's Android.Widget.RemoteViews and RemoteViewsService: RemoteViews records the
// calls made on it (texts, visibility, click intents, list adapters) for the device's `widget` command.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    [Register("android/widget/RemoteViews", DoNotGenerateAcw = true)]
    public class RemoteViews : Java.Lang.Object, IParcelable
    {
        public RemoteViews(string packageName, int layoutId)
        {
            Package = packageName;
            LayoutId = layoutId;
        }

        public string Package { get; }

        public int LayoutId { get; }

        // What the app set, per view id, in call order.
        internal readonly Dictionary<int, string> Texts = new Dictionary<int, string>();
        internal readonly Dictionary<int, ViewStates> Visibility = new Dictionary<int, ViewStates>();
        internal readonly Dictionary<int, PendingIntent> ClickIntents = new Dictionary<int, PendingIntent>();
        internal readonly Dictionary<int, Intent> FillInIntents = new Dictionary<int, Intent>();
        internal readonly Dictionary<int, PendingIntent> Templates = new Dictionary<int, PendingIntent>();
        internal readonly Dictionary<int, Intent> RemoteAdapters = new Dictionary<int, Intent>();
        internal readonly Dictionary<int, int> EmptyViews = new Dictionary<int, int>();
        internal readonly List<int> Touched = new List<int>();

        void Touch(int viewId)
        {
            if (!Touched.Contains(viewId))
                Touched.Add(viewId);
        }

        /// <summary>Copies what another RemoteViews set (a partial update).</summary>
        internal void Merge(RemoteViews other)
        {
            foreach (var pair in other.Texts) { Texts[pair.Key] = pair.Value; Touch(pair.Key); }
            foreach (var pair in other.Visibility) { Visibility[pair.Key] = pair.Value; Touch(pair.Key); }
            foreach (var pair in other.ClickIntents) { ClickIntents[pair.Key] = pair.Value; Touch(pair.Key); }
            foreach (var pair in other.FillInIntents) { FillInIntents[pair.Key] = pair.Value; Touch(pair.Key); }
            foreach (var pair in other.Templates) { Templates[pair.Key] = pair.Value; Touch(pair.Key); }
            foreach (var pair in other.RemoteAdapters) { RemoteAdapters[pair.Key] = pair.Value; Touch(pair.Key); }
            foreach (var pair in other.EmptyViews) { EmptyViews[pair.Key] = pair.Value; Touch(pair.Key); }
        }

        public void SetEmptyView(int viewId, int emptyViewId)
        {
            EmptyViews[viewId] = emptyViewId;
            Touch(viewId);
        }

        /// <summary>
        /// The bitmap is dropped here and only the view id is marked as touched, unlike Android,
        /// which applies the image to the view. The resource, SetInt and text-colour setters below
        /// behave the same way.
        /// </summary>
        public void SetImageViewBitmap(int viewId, Android.Graphics.Bitmap bitmap)
        {
            Touch(viewId);
        }

        public void SetImageViewResource(int viewId, int srcId)
        {
            Touch(viewId);
        }

        public void SetInt(int viewId, string methodName, int value)
        {
            Touch(viewId);
        }

        public void SetOnClickFillInIntent(int viewId, Intent fillInIntent)
        {
            FillInIntents[viewId] = fillInIntent;
            Touch(viewId);
        }

        public void SetOnClickPendingIntent(int viewId, PendingIntent pendingIntent)
        {
            ClickIntents[viewId] = pendingIntent;
            Touch(viewId);
        }

        public void SetPendingIntentTemplate(int viewId, PendingIntent pendingIntentTemplate)
        {
            Templates[viewId] = pendingIntentTemplate;
            Touch(viewId);
        }

        public void SetRemoteAdapter(int viewId, Intent intent)
        {
            RemoteAdapters[viewId] = intent;
            Touch(viewId);
        }

        public void SetRemoteAdapter(int appWidgetId, int viewId, Intent intent)
        {
            SetRemoteAdapter(viewId, intent);
        }

        public void SetTextColor(int viewId, Android.Graphics.Color color)
        {
            Touch(viewId);
        }

        public void SetTextViewText(int viewId, string text)
        {
            Texts[viewId] = text;
            Touch(viewId);
        }

        public void SetTextViewText(int viewId, Java.Lang.ICharSequence text)
        {
            SetTextViewText(viewId, text?.ToString());
        }

        public void SetViewVisibility(int viewId, ViewStates visibility)
        {
            Visibility[viewId] = visibility;
            Touch(viewId);
        }
    }

    [Register("android/widget/RemoteViewsService", DoNotGenerateAcw = true)]
    public abstract class RemoteViewsService : Service
    {
        protected RemoteViewsService()
        {
        }

        protected RemoteViewsService(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract IRemoteViewsFactory OnGetViewFactory(Intent intent);

        /// <summary>
        /// Always null in this stub, unlike Android, which returns a binder that serves the factory
        /// from OnGetViewFactory.
        /// </summary>
        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        [Register("android/widget/RemoteViewsService$RemoteViewsFactory", "", "Android.Widget.RemoteViewsService/IRemoteViewsFactoryInvoker")]
        public interface IRemoteViewsFactory : IJavaObject
        {
            int Count { get; }

            bool HasStableIds { get; }

            RemoteViews LoadingView { get; }

            int ViewTypeCount { get; }

            long GetItemId(int position);

            RemoteViews GetViewAt(int position);

            void OnCreate();

            void OnDataSetChanged();

            void OnDestroy();
        }
    }
}
