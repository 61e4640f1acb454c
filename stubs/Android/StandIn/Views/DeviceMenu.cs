// Stand-in menu for the device: an options/drawer menu whose items come from Resources/menu/NAME.xml (through
// MenuInflater.Inflate) or from Add; the device picks an item by its id name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;

namespace StandIn
{
    public sealed class DeviceMenu : Java.Lang.Object, IMenu
    {
        readonly List<DeviceMenuItem> items = new List<DeviceMenuItem>();

        public DeviceMenu()
        {
        }

        public IReadOnlyList<IMenuItem> Items => items.OrderBy(i => i.Order).ToList();

        public bool HasVisibleItems => items.Any(i => i.IsVisible);

        public IMenuItem Add(string title)
        {
            return Add(0, 0, 0, title);
        }

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new DeviceMenuItem(groupId, itemId, order, title);
            items.Add(item);
            return item;
        }

        public IMenuItem FindItem(int id)
        {
            return items.FirstOrDefault(i => i.ItemId == id);
        }

        /// <summary>The item whose id has this name ("action_settings"), or whose title is this text; null if none.</summary>
        public IMenuItem FindItemByIdName(string name)
        {
            return items.FirstOrDefault(i => Views.ViewIds.NameOf(i.ItemId) == name)
                ?? items.FirstOrDefault(i => string.Equals(i.Title, name, StringComparison.OrdinalIgnoreCase));
        }

        public IMenuItem GetItem(int index)
        {
            return Items[index];
        }

        public int Size() => items.Count;

        public void Clear()
        {
            items.Clear();
        }

        /// <summary>
        /// RemoveAll drops every item that has this id. Android's menu removes only the first item
        /// it finds with the id.
        /// </summary>
        public void RemoveItem(int id)
        {
            items.RemoveAll(i => i.ItemId == id);
        }

        public void SetGroupVisible(int group, bool visible)
        {
            foreach (var item in items.Where(i => i.GroupId == group))
                item.SetVisible(visible);
        }

        /// <summary>Shown items as screen lines: "MenuItem id "title"" (plus [x] when checked, disabled).</summary>
        public IEnumerable<string> Lines()
        {
            foreach (DeviceMenuItem item in Items)
            {
                if (!item.IsVisible)
                    continue;
                string line = "MenuItem";
                string id = Views.ViewIds.NameOf(item.ItemId);
                if (id != null)
                    line += " " + id;
                if (!string.IsNullOrEmpty(item.Title))
                    line += " \"" + item.Title + "\"";
                if (item.IsCheckable)
                    line += item.IsChecked ? " [x]" : " [ ]";
                if (!item.IsEnabled)
                    line += " disabled";
                yield return line;
            }
        }

        /// <summary>Adds the items of Resources/menu/NAME.xml (groups and sub-menus flattened) to a menu.</summary>
        internal static void InflateInto(Context context, int menuRes, IMenu menu)
        {
            string full = AppResources.NameOf(menuRes);
            // A resource that is not a menu, or a menu file that is missing, is skipped or logged
            // and leaves the menu unchanged. Android's MenuInflater throws
            // Resources.NotFoundException instead.
            if (full == null || !full.StartsWith("menu/", StringComparison.Ordinal))
                return;
            var root = Views.Inflater.ResourceXml("menu", full.Substring("menu/".Length));
            if (root == null)
            {
                DeviceLog.Print("MenuInflater", "no menu file for " + full);
                return;
            }
            AddItems(root, menu, 0);
        }

        static void AddItems(XElement element, IMenu menu, int groupId)
        {
            foreach (var child in element.Elements())
            {
                var attrs = new Views.XmlAttributes(child);
                switch (child.Name.LocalName)
                {
                    case "group":
                        AddItems(child, menu, attrs.Get("id") == null ? groupId : Views.ViewIds.IdOf(attrs.Get("id")));
                        break;
                    case "menu":
                        AddItems(child, menu, groupId);
                        break;
                    case "item":
                    {
                        int id = attrs.Get("id") == null ? 0 : Views.ViewIds.IdOf(attrs.Get("id"));
                        int.TryParse(attrs.Get("orderInCategory"), out int order);
                        var item = menu.Add(groupId, id, order, Views.ResourceText.Attribute(attrs.Get("title")) ?? "");
                        if (attrs.Get("visible") == "false")
                            item.SetVisible(false);
                        if (attrs.Get("enabled") == "false")
                            item.SetEnabled(false);
                        // Any checkableBehavior on the enclosing element makes the item checkable,
                        // "none" included. Android makes items checkable only for "single" or
                        // "all", and for "single" it keeps one item checked at a time, which this
                        // stub does not do.
                        if (attrs.Get("checkable") == "true" || element.Attribute(AppResources.AndroidNs + "checkableBehavior") != null)
                            item.SetCheckable(true);
                        if (attrs.Get("checked") == "true")
                            item.SetChecked(true);
                        // Items of a nested menu go straight into this same flat menu. Android
                        // instead builds a SubMenu under the item.
                        foreach (var sub in child.Elements().Where(e => e.Name.LocalName == "menu"))
                            AddItems(sub, menu, groupId);
                        break;
                    }
                }
            }
        }
    }

    public sealed class DeviceMenuItem : Java.Lang.Object, IMenuItem
    {
        internal DeviceMenuItem(int groupId, int itemId, int order, string title)
        {
            GroupId = groupId;
            ItemId = itemId;
            Order = order;
            Title = title;
        }

        public int ItemId { get; }
        public int GroupId { get; }
        public int Order { get; }
        public string Title { get; private set; }
        public Java.Lang.ICharSequence TitleFormatted => Title == null ? null : new Java.Lang.String(Title);
        public bool IsCheckable { get; private set; }
        public bool IsChecked { get; private set; }
        public bool IsEnabled { get; private set; } = true;
        public bool IsVisible { get; private set; } = true;
        public Drawable Icon { get; private set; }

        public IMenuItem SetTitle(string title)
        {
            Title = title;
            return this;
        }

        public IMenuItem SetTitle(int title)
        {
            Title = Views.ResourceText.String(title);
            return this;
        }

        public IMenuItem SetCheckable(bool checkable)
        {
            IsCheckable = checkable;
            return this;
        }

        public IMenuItem SetChecked(bool @checked)
        {
            IsChecked = @checked;
            return this;
        }

        public IMenuItem SetEnabled(bool enabled)
        {
            IsEnabled = enabled;
            return this;
        }

        public IMenuItem SetVisible(bool visible)
        {
            IsVisible = visible;
            return this;
        }

        public IMenuItem SetIcon(int iconRes)
        {
            Icon = new Views.ResourceDrawable(iconRes);
            return this;
        }

        public IMenuItem SetIcon(Drawable icon)
        {
            Icon = icon;
            return this;
        }

        public override string ToString() => Title;
    }
}
