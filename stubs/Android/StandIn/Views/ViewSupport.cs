// Stand-in helpers for the Android.Views/Android.Widget stand-ins: resource id names (with generated ids for
// layout ids the designer lacks), resource text, placeholder drawables, boxed items, tree walks, android:onClick
// dispatch, the screen size, the window manager service and the views an unknown layout tag becomes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace StandIn.Views
{
    /// <summary>Names of view ids: the app's designer ids, the framework's (android.R.id) and ids made for layout
    /// ids the designer lacks.</summary>
    public static class ViewIds
    {
        static readonly object gate = new object();
        static readonly Dictionary<string, int> generated = new Dictionary<string, int>();
        static readonly Dictionary<int, string> generatedNames = new Dictionary<int, string>();
        static int next = 0x7E000001;

        /// <summary>"btnSave" for an id; "text1" for android.R.id.text1; null for none.</summary>
        public static string NameOf(int id)
        {
            if (id == View.NoId || id == 0)
                return null;
            lock (gate)
            {
                if (generatedNames.TryGetValue(id, out string made))
                    return made;
            }
            string full = AppResources.NameOf(id);
            if (full == null)
                return null;
            bool framework = full.StartsWith("android:", StringComparison.Ordinal);
            int slash = full.IndexOf('/');
            string name = slash >= 0 ? full.Substring(slash + 1) : full;
            return framework ? name.ToLowerInvariant() : name;
        }

        /// <summary>The id of "@+id/x", "@id/x" or "@android:id/x"; a new stable id when the designer has none.</summary>
        public static int IdOf(string reference)
        {
            if (string.IsNullOrEmpty(reference))
                return View.NoId;
            string body = reference.TrimStart('@').TrimStart('+');
            if (body.StartsWith("android:", StringComparison.Ordinal))
            {
                string frameworkName = body.Substring(body.IndexOf('/') + 1);
                return FrameworkId(frameworkName);
            }
            int slash = body.IndexOf('/');
            string name = slash >= 0 ? body.Substring(slash + 1) : body;
            return IdOfName(name);
        }

        /// <summary>The id of an id name ("btnSave"), generated if the designer lacks it.</summary>
        public static int IdOfName(string name)
        {
            int id = AppResources.IdOf("id", name);
            if (id != 0)
                return id;
            lock (gate)
            {
                if (!generated.TryGetValue(name, out id))
                {
                    id = next++;
                    generated[name] = id;
                    generatedNames[id] = name;
                }
                return id;
            }
        }

        static int FrameworkId(string name)
        {
            int id = Framework(typeof(Android.Resource.Id), name);
            return id != 0 ? id : IdOfName("android:" + name);
        }

        /// <summary>An android.R constant by its XML name ("simple_list_item_1" → SimpleListItem1); 0 if none.</summary>
        internal static int Framework(Type kind, string name)
        {
            foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static))
                if (string.Equals(field.Name, name.Replace("_", ""), StringComparison.OrdinalIgnoreCase))
                    return (int)field.GetValue(null);
            return 0;
        }

        internal static bool Matches(View view, string idName)
        {
            string name = NameOf(view.Id);
            return name != null && string.Equals(name, idName, StringComparison.Ordinal);
        }
    }

    /// <summary>Text of string resources (the app's values, then the framework's few).</summary>
    internal static class ResourceText
    {
        public static string String(int resId)
        {
            string value = AppResources.ValueOf(resId);
            if (value != null)
                return value;
            switch (resId)
            {
                case Android.Resource.String.Ok: return "OK";
                case Android.Resource.String.Cancel: return "Cancel";
                case Android.Resource.String.Yes: return "Yes";
                case Android.Resource.String.No: return "No";
                case Android.Resource.String.Copy: return "Copy";
            }
            return "";
        }

        /// <summary>Layout attribute text: "@string/x" resolved; literal text as is (with \n and \' unescaped).</summary>
        public static string Attribute(string text)
        {
            if (text == null)
                return null;
            if (text.StartsWith("@", StringComparison.Ordinal))
            {
                if (text.StartsWith("@android:string/", StringComparison.Ordinal))
                    return ResourceText.String(ViewIds.Framework(typeof(Android.Resource.String), text.Substring(text.IndexOf('/') + 1)));
                string resolved = AppResources.Resolve(text);
                return resolved != null && !resolved.StartsWith("@", StringComparison.Ordinal) ? resolved : "";
            }
            return text.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"");
        }
    }

    /// <summary>The drawable a resource id stands for (there is no art).</summary>
    public sealed class ResourceDrawable : Drawable
    {
        public ResourceDrawable(int resId)
        {
            ResId = resId;
        }

        public int ResId { get; }

        /// <summary>The drawable of a resource: an AnimationDrawable for an animation-list XML, else a placeholder.</summary>
        public static Drawable For(int resId)
        {
            var xml = AppResources.Xml("Resources/" + AppResources.NameOf(resId) + ".xml");
            if (xml?.Root?.Name.LocalName == "animation-list")
                return new AnimationDrawable();
            return new ResourceDrawable(resId);
        }
    }

    /// <summary>A managed value handed out where Java would give an object (adapter items).</summary>
    public sealed class Boxed : Java.Lang.Object
    {
        public Boxed(object value)
        {
            Value = value;
        }

        public object Value { get; }

        public override string ToString() => Value?.ToString();
    }

    /// <summary>A TextView's text as an Editable.</summary>
    internal sealed class EditableText : Java.Lang.Object, IEditable
    {
        readonly TextView owner;

        public EditableText(TextView owner)
        {
            this.owner = owner;
        }

        public void Clear()
        {
            owner.Text = "";
        }

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
        }

        public void RemoveSpan(Java.Lang.Object what)
        {
        }

        public int GetSpanStart(Java.Lang.Object tag) => -1;

        public int GetSpanEnd(Java.Lang.Object tag) => -1;

        public int Length() => owner.Text.Length;

        public override string ToString() => owner.Text;

        public IEnumerator<char> GetEnumerator() => owner.Text.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    internal static class ViewWalk
    {
        /// <summary>Every view of the tree (real children, list rows included once built).</summary>
        public static void Each(View root, Action<View> action)
        {
            if (root == null)
                return;
            action(root);
            if (root is ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                    Each(group.GetChildAt(i), action);
        }

        public static string FirstText(View root)
        {
            string text = null;
            Each(root, v =>
            {
                if (text == null && v is TextView tv && !string.IsNullOrEmpty(tv.Text))
                    text = tv.Text;
            });
            return text;
        }
    }

    /// <summary>android:onClick="name": the [Export("name")] method (or a public method of that name taking a View)
    /// of the view's context, looking through context wrappers.</summary>
    internal static class ClickMethods
    {
        public static void Invoke(View view, string name)
        {
            object target = view.Context;
            for (int hops = 0; target != null && hops < 8; hops++)
            {
                var method = Find(target.GetType(), name);
                if (method != null)
                {
                    try
                    {
                        method.Invoke(target, new object[] { view });
                    }
                    catch (TargetInvocationException e) when (e.InnerException != null)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return;
                }
                var baseContext = target.GetType().GetProperty("BaseContext", BindingFlags.Public | BindingFlags.Instance);
                target = baseContext?.GetValue(target);
            }
            throw new InvalidOperationException("Could not find method " + name + "(View) in a parent or ancestor Context for android:onClick attribute defined on view class " + view.GetType().Name);
        }

        static MethodInfo Find(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            for (var t = type; t != null; t = t.BaseType)
            {
                foreach (var method in t.GetMethods(flags | BindingFlags.DeclaredOnly))
                {
                    var export = method.GetCustomAttribute<Java.Interop.ExportAttribute>();
                    if (export != null && export.Name == name && OneViewParameter(method))
                        return method;
                }
            }
            var plain = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == name && OneViewParameter(m));
            return plain;
        }

        static bool OneViewParameter(MethodInfo method)
        {
            var parameters = method.GetParameters();
            return parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(typeof(View));
        }
    }

    internal static class Screen
    {
        public static void Fill(DisplayMetrics metrics)
        {
            if (metrics == null)
                return;
            metrics.WidthPixels = Display.WidthPixels;
            metrics.HeightPixels = Display.HeightPixels;
            metrics.Density = Display.Density;
            metrics.ScaledDensity = Display.Density;
        }

        /// <summary>Pixels of a layout dimension ("12dp", "14sp", "3px", "match_parent"...).</summary>
        public static int Pixels(string value, int fallback)
        {
            if (string.IsNullOrEmpty(value))
                return fallback;
            switch (value)
            {
                case "match_parent":
                case "fill_parent":
                    return ViewGroup.LayoutParams.MatchParent;
                case "wrap_content":
                    return ViewGroup.LayoutParams.WrapContent;
            }
            if (value.StartsWith("@", StringComparison.Ordinal))
            {
                value = AppResources.Resolve(value);
                if (value == null || value.StartsWith("@", StringComparison.Ordinal))
                    return fallback;
            }
            string number = new string(value.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            if (!float.TryParse(number, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float amount))
                return fallback;
            string unit = value.Substring(number.Length);
            float scale = unit == "px" ? 1f : Display.Density;
            return (int)(amount * scale + 0.5f);
        }
    }

    /// <summary>The rows of an ExpandableListView as a list adapter: groups, each followed by its children when
    /// expanded.</summary>
    internal sealed class ExpandableRows : BaseAdapter
    {
        readonly ExpandableListView list;

        public ExpandableRows(ExpandableListView list)
        {
            this.list = list;
        }

        public override int Count
        {
            get
            {
                list.RebuildMap();
                return list.RowMap.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            var (group, child) = list.RowMap[position];
            var adapter = list.ExpandableListAdapter;
            return child < 0 ? adapter.GetGroup(group) : adapter.GetChild(group, child);
        }

        public override long GetItemId(int position)
        {
            var (group, child) = list.RowMap[position];
            var adapter = list.ExpandableListAdapter;
            return child < 0 ? adapter.GetGroupId(group) : adapter.GetChildId(group, child);
        }

        public override int GetItemViewType(int position)
        {
            return list.RowMap[position].Child < 0 ? 0 : 1;
        }

        public override int ViewTypeCount => 2;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var (group, child) = list.RowMap[position];
            var adapter = list.ExpandableListAdapter;
            if (child < 0)
                return adapter.GetGroupView(group, list.IsGroupExpanded(group), convertView, parent);
            bool last = child == adapter.GetChildrenCount(group) - 1;
            return adapter.GetChildView(group, child, last, convertView, parent);
        }
    }

    /// <summary>The window manager service: views added to it are kept (the device does not show them).</summary>
    public sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        readonly List<View> views = new List<View>();

        internal WindowManager(Context context)
        {
        }

        public Display DefaultDisplay { get; } = new Display();

        public void AddView(View view, ViewGroup.LayoutParams @params)
        {
            view.LayoutParameters = @params;
            views.Add(view);
        }

        public void RemoveView(View view)
        {
            views.Remove(view);
        }

        public void UpdateViewLayout(View view, ViewGroup.LayoutParams @params)
        {
            view.LayoutParameters = @params;
        }
    }

    /// <summary>A layout element's attributes, handed to view constructors.</summary>
    public sealed class XmlAttributes : Java.Lang.Object, IAttributeSet
    {
        public XmlAttributes(XElement element)
        {
            Element = element;
        }

        public XElement Element { get; }

        /// <summary>The value of android:NAME (or an unprefixed/app-prefixed NAME); null if absent.</summary>
        public string Get(string name)
        {
            var attribute = Element.Attribute(AppResources.AndroidNs + name)
                ?? Element.Attributes().FirstOrDefault(a => a.Name.LocalName == name);
            return attribute?.Value;
        }
    }

    /// <summary>A view for a layout tag no class answers.</summary>
    public sealed class PlainView : View
    {
        public PlainView(Context context, string tagName) : base(context)
        {
            TagName = tagName;
        }

        public string TagName { get; }
    }

    /// <summary>A view group for a layout tag no class answers.</summary>
    public sealed class PlainViewGroup : FrameLayout
    {
        public PlainViewGroup(Context context, string tagName) : base(context)
        {
            TagName = tagName;
        }

        public string TagName { get; }
    }
}
