// Stand-in for the phone launcher's side of home-screen widgets: installs the app's AppWidgetProvider,
// keeps the RemoteViews it sends, asks the RemoteViewsService factory for list rows and sends click intents.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Widget;

namespace StandIn
{
    internal static class WidgetHost
    {
        sealed class Installed
        {
            public int Id;
            public Type Provider;
            public RemoteViews Views;
            public readonly Dictionary<int, RemoteViewsService.IRemoteViewsFactory> Factories = new Dictionary<int, RemoteViewsService.IRemoteViewsFactory>();
            public readonly HashSet<int> Dirty = new HashSet<int>();
            public readonly Dictionary<int, List<RemoteViews>> Rows = new Dictionary<int, List<RemoteViews>>();
        }

        static readonly List<Installed> widgets = new List<Installed>();

        internal static void Reset()
        {
            lock (widgets)
                widgets.Clear();
        }

        internal static int[] IdsFor(ComponentName provider)
        {
            lock (widgets)
            {
                return widgets.Where(w => provider == null || w.Provider == provider.ManagedType || w.Provider.FullName == provider.ClassName || w.Provider.Name == provider.ClassName)
                    .Select(w => w.Id).ToArray();
            }
        }

        internal static void Update(int id, RemoteViews views, bool partial)
        {
            if (views == null)
                return;
            lock (widgets)
            {
                var widget = widgets.FirstOrDefault(w => w.Id == id);
                if (widget == null)
                    return;
                if (partial && widget.Views != null)
                {
                    widget.Views.Merge(views);
                }
                else
                {
                    widget.Views = views;
                }
                foreach (var key in views.RemoteAdapters.Keys)
                    widget.Dirty.Add(key);
            }
        }

        internal static void DataChanged(int[] ids, int viewId)
        {
            if (ids == null)
                return;
            lock (widgets)
            {
                foreach (var widget in widgets.Where(w => ids.Contains(w.Id)))
                    widget.Dirty.Add(viewId);
            }
        }

        /// <summary>Installs the app's widget once (APPWIDGET_ENABLED, APPWIDGET_UPDATE); false if the app has none.</summary>
        internal static bool EnsureInstalled()
        {
            lock (widgets)
            {
                if (widgets.Count > 0)
                    return true;
            }
            var provider = AppHost.AppTypes.FirstOrDefault(t => typeof(AppWidgetProvider).IsAssignableFrom(t) && !t.IsAbstract);
            if (provider == null)
                return false;
            lock (widgets)
                widgets.Add(new Installed { Id = 1, Provider = provider });
            var component = new ComponentName(DevicePackageManager.Instance.Package, provider.FullName) { ManagedType = provider };
            var enabled = new Intent(AppWidgetManager.ActionAppwidgetEnabled).SetComponent(component);
            AppHost.Deliver(enabled);
            var update = new Intent(AppWidgetManager.ActionAppwidgetUpdate).SetComponent(component);
            update.PutExtra(AppWidgetManager.ExtraAppwidgetIds, new[] { 1 });
            AppHost.Deliver(update);
            return true;
        }

        static RemoteViewsService.IRemoteViewsFactory Factory(Installed widget, int viewId, Intent intent)
        {
            if (widget.Factories.TryGetValue(viewId, out var factory))
                return factory;
            var type = intent?.Component?.ManagedType ?? AppHost.FindAppType(intent?.Component?.ClassName, typeof(RemoteViewsService));
            if (type == null)
                return null;
            var service = AppHost.ServiceInstance(type) as RemoteViewsService;
            if (service == null)
                return null;
            factory = service.OnGetViewFactory(intent);
            if (factory == null)
                return null;
            factory.OnCreate();
            widget.Factories[viewId] = factory;
            widget.Dirty.Add(viewId);
            return factory;
        }

        static List<RemoteViews> Rows(Installed widget, int viewId, Intent intent)
        {
            var factory = Factory(widget, viewId, intent);
            if (factory == null)
                return new List<RemoteViews>();
            // The factory's OnDataSetChanged runs only when rows are read here, by Screen or Tap,
            // after DataChanged or Update has marked the list. The real host instead calls it soon
            // after the data-changed notification.
            if (widget.Dirty.Remove(viewId) || !widget.Rows.ContainsKey(viewId))
            {
                factory.OnDataSetChanged();
                var rows = new List<RemoteViews>();
                int count = factory.Count;
                for (int i = 0; i < count; i++)
                    rows.Add(factory.GetViewAt(i));
                widget.Rows[viewId] = rows;
            }
            return widget.Rows[viewId];
        }

