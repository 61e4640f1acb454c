// Stand-in for Android's layout inflation: reads Resources/layout/NAME.xml from the app assembly (through
// StandIn.AppResources) and builds the views. Framework tags map to Android.Widget/Android.Views/Android.Webkit
// types, dotted tags to types found by name in the loaded assemblies (ctor (Context, IAttributeSet)); <include>,
// <merge>, <fragment>, <requestFocus>, <ViewStub>; the attributes id, text, hint, visibility, checked, enabled,
// onClick, inputType, orientation, tag, src and the layout_* sizes/margins/weight are applied, the rest ignored.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace StandIn.Views
{
    public static class Inflater
    {
        static readonly object gate = new object();
        static Dictionary<string, Type> viewTypes;
        static readonly HashSet<string> reportedMissing = new HashSet<string>();

        public static View Inflate(Context context, LayoutInflater inflater, int resource, ViewGroup root, bool attachToRoot)
        {
            var element = LayoutElement(resource);
            if (element == null)
            {
                var builtIn = FrameworkLayout(context, resource);
                if (builtIn == null)
                {
                    // Android throws Resources.NotFoundException for a layout it cannot find. This
                    // stub logs the name once and returns an empty LinearLayout.
                    ReportMissing(resource);
                    builtIn = new LinearLayout(context);
                }
                return Finish(builtIn, root, attachToRoot);
            }
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                    throw new InvalidOperationException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                AddChildren(context, inflater, element, root);
                return root;
            }
            var view = Create(context, inflater, element, root);
            if (view is ViewGroup group)
                AddChildren(context, inflater, element, group);
            return Finish(view, root, attachToRoot);
        }

        static View Finish(View view, ViewGroup root, bool attachToRoot)
        {
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        static void ReportMissing(int resource)
        {
            string name = AppResources.NameOf(resource) ?? ("0x" + resource.ToString("x"));
            lock (gate)
            {
                if (!reportedMissing.Add(name))
                    return;
            }
            DeviceLog.Print("Inflater", "no layout file for " + name + ": an empty LinearLayout stands in");
        }

        /// <summary>The root element of Resources/layout/NAME.xml (or .axml) for a layout id; null if none.</summary>
        internal static XElement LayoutElement(int resource)
        {
            string full = AppResources.NameOf(resource);
            if (full == null || !full.StartsWith("layout/", StringComparison.Ordinal))
                return null;
            return ResourceXml("layout", full.Substring("layout/".Length));
        }

        /// <summary>Resources/FOLDER/NAME.xml or .axml, matching the name without regard to case.</summary>
        internal static XElement ResourceXml(string folder, string name)
        {
            foreach (string ext in new[] { ".xml", ".axml" })
            {
                var doc = AppResources.Xml("Resources/" + folder + "/" + name + ext);
                if (doc != null)
                    return doc.Root;
            }
            var files = AppResources.Files("Resources/" + folder + "/");
            if (files != null)
            {
                foreach (string file in files)
                {
                    string bare = file.Substring(file.LastIndexOf('/') + 1);
                    int dot = bare.IndexOf('.');
                    if (dot > 0)
                        bare = bare.Substring(0, dot);
                    if (string.Equals(bare, name, StringComparison.OrdinalIgnoreCase))
                        return AppResources.Xml(file)?.Root;
                }
            }
            return null;
        }

        /// <summary>The few android.R.layout rows adapters use.</summary>
        static View FrameworkLayout(Context context, int resource)
        {
            switch (resource)
            {
                case Android.Resource.Layout.SimpleListItem1:
                case Android.Resource.Layout.SimpleSpinnerItem:
                case Android.Resource.Layout.SimpleSpinnerDropDownItem:
                case Android.Resource.Layout.SimpleDropDownItem1Line:
                case Android.Resource.Layout.SimpleExpandableListItem1:
                case Android.Resource.Layout.SelectDialogItem:
                    return new TextView(context) { Id = Android.Resource.Id.Text1 };
                case Android.Resource.Layout.SimpleListItemChecked:
                case Android.Resource.Layout.SimpleListItemSingleChoice:
                case Android.Resource.Layout.SimpleListItemMultipleChoice:
                    return new CheckedTextView(context) { Id = Android.Resource.Id.Text1 };
                // Android's simple_list_item_2 has a TwoLineListItem as its root. This stub uses a
                // vertical LinearLayout holding text1 and text2.
                case Android.Resource.Layout.SimpleListItem2:
                case Android.Resource.Layout.SimpleExpandableListItem2:
                {
                    var layout = new LinearLayout(context) { Orientation = Orientation.Vertical };
                    layout.AddView(new TextView(context) { Id = Android.Resource.Id.Text1 });
                    layout.AddView(new TextView(context) { Id = Android.Resource.Id.Text2 });
                    return layout;
                }
                case Android.Resource.Layout.ActivityListItem:
                {
                    var layout = new LinearLayout(context);
                    layout.AddView(new ImageView(context) { Id = Android.Resource.Id.Icon });
                    layout.AddView(new TextView(context) { Id = Android.Resource.Id.Text1 });
                    return layout;
                }
            }
            return null;
        }

        static void AddChildren(Context context, LayoutInflater inflater, XElement element, ViewGroup parent)
        {
            foreach (var child in element.Elements())
            {
                string tag = child.Name.LocalName;
                switch (tag)
                {
                    case "requestFocus":
                        parent.RequestFocus();
                        continue;
                    case "include":
                        Include(context, inflater, child, parent);
                        continue;
                    case "fragment":
                        Fragment(context, child, parent);
                        continue;
                    case "merge":
                        AddChildren(context, inflater, child, parent);
                        continue;
                }
                var view = Create(context, inflater, child, parent);
                // Child elements of an AdapterView are never built here. Android would try to add
                // them and fail, because AdapterView.addView throws UnsupportedOperationException.
                if (view is ViewGroup group && !(view is AdapterView))
                    AddChildren(context, inflater, child, group);
                AddTo(parent, view);
            }
        }

        static void AddTo(ViewGroup parent, View view)
        {
            // A view whose parent is an AdapterView is dropped without any error. Android's
            // AdapterView throws UnsupportedOperationException from addView.
            if (parent is AdapterView)
                return;
            parent.AddView(view, view.LayoutParameters);
        }

        static void Include(Context context, LayoutInflater inflater, XElement include, ViewGroup parent)
        {
            var attrs = new XmlAttributes(include);
            string layout = include.Attribute("layout")?.Value ?? attrs.Get("layout");
            int id = layout != null && layout.StartsWith("@android:layout/", StringComparison.Ordinal)
                ? ViewIds.Framework(typeof(Android.Resource.Layout), layout.Substring(layout.IndexOf('/') + 1))
                : AppResources.IdOfReference(layout);
            var element = LayoutElement(id);
            if (element == null)
            {
                var builtIn = FrameworkLayout(context, id);
                if (builtIn != null)
                    AddTo(parent, builtIn);
                else
                    ReportMissing(id);
                return;
            }
            if (element.Name.LocalName == "merge")
            {
                AddChildren(context, inflater, element, parent);
                return;
            }
            var view = Create(context, inflater, element, parent);
            if (view is ViewGroup group && !(view is AdapterView))
                AddChildren(context, inflater, element, group);
            // The include tag's id, visibility and layout sizes win over the included root's.
            string includeId = attrs.Get("id");
            if (includeId != null)
                view.Id = ViewIds.IdOf(includeId);
            string visibility = attrs.Get("visibility");
            if (visibility != null)
                view.Visibility = Visibility(visibility);
            if (attrs.Get("layout_width") != null && attrs.Get("layout_height") != null)
                view.LayoutParameters = LayoutParams(parent, attrs);
            AddTo(parent, view);
        }

        /// <summary>&lt;fragment android:name="T"&gt;: the fragment manager of the context (found by name:
        /// FragmentManager, or SupportFragmentManager for other fragment kinds) adds it through its internal
        /// AddFromLayout(fragment, id, tag, parent) and hands back the fragment's view, which goes in here.</summary>
        static void Fragment(Context context, XElement element, ViewGroup parent)
        {
            var attrs = new XmlAttributes(element);
            string className = attrs.Get("name") ?? element.Attribute("class")?.Value;
            int id = attrs.Get("id") != null ? ViewIds.IdOf(attrs.Get("id")) : 0;
            string tag = attrs.Get("tag");
            var type = FindType(className, null);
            if (type == null)
            {
                // A fragment class that cannot be found is logged and left out. Android throws
                // during inflation instead.
                DeviceLog.Print("Inflater", "no fragment class " + className);
                return;
            }
            object fragment = Activator.CreateInstance(type);
            bool appFragment = IsA(type, "Android.App.Fragment");
            object manager = null;
            for (object target = context; target != null && manager == null;)
            {
                var property = target.GetType().GetProperty(appFragment ? "FragmentManager" : "SupportFragmentManager", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                manager = property?.GetValue(target);
                if (manager == null)
                    target = target.GetType().GetProperty("BaseContext", BindingFlags.Public | BindingFlags.Instance)?.GetValue(target);
            }
            var add = manager?.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == "AddFromLayout" && m.GetParameters().Length == 4 && m.GetParameters()[0].ParameterType.IsInstanceOfType(fragment));
            if (add == null)
            {
                // When no manager with AddFromLayout is found, the fragment is dropped after
                // logging. Android attaches layout fragments through its own fragment manager.
                DeviceLog.Print("Inflater", "no fragment manager takes " + className + " from a layout");
                return;
            }
            View view;
            try
            {
                view = (View)add.Invoke(manager, new object[] { fragment, id, tag, parent });
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (view == null)
                return;
            if (view.Id == View.NoId && id != 0 && id != View.NoId)
                view.Id = id;
            if (view.LayoutParameters == null)
                view.LayoutParameters = LayoutParams(parent, attrs);
            if (view.Parent == null)
                AddTo(parent, view);
        }

        static bool IsA(Type type, string fullName)
        {
            for (var t = type; t != null; t = t.BaseType)
                if (t.FullName == fullName)
                    return true;
            return false;
        }

        /// <summary>Makes the view for one element and applies its attributes.</summary>
        static View Create(Context context, LayoutInflater inflater, XElement element, ViewGroup parent)
        {
            string tag = element.Name.LocalName;
            if (tag == "view")
                tag = element.Attribute("class")?.Value ?? "View";
            var attrs = new XmlAttributes(element);
            View view = null;
            var type = FindType(tag, element);
            if (type != null)
                view = Construct(type, context, attrs);
            // A tag naming no known type, or a type with no usable constructor, becomes a
            // PlainView or PlainViewGroup. Android throws InflateException when it cannot find or
            // build the class.
            if (view == null)
                view = element.HasElements ? new PlainViewGroup(context, tag) : (View)new PlainView(context, tag);
            view.SetContextInternal(context);
            Apply(view, attrs);
            if (parent != null)
                view.LayoutParameters = LayoutParams(parent, attrs);
            return view;
        }

        static View Construct(Type type, Context context, XmlAttributes attrs)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            try
            {
                var withAttrs = type.GetConstructors(flags).FirstOrDefault(c =>
                {
                    var p = c.GetParameters();
                    return p.Length == 2 && p[0].ParameterType.IsAssignableFrom(context.GetType()) && p[1].ParameterType == typeof(IAttributeSet);
                });
                if (withAttrs != null)
                    return (View)withAttrs.Invoke(new object[] { context, attrs });
                // These fallbacks also accept a (Context) or a (Context, IAttributeSet, int)
                // constructor. Android's LayoutInflater calls only the (Context, AttributeSet)
                // constructor and fails if it is missing.
                var plain = type.GetConstructors(flags).FirstOrDefault(c =>
                {
                    var p = c.GetParameters();
                    return p.Length == 1 && p[0].ParameterType.IsAssignableFrom(context.GetType());
                });
                if (plain != null)
                    return (View)plain.Invoke(new object[] { context });
                var three = type.GetConstructors(flags).FirstOrDefault(c =>
                {
                    var p = c.GetParameters();
                    return p.Length == 3 && p[0].ParameterType.IsAssignableFrom(context.GetType()) && p[1].ParameterType == typeof(IAttributeSet) && p[2].ParameterType == typeof(int);
                });
                if (three != null)
                    return (View)three.Invoke(new object[] { context, attrs, 0 });
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return null;
        }

        /// <summary>The type a layout tag names: framework short names, dotted Java/managed names, app views.</summary>
        internal static Type FindType(string tag, XElement element)
        {
            if (string.IsNullOrEmpty(tag))
                return null;
            var types = ViewTypes();
            if (!tag.Contains('.'))
            {
                foreach (string ns in new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." })
                    if (types.TryGetValue((ns + tag).ToLowerInvariant(), out var framework))
                        return framework;
                // Space is built as a plain View when no Android.Widget.Space type is loaded.
                // Android always builds android.widget.Space.
                if (tag == "Space")
                    return typeof(View);
                return null;
            }
            if (types.TryGetValue(tag.ToLowerInvariant(), out var found))
                return found;
            // md5-style Java names of managed classes: the simple name, if only one type has it.
            string simple = tag.Substring(tag.LastIndexOf('.') + 1).ToLowerInvariant();
            // A dotted name whose full name is unknown falls back to any type with the same unique
            // simple name. Android requires the exact class name.
            if (types.TryGetValue("#" + simple, out var bySimple))
                return bySimple;
            return null;
        }

        /// <summary>Every public view, fragment and other Java.Lang.Object type of the loaded assemblies by
        /// lower-cased full name, by Java name ([Register]) and by "#simple" when the simple name is unique.</summary>
        static Dictionary<string, Type> ViewTypes()
        {
            lock (gate)
            {
                var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                if (viewTypes != null && viewTypes.Count > 0 && assemblies.Length == loadedCount)
                    return viewTypes;
                loadedCount = assemblies.Length;
                var map = new Dictionary<string, Type>();
                var simpleCount = new Dictionary<string, int>();
                var candidates = new List<Type>();
                foreach (var assembly in assemblies)
                {
                    if (assembly.IsDynamic)
                        continue;
                    if (assembly != typeof(View).Assembly && !assembly.GetReferencedAssemblies().Any(n => n.Name == "Mono.Android"))
                        continue;
                    // Only the running copy of the app (each device loads its own).
                    if (AppResources.App != null && assembly != AppResources.App && assembly.FullName == AppResources.App.FullName)
                        continue;
                    Type[] all;
                    try
                    {
                        all = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        all = e.Types.Where(t => t != null).ToArray();
                    }
                    foreach (var type in all)
                        if (type.IsClass && !type.IsAbstract && typeof(Java.Lang.Object).IsAssignableFrom(type))
                            candidates.Add(type);
                }
                foreach (var type in candidates)
                {
                    string full = type.FullName.Replace('+', '.').ToLowerInvariant();
                    map.TryAdd(full, type);
                    var register = type.GetCustomAttribute<Android.Runtime.RegisterAttribute>(false);
                    if (register != null && register.Name != null)
                        map.TryAdd(register.Name.Replace('/', '.').Replace('$', '.').ToLowerInvariant(), type);
                    string simple = "#" + type.Name.ToLowerInvariant();
                    simpleCount[simple] = simpleCount.TryGetValue(simple, out int n) ? n + 1 : 1;
                }
                foreach (var type in candidates)
                {
                    string simple = "#" + type.Name.ToLowerInvariant();
                    if (simpleCount[simple] == 1)
                        map[simple] = type;
                }
                viewTypes = map;
                return map;
            }
        }

        static int loadedCount;

        static void Apply(View view, XmlAttributes attrs)
        {
            foreach (var attribute in attrs.Element.Attributes())
            {
                if (attribute.IsNamespaceDeclaration)
                    continue;
                bool android = attribute.Name.Namespace == AppResources.AndroidNs;
                if (!android && attribute.Name.Namespace != XNamespace.None)
                    continue;
                string value = attribute.Value;
                switch (attribute.Name.LocalName)
                {
                    case "id":
                        view.Id = ViewIds.IdOf(value);
                        break;
                    case "text":
                        if (view is TextView text)
                            text.Text = ResourceText.Attribute(value);
                        break;
                    case "hint":
                        if (view is TextView hinted)
                            hinted.Hint = ResourceText.Attribute(value);
                        break;
                    case "visibility":
                        view.Visibility = Visibility(value);
                        break;
                    case "checked":
                        if (view is CompoundButton button)
                            button.Checked = value == "true";
                        else if (view is CheckedTextView checkedText)
                            checkedText.Checked = value == "true";
                        break;
                    case "enabled":
                        view.Enabled = value != "false";
                        break;
                    case "clickable":
                        view.Clickable = value == "true";
                        break;
                    case "focusable":
                        view.Focusable = value == "true";
                        break;
                    case "focusableInTouchMode":
                        view.FocusableInTouchMode = value == "true";
                        break;
                    case "longClickable":
                        view.LongClickable = value == "true";
                        break;
                    case "textOn":
                        if (view is Switch onSwitch)
                            onSwitch.TextOn = ResourceText.Attribute(value);
                        else if (view is ToggleButton onToggle)
                            onToggle.TextOn = ResourceText.Attribute(value);
                        break;
                    case "textOff":
                        if (view is Switch offSwitch)
                            offSwitch.TextOff = ResourceText.Attribute(value);
                        else if (view is ToggleButton offToggle)
                            offToggle.TextOff = ResourceText.Attribute(value);
                        break;
                    case "onClick":
                        view.OnClickMethod = value;
                        view.Clickable = true;
                        break;
                    case "inputType":
                        if (view is TextView input)
                            input.InputType = InputType(value);
                        break;
                    case "password":
                        if (view is TextView password && value == "true")
                            password.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
                        break;
                    case "orientation":
                        if (view is LinearLayout linear)
                            linear.Orientation = value == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
                        break;
                    case "tag":
                        view.Tag = ResourceText.Attribute(value);
                        break;
                    case "contentDescription":
                        view.ContentDescription = ResourceText.Attribute(value);
                        break;
                    case "src":
                        if (view is ImageView image && value.StartsWith("@", StringComparison.Ordinal))
                            image.SetImageResource(AppResources.IdOfReference(value));
                        break;
                    case "layout":
                        if (view is ViewStub stub)
                            stub.LayoutResource = AppResources.IdOfReference(value);
                        break;
                    case "inflatedId":
                        if (view is ViewStub inflated)
                            inflated.InflatedId = ViewIds.IdOf(value);
                        break;
                    case "entries":
                    {
                        string name = value.Substring(value.IndexOf('/') + 1);
                        var items = AppResources.StringArray(name);
                        if (items == null)
                            break;
                        if (view is AbsSpinner spinner)
                        {
                            var adapter = new ArrayAdapter<string>(view.Context, Android.Resource.Layout.SimpleSpinnerItem, items);
                            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                            spinner.Adapter = adapter;
                        }
                        else if (view is AbsListView entriesList)
                            entriesList.Adapter = new ArrayAdapter<string>(view.Context, Android.Resource.Layout.SimpleListItem1, items);
                        break;
                    }
                    case "choiceMode":
                        if (view is AbsListView list)
                            list.ChoiceMode = value == "singleChoice" ? ChoiceMode.Single : value.StartsWith("multipleChoice", StringComparison.Ordinal) ? ChoiceMode.Multiple : ChoiceMode.None;
                        break;
                }
            }
        }

        internal static ViewStates Visibility(string value)
        {
            switch (value)
            {
                case "gone":
                    return ViewStates.Gone;
                case "invisible":
                    return ViewStates.Invisible;
                default:
                    return ViewStates.Visible;
            }
        }

        static InputTypes InputType(string value)
        {
            InputTypes result = 0;
            foreach (string part in value.Split('|'))
            {
                switch (part.Trim())
                {
                    case "text": result |= InputTypes.ClassText; break;
                    case "textPassword": result |= InputTypes.ClassText | InputTypes.TextVariationPassword; break;
                    case "textVisiblePassword": result |= InputTypes.ClassText | InputTypes.TextVariationVisiblePassword; break;
                    case "textEmailAddress": result |= InputTypes.ClassText | InputTypes.TextVariationEmailAddress; break;
                    case "textUri": result |= InputTypes.ClassText | InputTypes.TextVariationUri; break;
                    case "textPersonName": result |= InputTypes.ClassText | InputTypes.TextVariationPersonName; break;
                    case "textMultiLine": result |= InputTypes.ClassText | InputTypes.TextFlagMultiLine; break;
                    case "textCapSentences": result |= InputTypes.ClassText | InputTypes.TextFlagCapSentences; break;
                    case "textCapWords": result |= InputTypes.ClassText | InputTypes.TextFlagCapWords; break;
                    case "textNoSuggestions": result |= InputTypes.ClassText | InputTypes.TextFlagNoSuggestions; break;
                    case "number": result |= InputTypes.ClassNumber; break;
                    case "numberDecimal": result |= InputTypes.ClassNumber | InputTypes.NumberFlagDecimal; break;
                    case "numberPassword": result |= InputTypes.ClassNumber | InputTypes.NumberVariationPassword; break;
                    case "phone": result |= InputTypes.ClassPhone; break;
                    case "datetime": result |= InputTypes.ClassDatetime; break;
                }
            }
            return result;
        }

        /// <summary>Layout params of the parent's kind, from layout_width/height, margins, weight and gravity.</summary>
        internal static ViewGroup.LayoutParams LayoutParams(ViewGroup parent, XmlAttributes attrs)
        {
            int width = Screen.Pixels(attrs.Get("layout_width"), ViewGroup.LayoutParams.WrapContent);
            int height = Screen.Pixels(attrs.Get("layout_height"), ViewGroup.LayoutParams.WrapContent);
            // Only size, weight and margins are read. layout_gravity and RelativeLayout rules such
            // as layout_below are never applied, though Android sets both from the layout.
            ViewGroup.LayoutParams result;
            if (parent is LinearLayout)
            {
                var linear = new LinearLayout.LayoutParams(width, height);
                if (float.TryParse(attrs.Get("layout_weight"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float weight))
                    linear.Weight = weight;
                result = linear;
            }
            else if (parent is RelativeLayout)
                result = new RelativeLayout.LayoutParams(width, height);
            else if (parent is AbsListView)
                return new AbsListView.LayoutParams(width, height);
            else if (parent is FrameLayout)
                result = new FrameLayout.LayoutParams(width, height);
            else
                result = new ViewGroup.MarginLayoutParams(width, height);
            if (result is ViewGroup.MarginLayoutParams margins)
            {
                int all = Screen.Pixels(attrs.Get("layout_margin"), 0);
                margins.SetMargins(
                    Screen.Pixels(attrs.Get("layout_marginLeft") ?? attrs.Get("layout_marginStart"), all),
                    Screen.Pixels(attrs.Get("layout_marginTop"), all),
                    Screen.Pixels(attrs.Get("layout_marginRight") ?? attrs.Get("layout_marginEnd"), all),
                    Screen.Pixels(attrs.Get("layout_marginBottom"), all));
            }
            return result;
        }
    }
}
