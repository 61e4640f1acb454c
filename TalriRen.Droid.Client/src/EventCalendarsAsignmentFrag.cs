/*
 * Lets the user pick which calendar an event belongs to, and lets the user choose which device
 * calendars are hidden and which one is the default. Both screens read the same "Preferences"
 * shared-preferences file, where "HiddenCalendarsIds" holds a JSON list of calendar IDs and
 * "DefaultCalendarId" holds a single ID. The fragment drops read-only and hidden calendars from
 * its list and writes the tapped calendar's ID straight into the event instance, and its adapter
 * marks the row whose ID matches. The dialog edits its own in-memory copies of the hidden list and
 * the default ID through taps and long taps, and writes them back only when it stops, so the
 * fragment picks up changes the next time its view is created.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using TalriRen.Core;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Droid.Client.Utilities.CustomViews;
using Newtonsoft.Json;
using System.Linq;
using Android.Graphics;
using Android.Content;

namespace TalriRen.Droid.Client
{
	/// <summary>
	/// The chosen calendar is written onto the event instance passed in, so the caller sees it
	/// through that shared object rather than through a return value.
	/// </summary>
	public class EventCalendarsAsignmentFrag : Android.App.Fragment
	{
		ListView calendarsListView;
		OBVANEX_EventInstance eventInstance;
		CalendarManager calManager;

		public EventCalendarsAsignmentFrag(OBVANEX_EventInstance eventInstance, CalendarManager calManager)
		{
			this.eventInstance = eventInstance;
			this.calManager = calManager;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.EventCalendarsAssignment, container, false);
			// For read-only events the whole view group is passed to EnableDisableViewGroup with
			// false; the adapter and the click handler are still attached afterwards.
			if (eventInstance.IsReadOnly)
			{
				view.SetBackgroundResource(Resource.Color.btnEnabledColor);
				Utilities.CustomViews.ScreenServices.EnableDisableViewGroup((view as ViewGroup), false);
			}
			calendarsListView = view.FindViewById<ListView>(Resource.Id.calendarsListView);

			var calendars = calManager.Calendars;
			var sharedPreferences = Activity.GetSharedPreferences("Preferences", FileCreationMode.Private);
			// Starts empty so that nothing is hidden when the key has never been saved; when it
			// exists the stored JSON array replaces it, e.g. "[3,7]" hides calendars 3 and 7.
			List<long> hiddenCalendarIds = new List<long>();

			String hiddenIdsArrayString = sharedPreferences.GetString("HiddenCalendarsIds", null);
			if (hiddenIdsArrayString != null)
			{
				hiddenCalendarIds = JsonConvert.DeserializeObject<List<long>>(hiddenIdsArrayString);
			}

			// Only writable, non-hidden calendars are offered, and ToList builds a new filtered
			// list, so adapter positions do not line up with positions in calManager.Calendars.
			CalendarsArrayAdapter adapter = new CalendarsArrayAdapter(Activity, calendars.Where(c => !c.IsReadonly() && !hiddenCalendarIds.Contains(c.ID)).ToList<CalendarEntity>(), eventInstance);
			calendarsListView.Adapter = adapter;
			// The tap stores the calendar ID on the event, then NotifyDataSetChanged redraws the
			// rows so the check mark moves, because GetView compares every row against that field.
			calendarsListView.ItemClick += delegate(object sender, AdapterView.ItemClickEventArgs e)
			{
				CalendarEntity item = adapter.GetItem(e.Position);
				eventInstance.CalendarId = item.ID;
				adapter.NotifyDataSetChanged();
			};
			return view;
		}

		/// <summary>
		/// Row check state is worked out on each draw from the event's CalendarId rather than
		/// stored per row; resource id 0 is passed to the base because GetView inflates its own
		/// rows.
		/// </summary>
		class CalendarsArrayAdapter : ArrayAdapter<CalendarEntity>
		{
			readonly OBVANEX_EventInstance eventInstance;
			public CalendarsArrayAdapter(Context context, IList<CalendarEntity> calendars, OBVANEX_EventInstance eventInstance)
				: base(context, 0, calendars)
			{
				this.eventInstance = eventInstance;
			}

			public override View GetView(int position, View convertView, ViewGroup parent)
			{
				// Rows are recycled, so visibility is set on every call; otherwise a reused row
				// could keep a check mark from an earlier calendar.
				if (convertView == null)
					convertView = LayoutInflater.FromContext(Context).Inflate(Resource.Layout.EventCalendarsAssignmentItem, parent, false);

				var textView = convertView.FindViewById<TextView>(Resource.Id.txtCalendarTitle);
				var imgChecked = convertView.FindViewById(Resource.Id.imgChecked);

				var calendar = GetItem(position);
				imgChecked.Visibility = calendar.ID == eventInstance.CalendarId ? ViewStates.Visible : ViewStates.Invisible;

				textView.Text = calendar.DisplayName;
				textView.Typeface = TypeFaceProvider.Helvetica(Context, TypefaceStyle.Normal);

				return convertView;
			}
		}
	}

	/// <summary>
	/// Dialog over the full device calendar list it is given; a tap toggles a calendar's hidden
	/// state and a long tap makes it the default.
	/// </summary>
	public class DefaultVisibleCalendarsDialog : Dialog
	{
		public DefaultVisibleCalendarsDialog(Context context, List<CalendarEntity> deviceCalendars)
			: base(context, Resource.Style.DefaultCalendarsDialog)
		{
			this.deviceCalendars = deviceCalendars;
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.DefaultVisibleCalendarsDialog);
			// The platform title view may be absent for this style, hence the null check before
			// centring it.
			var title = FindViewById<TextView>(Android.Resource.Id.Title);
			if (title != null)
				title.Gravity = GravityFlags.Center;
			
			var txtTitle = FindViewById<TextView>(Resource.Id.txtTitle);
			txtTitle.Typeface = TypeFaceProvider.Helvetica(Context, TypefaceStyle.Normal);
			txtTitle.SetTextColor(Context.Resources.GetColor(Resource.Color.eventDescriptionTextColor));
			var calendarsListView = FindViewById<ListView>(Resource.Id.calendarsListView);			
			var sharedPreferences = Context.GetSharedPreferences ("Preferences", FileCreationMode.Private);
			String hiddenIdsArrayString = sharedPreferences.GetString("HiddenCalendarsIds", null);
			// Same storage format and fallback as the fragment: a missing key means no calendars
			// are hidden.
			hiddenCalendarsIds = new List<long>();
			if (hiddenIdsArrayString != null)
			{
				hiddenCalendarsIds = JsonConvert.DeserializeObject<List<long>>(hiddenIdsArrayString);
			}
			// -1 when nothing was saved, which matches no calendar ID, so no row shows the Default
			// label.
			defaultCalendarId = sharedPreferences.GetLong ("DefaultCalendarId", -1);

			Android.Util.Log.Info ("Default Calendar", "****Loading****");
			Android.Util.Log.Info ("Default Calendar", "id from shared prefs: " + defaultCalendarId);
			Android.Util.Log.Info ("Default Calendar", "hidden calendars:");
			foreach (var i in hiddenCalendarsIds)
			{
				Android.Util.Log.Info ("Default Calendar", i.ToString ());
			}
			
			var adapter = new DefaultVisibleCalendarsAdapter(Context, deviceCalendars, this);
			calendarsListView.Adapter = adapter;

			var btnDone = FindViewById<Button> (Resource.Id.btnDone);
			btnDone.Typeface = TypeFaceProvider.Helvetica (Context, TypefaceStyle.Normal);
			btnDone.Click += delegate {
				Dismiss();
			};

			// e.Id is the calendar ID, supplied by the adapter's GetItemId override, not the row
			// position; the default calendar cannot be hidden, so tapping it does nothing.
			calendarsListView.ItemClick += delegate(object sender, AdapterView.ItemClickEventArgs e) 
			{				
				if (e.Id == defaultCalendarId) 
				{
					return;
				}
				if (hiddenCalendarsIds.Contains(e.Id))
					hiddenCalendarsIds.Remove(e.Id);
				else
					hiddenCalendarsIds.Add(e.Id);

				adapter.NotifyDataSetChanged();
			};
			// deviceCalendars is indexed by position, which matches because the adapter is backed
			// by that same list; read-only calendars are refused with a toast.
			calendarsListView.ItemLongClick += delegate(object sender, AdapterView.ItemLongClickEventArgs e) 
			{
				var calendar = deviceCalendars [e.Position];
				if (calendar.IsReadonly ()) 
				{
					Toast toast = Toast.MakeText(Context, "Can't select a read-only calendar as the default calendar", ToastLength.Short);
					toast.SetGravity(GravityFlags.Center, 0, 0);
					toast.Show();
					return;

				}
				// The default calendar must stay visible, so it is unhidden when promoted; the
				// previous default keeps its visible state.
				if (hiddenCalendarsIds.Contains(e.Id))
				{
					hiddenCalendarsIds.Remove(e.Id);
				}
				defaultCalendarId = e.Id;
				adapter.NotifyDataSetChanged();
			};
		}

		/// <summary>
		/// Changes made while the dialog is open are persisted only here, when the dialog stops,
		/// for example after Done dismisses it.
		/// </summary>
		protected override void OnStop ()
		{
			base.OnStop ();
			var sharedPreferences = Context.GetSharedPreferences ("Preferences", FileCreationMode.Private);
			var editor = sharedPreferences.Edit ();
			editor.PutString ("HiddenCalendarsIds", JsonConvert.SerializeObject (hiddenCalendarsIds));

			Android.Util.Log.Info ("Default Calendar", "****Saving****");
			Android.Util.Log.Info ("Default Calendar", "id to save to shared prefs: " + defaultCalendarId);
			Android.Util.Log.Info ("Default Calendar", "hidden calendars:");
			foreach (var i in hiddenCalendarsIds)
			{
				Android.Util.Log.Info ("Default Calendar", i.ToString ());
			}
			
			editor.PutLong ("DefaultCalendarId", defaultCalendarId);
			// Apply updates the in-memory preferences at once and writes to disk asynchronously.
			editor.Apply ();
		}

		/// <summary>
		/// The adapter reads these two fields through its dialog reference, so a redraw always
		/// reflects the latest toggles.
		/// </summary>
		private List<long> hiddenCalendarsIds;
		private long defaultCalendarId;
		List<CalendarEntity> deviceCalendars;

		private class DefaultVisibleCalendarsAdapter : ArrayAdapter<CalendarEntity> 
		{
			private DefaultVisibleCalendarsDialog dialog;

			public DefaultVisibleCalendarsAdapter(Context context, List<CalendarEntity> deviceCalendars, DefaultVisibleCalendarsDialog dialog)
				: base(context, 0, deviceCalendars)
			{
				this.dialog = dialog;
			}
			public override View GetView(int position, View convertView, ViewGroup parent)
			{
				if (convertView == null)
					convertView = LayoutInflater.FromContext(Context).Inflate(Resource.Layout.CalendarVisibilityCheckListItem, parent, false);

				var textView = convertView.FindViewById<TextView>(Resource.Id.txtCalendarTitle);

				var calendar = GetItem(position);
				textView.Text = calendar.DisplayName;

				var checkBox = convertView.FindViewById (Resource.Id.imgChecked);

				// A check mark means the calendar is visible; the default-calendar branch below
				// hides it again in favour of the Default label.
				checkBox.Visibility = dialog.hiddenCalendarsIds.Contains (calendar.ID) ? ViewStates.Gone : ViewStates.Visible;
				var defaultLabelTextView = convertView.FindViewById<TextView> (Resource.Id.txtDefaultLabel);
				defaultLabelTextView.Typeface = TypeFaceProvider.Helvetica (Context, TypefaceStyle.Normal);
				defaultLabelTextView.SetTextColor (Context.Resources.GetColor(Resource.Color.eventDescriptionTextColor));
				if (calendar.ID == dialog.defaultCalendarId)
				{
					defaultLabelTextView.Text = Vernacular.Catalog.GetString("Default");
					defaultLabelTextView.Visibility = ViewStates.Visible;
					checkBox.Visibility = ViewStates.Gone;
				}
				else
				{
					defaultLabelTextView.Visibility = ViewStates.Gone;
				}

				return convertView;
			}

			/// <summary>
			/// Returning the calendar ID makes ItemClick and ItemLongClick report the calendar ID
			/// as e.Id, which both handlers compare with the hidden list and default ID.
			/// </summary>
			public override long GetItemId (int position)
			{
				return GetItem (position).ID;
			}
		}
	}
}