        static string Name(int id)
        {
            string name = AppResources.NameOf(id);
            if (name == null)
                return "0x" + id.ToString("x");
            return name.Substring(name.IndexOf('/') + 1);
        }

        static bool Shown(RemoteViews views, int id) => !views.Visibility.TryGetValue(id, out var visibility) || visibility == Android.Views.ViewStates.Visible;

        static void Describe(RemoteViews views, StringBuilder text, string indent)
        {
            foreach (int id in views.Touched)
            {
                if (!Shown(views, id))
                    continue;
                if (views.RemoteAdapters.ContainsKey(id))
                    continue;
                var line = new StringBuilder(indent);
                line.Append(views.Texts.ContainsKey(id) ? "TextView " : "View ").Append(Name(id));
                if (views.Texts.TryGetValue(id, out string value))
                    line.Append(" \"").Append(value).Append('"');
                if (views.ClickIntents.ContainsKey(id) || views.FillInIntents.ContainsKey(id))
                    line.Append(" (click)");
                text.Append(line).Append('\n');
            }
        }

        /// <summary>The widget as the launcher shows it (the device's `widget` command).</summary>
        internal static string Screen()
        {
            var text = new StringBuilder();
            List<Installed> list;
            lock (widgets)
                list = widgets.ToList();
            foreach (var widget in list)
            {
                text.Append("== widget ").Append(widget.Provider.Name).Append(" ==\n");
                if (widget.Views == null)
                {
                    text.Append("  (no views)\n");
                    continue;
                }
                Describe(widget.Views, text, "  ");
                foreach (var pair in widget.Views.RemoteAdapters)
                {
                    if (!Shown(widget.Views, pair.Key))
                        continue;
                    var rows = Rows(widget, pair.Key, pair.Value);
                    text.Append("  List ").Append(Name(pair.Key)).Append(" (").Append(rows.Count).Append(" rows)\n");
                    if (rows.Count == 0 && widget.Views.EmptyViews.TryGetValue(pair.Key, out int empty))
                        text.Append("    (empty: ").Append(Name(empty)).Append(")\n");
                    for (int i = 0; i < rows.Count; i++)
                    {
                        text.Append("    row ").Append(i + 1).Append('\n');
                        if (rows[i] != null)
                            Describe(rows[i], text, "      ");
                    }
                }
            }
            return text.ToString();
        }

        /// <summary>Taps the Nth shown widget view with that id name (hidden ones are not counted): its pending intent, or a row's fill-in intent.</summary>
        internal static bool Tap(string idName, int n)
        {
            List<Installed> list;
            lock (widgets)
                list = widgets.ToList();
            int seen = 0;
            foreach (var widget in list)
            {
                if (widget.Views == null)
                    continue;
                foreach (var pair in widget.Views.ClickIntents)
                {
                    if (Name(pair.Key) == idName && Shown(widget.Views, pair.Key) && ++seen == n)
                    {
                        AppHost.SendPending(pair.Value, null);
                        return true;
                    }
                }
                foreach (var adapter in widget.Views.RemoteAdapters.Where(a => Shown(widget.Views, a.Key)))
                {
                    var rows = Rows(widget, adapter.Key, adapter.Value);
                    foreach (var row in rows)
                    {
                        if (row == null)
                            continue;
                        foreach (var fill in row.FillInIntents)
                        {
                            if (Name(fill.Key) == idName && Shown(row, fill.Key) && ++seen == n)
                            {
                                if (widget.Views.Templates.TryGetValue(adapter.Key, out var template))
                                    AppHost.SendPending(template, fill.Value);
                                return true;
                            }
                        }
                        foreach (var click in row.ClickIntents)
                        {
                            if (Name(click.Key) == idName && Shown(row, click.Key) && ++seen == n)
                            {
                                AppHost.SendPending(click.Value, null);
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
    }
}
