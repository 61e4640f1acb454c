// Stand-in device side of the views: prints a view tree as the device's screen lines, finds views by id name (list
// rows included) and acts on them as a finger would (tap, long tap, typing, keyboard actions, checking, list items,
// swipes through real MotionEvents). Also the shown-toast list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace StandIn
{
    public static class ViewDriver
    {
        /// <summary>One line per shown view with an id or text: Type id "text" [x] (hint) disabled; list rows are
        /// built from the adapter and indented under the list, each row's first line marked "- ".</summary>
        public static void Dump(View root, TextWriter w, string indent)
        {
            if (root == null || w == null)
                return;
            foreach (var line in Lines(root))
                w.WriteLine(indent + line);
        }

        static List<string> Lines(View root)
        {
            var lines = new List<string>();
            Collect(root, lines);
            return lines;
        }

        static void Collect(View view, List<string> lines)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
                return;
            string line = Line(view);
            if (line != null)
                lines.Add(line);
            if (!(view is ViewGroup group))
                return;
            var rows = RowsOf(group);
            if (rows != null)
            {
                if (line == null)
                    lines.Add(TypeName(view));
                foreach (var row in rows)
                {
                    var rowLines = new List<string>();
                    Collect(row, rowLines);
                    if (rowLines.Count == 0)
                        rowLines.Add(TypeName(row));
                    for (int i = 0; i < rowLines.Count; i++)
                        lines.Add((i == 0 ? "  - " : "    ") + rowLines[i]);
                }
                return;
            }
            foreach (var child in group.ShownChildren.ToList())
                Collect(child, lines);
        }

        /// <summary>The rows a list shows (adapter views), or null for other groups.</summary>
        static IReadOnlyList<View> RowsOf(ViewGroup group)
        {
            return group.DeviceRows;
        }

        static string TypeName(View view)
        {
            if (view is Views.PlainView plain)
                return plain.TagName.Substring(plain.TagName.LastIndexOf('.') + 1);
            if (view is Views.PlainViewGroup plainGroup)
                return plainGroup.TagName.Substring(plainGroup.TagName.LastIndexOf('.') + 1);
            return view.GetType().Name;
        }

        static string Line(View view)
        {
            if (view.HiddenFromScreen)
                return null;
            string id = Views.ViewIds.NameOf(view.Id);
            string text = null;
            string hint = null;
            string check = null;
            if (view is TextView tv)
            {
                text = tv.Text;
                if (string.IsNullOrEmpty(text))
                {
                    text = null;
                    hint = string.IsNullOrEmpty(tv.Hint) ? null : tv.Hint;
                }
            }
            else if (view is DatePicker date)
                text = date.Year.ToString("0000") + "-" + (date.Month + 1).ToString("00") + "-" + date.DayOfMonth.ToString("00");
            else if (view is TimePicker time)
                text = time.Hour.ToString("00") + ":" + time.Minute.ToString("00");
            else if (view is NumberPicker number)
                text = number.Value.ToString();
            else if (view is SeekBar seek)
                text = seek.Progress + "/" + seek.Max;
            else if (view is Android.Webkit.WebView web)
                text = web.Url;
            if (view is CompoundButton button)
                check = button.Checked ? "[x]" : "[ ]";
            else if (view is CheckedTextView checkedText)
                check = checkedText.Checked ? "[x]" : "[ ]";
            else if (IsCheckedRow(view, out bool on))
                check = on ? "[x]" : "[ ]";
            if (id == null && text == null && hint == null && check == null)
                return null;
            var line = new System.Text.StringBuilder(TypeName(view));
            if (id != null)
                line.Append(' ').Append(id);
            if (text != null)
                line.Append(" \"").Append(Escape(text)).Append('"');
            if (check != null)
                line.Append(' ').Append(check);
            if (hint != null)
                line.Append(" (").Append(Escape(hint)).Append(')');
            if (!view.Enabled)
                line.Append(" disabled");
            return line.ToString();
        }

        static bool IsCheckedRow(View view, out bool on)
        {
            on = false;
            if (view.Parent is AbsListView list && list.ChoiceMode != ChoiceMode.None)
            {
                int position = list.GetPositionForView(view);
                if (position >= 0)
                {
                    on = list.IsItemChecked(position);
                    return on;
                }
            }
            return false;
        }

        static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n");
        }

        /// <summary>The nth (1-based) shown view whose id name is idName (a view with no id: its text or hint) that can take
        /// the device command, in screen order, list rows included.</summary>
        public static View Find(View root, string idName, int n, string command)
        {
            int seen = 0;
            View found = null;
            Walk(root, view =>
            {
                bool named = Views.ViewIds.Matches(view, idName) || (Views.ViewIds.NameOf(view.Id) == null && view is TextView field && (field.Text == idName || field.Hint == idName));
                if (found == null && named && Takes(view, command) && ++seen == n)
                    found = view;
            });
            return found;
        }

        /// <summary>Text and values go to fields, pickers and bars, keys to fields, check to buttons and rows, item to lists,
        /// drag to draggable lists; any view takes a tap or a swipe.</summary>
        static bool Takes(View view, string command)
        {
            switch (command)
            {
                case "type":
                    return view is TextView || view is DatePicker || view is TimePicker || view is NumberPicker || view is ProgressBar;
                case "key":
                    return view is TextView;
                case "check":
                    return view is CompoundButton || view is CheckedTextView || RowOwner(view, out _, out _, out _);
                case "item":
                    return view is ViewGroup group && group.DeviceRows != null;
                case "drag":
                    return view is IDeviceDraggable;
                default:
                    return true;
            }
        }

        /// <summary>Every shown view in screen order (list rows built from their adapters).</summary>
        internal static void Walk(View view, Action<View> action)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
                return;
            action(view);
            if (view is ViewGroup group)
            {
                var children = RowsOf(group) ?? group.ShownChildren.ToList();
                foreach (var child in children.ToList())
                    Walk(child, action);
            }
        }

        /// <summary>A tap: down and up through the touch path (so touch listeners and OnTouchEvent see it and a
        /// clickable view clicks); a tap inside a list row that nothing in the row takes is the list's item click.</summary>
        public static void Tap(View view)
        {
            if (view == null)
                throw new ArgumentNullException(nameof(view));
            // Rows of list-like groups that are not adapter views (they have no touch handling here).
            if (!HandlesClick(view) && RowOwner(view, out var list, out int position, out var row) && !(list is AdapterView))
            {
                if (list.DeviceItemClick(position, row))
                    return;
            }
            long down = Now();
            Gesture(view, new[]
            {
                MotionEvent.Obtain(down, down, MotionEventActions.Down, MidX(view), MidY(view), MetaKeyStates.None),
                MotionEvent.Obtain(down, down + 60, MotionEventActions.Up, MidX(view), MidY(view), MetaKeyStates.None),
            });
        }

        static float MidX(View view) => view.Width > 0 ? view.Width / 2f : 10f;

        static float MidY(View view) => view.Height > 0 ? view.Height / 2f : 10f;

        static bool HandlesClick(View view)
        {
            return view.HasOnClickListeners || view.OnClickMethod != null || view is CompoundButton || view.HasTouchListeners;
        }

        /// <summary>The list (adapter view or other row-showing group) whose row holds the view.</summary>
        static bool RowOwner(View view, out ViewGroup list, out int position, out View row)
        {
            for (var current = view; current != null; current = current.Parent as View)
            {
                if (current.Parent is ViewGroup parent)
                {
                    var rows = parent.DeviceRows;
                    if (rows != null)
                    {
                        int index = IndexOf(rows, current);
                        if (index >= 0)
                        {
                            list = parent;
                            position = index;
                            row = current;
                            return true;
                        }
                    }
                }
            }
            list = null;
            position = -1;
            row = null;
            return false;
        }

        static int IndexOf(IReadOnlyList<View> rows, View view)
        {
            for (int i = 0; i < rows.Count; i++)
                if (rows[i] == view)
                    return i;
            return -1;
        }

        public static void LongTap(View view)
        {
            if (view == null)
                throw new ArgumentNullException(nameof(view));
            if (!(view.LongClickable || view.HasLongClickListeners) && RowOwner(view, out var list, out int position, out var row) && list is AdapterView adapterView)
            {
                adapterView.PerformItemLongClick(row, position, adapterView.GetItemIdAtPosition(position));
                return;
            }
            view.PerformLongClick();
        }

        /// <summary>Types text into a text field: focus, then the whole text replaced (text-changed events raised).</summary>
        public static void Type(View view, string text)
        {
            // Pickers and bars take their value as text: "2024-05-31", "14:30", "7".
            switch (view)
            {
                case DatePicker date:
                {
                    if (!DateTime.TryParseExact(text.Trim(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var parsed))
                        throw new DeviceError("a date is yyyy-MM-dd: " + text);
                    date.UpdateDate(parsed.Year, parsed.Month - 1, parsed.Day);
                    return;
                }
                case TimePicker time:
                {
                    if (!TimeSpan.TryParseExact(text.Trim(), "h\\:mm", System.Globalization.CultureInfo.InvariantCulture, out var parsed))
                        throw new DeviceError("a time is HH:mm: " + text);
                    time.Hour = parsed.Hours;
                    time.Minute = parsed.Minutes;
                    return;
                }
                case NumberPicker number:
                    number.Value = Device.Number(text.Trim(), "the value");
                    return;
                case ProgressBar bar:
                    bar.SetProgressFromUser(Device.Number(text.Trim(), "the value"));
                    return;
            }
            if (!(view is TextView field))
                throw new InvalidOperationException(view?.GetType().Name + " takes no text");
            field.RequestFocus();
            field.Text = text ?? "";
            if (field is EditText edit)
                edit.SetSelection(field.Text.Length);
        }

        /// <summary>The keyboard's action key: done, next, go, search, send, previous.</summary>
        public static void Key(View view, string action)
        {
            if (!(view is TextView field))
                throw new InvalidOperationException(view?.GetType().Name + " has no keyboard");
            ImeAction code;
            switch ((action ?? "").ToLowerInvariant())
            {
                case "done": code = ImeAction.Done; break;
                case "next": code = ImeAction.Next; break;
                case "go": code = ImeAction.Go; break;
                case "search": code = ImeAction.Search; break;
                case "send": code = ImeAction.Send; break;
                case "previous": code = ImeAction.Previous; break;
                default: throw new DeviceError("unknown key action " + action);
            }
            field.OnEditorAction(code);
        }

        /// <summary>Checks or unchecks as a tap would (only when the state differs).</summary>
        public static void Check(View view, bool on)
        {
            if (view is CompoundButton button)
            {
                if (button.Checked != on)
                {
                    if (button is RadioButton && !on)
                        button.Checked = false;
                    else
                        Tap(button);
                }
                return;
            }
            if (view is CheckedTextView checkedText && !RowOwner(view, out _, out _, out _))
            {
                if (checkedText.Checked != on)
                {
                    checkedText.Toggle();
                    checkedText.PerformClick();
                }
                return;
            }
            if (RowOwner(view, out var list, out int position, out var row))
            {
                if (list is AbsListView abs && abs.IsItemChecked(position) == on)
                    return;
                list.DeviceItemClick(position, row);
                return;
            }
            throw new InvalidOperationException(view?.GetType().Name + " cannot be checked");
        }

        /// <summary>Item n (0-based, as Android positions) of a list: its item click (a spinner selects it).</summary>
        public static void Item(View list, int n)
        {
            if (!(list is ViewGroup group) || group.DeviceRows == null)
                throw new InvalidOperationException(list?.GetType().Name + " is not a list");
            var rows = group.DeviceRows;
            if (list is AbsSpinner spinner)
            {
                if (n < 0 || n >= spinner.Count)
                    throw new DeviceError("no item " + n);
                spinner.SetSelection(n);
                return;
            }
            if (n < 0 || n >= rows.Count)
                throw new DeviceError("no row " + n + " (" + rows.Count + " rows)");
            group.DeviceItemClick(n, rows[n]);
        }

        /// <summary>A horizontal swipe: down, five moves and up, 100 ms in all, through the touch path.</summary>
        public static void Swipe(View view, bool left)
        {
            if (view == null)
                throw new ArgumentNullException(nameof(view));
            float startX = left ? 800 : 200;
            float endX = left ? 200 : 800;
            float y = MidY(view);
            long down = Now();
            var events = new List<MotionEvent> { MotionEvent.Obtain(down, down, MotionEventActions.Down, startX, y, MetaKeyStates.None) };
            for (int i = 1; i <= 5; i++)
            {
                float x = startX + (endX - startX) * i / 5f;
                events.Add(MotionEvent.Obtain(down, down + i * 16, MotionEventActions.Move, x, y, MetaKeyStates.None));
            }
            events.Add(MotionEvent.Obtain(down, down + 100, MotionEventActions.Up, endX, y, MetaKeyStates.None));
            Gesture(view, events);
        }

        /// <summary>Delivers a gesture as Android does along the path root → view: each ancestor may intercept
        /// (then it takes the rest); the view's touch listener and OnTouchEvent get it; if the view does not take
        /// the down, the ancestors are offered it from the nearest up.</summary>
        static void Gesture(View target, IList<MotionEvent> events)
        {
            var path = new List<View>();
            for (var v = target; v != null; v = v.Parent as View)
                path.Insert(0, v);
            // The hit test: a list learns which of its rows is under the finger.
            for (int i = 0; i < path.Count - 1; i++)
                if (path[i] is AbsListView touchedList)
                    touchedList.TouchedRow = path[i + 1];
            View handler = null;
            foreach (var raw in events)
            {
                // Each view gets the event in its own coordinates (the stand-in's positions: GetX/GetY).
                Func<View, MotionEvent> at = v => Local(raw, target, v);
                if (handler == null)
                {
                    for (int i = 0; i < path.Count - 1 && handler == null; i++)
                    {
                        if (path[i] is ViewGroup group && group.OnInterceptTouchEvent(at(group)))
                        {
                            handler = group;
                            group.DispatchToSelf(at(group));
                        }
                    }
                    if (handler != null)
                        continue;
                    for (int i = path.Count - 1; i >= 0 && handler == null; i--)
                        if (path[i].DispatchToSelf(at(path[i])))
                            handler = path[i];
                    if (handler == null)
                        return;
                    continue;
                }
                int h = path.IndexOf(handler);
                bool intercepted = false;
                for (int i = 0; i < h && !intercepted; i++)
                {
                    if (path[i] is ViewGroup group && group.OnInterceptTouchEvent(at(group)))
                    {
                        // The old handler gets a cancel; the group takes the rest of the gesture.
                        var cancel = at(handler);
                        cancel.Action = MotionEventActions.Cancel;
                        handler.DispatchToSelf(cancel);
                        handler = group;
                        intercepted = true;
                    }
                }
                if (!intercepted)
                    handler.DispatchToSelf(at(handler));
            }
        }

        /// <summary>An event made in the target's coordinates, moved into an ancestor's (or the target's own).</summary>
        static MotionEvent Local(MotionEvent e, View target, View view)
        {
            float dx = 0, dy = 0;
            for (var v = target; v != null && v != view; v = v.Parent as View)
            {
                dx += v.GetX();
                dy += v.GetY();
            }
            var local = MotionEvent.Obtain(e);
            local.OffsetLocation(dx, dy);
            float sx = 0, sy = 0;
            for (var v = target; v != null; v = v.Parent as View)
            {
                sx += v.GetX();
                sy += v.GetY();
            }
            local.SetRaw(e.GetX() + sx, e.GetY() + sy);
            return local;
        }

        static long Now() => Environment.TickCount64;
    }

    /// <summary>Texts of shown toasts, until the device takes them.</summary>
    public static class Toasts
    {
        static readonly List<string> shown = new List<string>();

        public static void Add(string text)
        {
            lock (shown)
                shown.Add(text ?? "");
        }

        public static IList<string> Take()
        {
            lock (shown)
            {
                var result = shown.ToList();
                shown.Clear();
                return result;
            }
        }
    }
}
