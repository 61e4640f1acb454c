/*
 * Shows a calendar picker with a list of the selected day's tasks and events below it.
 * OnCreateView sets up the calendar view and a custom renderer that draws event bars in each day
 * cell. It also wires the gesture and button handlers that switch between week and month modes,
 * creates the list adapter, and subscribes to the view model so the list and picker reload on
 * changes. GetEvents loads the list for selectedDate's day. UpdateCalendarPickerAsync turns items
 * in a window around a month into calendar Events on a background task and hands them to the view
 * on the UI thread. selectedDate is shared state, set by the SelectedDatesChanged handler and read
 * by loading, deletion and mode switching; the two view-model handlers added in OnCreateView are
 * removed in OnDestroyView.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Telerik.Widget.Calendar;
using Com.Telerik.Widget.Calendar.Events;
using Java.Lang;
using Java.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Calendar = Java.Util.Calendar;
using Color = Android.Graphics.Color;
using DateTime = System.DateTime;
using Double = Java.Lang.Double;
using TalriRen.Core;
using TalriRen.Data;
using TalriRen.Utilities;
using TalriRen.Droid.Client;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.Utilities;
using TalriRen.ViewModels;
using TalriRen.Data.CommonDataObjects;
using Event = Com.Telerik.Widget.Calendar.Events.Event;

namespace TalriRen.Droid.Client
{
	public class CalendarFragment : Fragment
	{
		/// <summary>
		/// The view-model handlers are kept in fields so OnDestroyView can unsubscribe the exact
		/// delegate instances added in OnCreateView.
		/// </summary>
		TasksViewModel vmTask;
		System.ComponentModel.PropertyChangedEventHandler taskPropertyChangedHandler;
		EventHandler itemListChangedHandler;

		TextView monthTitle;
		TextView monthLabel;

		DateTimeFormatter monthDateFormatter;

		/// <summary>
		/// Starts at today and is reassigned only by the SelectedDatesChanged handler, so every
		/// load uses the last date the calendar reported as selected.
		/// </summary>
		DateTime selectedDate = DateTime.Today;
		/// <summary>
		/// Written in OnPause and compared in OnResume; before the first pause it holds
		/// DateTime.MinValue, so the first OnResume reselects today.
		/// </summary>
		DateTime lastActiveDay;

		LinearLayoutManager layoutManager;
		RecyclerView eventsRecyclerView;
		CalendarListAdapter calendarListAdapter;
		/// <summary>
		/// Set when the edit activity is launched and cleared in OnResume, so taps on event rows
		/// are ignored while the edit screen is open.
		/// </summary>
		bool editActionInProgress;

		Action expandToMonthView;
		Action collapseToWeekView;
		GestureDetector gestureDetector;

		ImageView expanderBtn;

		public DateTime SelectedDate
		{
			get
			{
				return this.selectedDate;
			}
		}

		RadCalendarView calendarView;
		CalendarManager calManager;

		/// <summary>
		/// Draws, under each day cell, a short bar for every four-hour section that a timed event
		/// touches, plus a grey full-width bar above them when the day has any all-day event.
		/// </summary>
		private class ObvanexEventRenderer : EventRenderer
		{
			private Paint paint;
			private Paint greyPaint;

			public long SelectedDate
			{
				get;
				set;
			}

			private readonly float desiredOffset = Helper.DpToPx(5f);
			private readonly float shapeRadius = Helper.DpToPx(2f);
			private readonly Calendar tempDate = Calendar.Instance;
			/// <summary>
			/// Holds the seven section boundaries of the cell currently being rendered, in
			/// milliseconds; refilled on every RenderEvents call.
			/// </summary>
			private readonly long[] sections = new long[7];

			public ObvanexEventRenderer(Context context)
				: base(context)
			{
				this.paint = new Paint();
				this.paint.Color = context.Resources.GetColor(Resource.Color.event_circle);
				this.paint.TextSize = Helper.DpToPx(10);

				this.greyPaint = new Paint();
				this.greyPaint.Color = context.Resources.GetColor(Resource.Color.event_drag_handle_inactive);
			}

			/// <summary>
			/// Reused across cells and cleared at the start of each render; it collects line
			/// coordinates so each cell's bars go out in one DrawLines call.
			/// </summary>
			private readonly List<float> points = new List<float>();

			/// <summary>
			/// Fills a rectangle with one-pixel horizontal lines, four floats (x0, y, x1, y) per
			/// row as Canvas.DrawLines expects; for a height of 3 it returns 12 floats describing
			/// rows at yStart, yStart+1 and yStart+2.
			/// </summary>
			static float[] GenerateSquarePoints(float xStart, float yStart, float xEnd, float yEnd)
			{
				float size = (yEnd - yStart);
				float width = (xEnd - xStart);
				int lineLength = (int)(size * 4);
				float[] lines = new float[lineLength];

				for (int idx = 0; idx < lineLength; idx += 4)
				{
					lines[idx] = xStart;
					lines[idx + 1] = yStart;
					lines[idx + 2] = xStart + width;
					lines[idx + 3] = yStart;

					yStart += 1;
				}

				return lines;
			}

			public override void RenderEvents(Canvas canvas, CalendarDayCell cell)
			{
				// The cell width is split into six columns, one per four-hour section of the day.
				var daySection = cell.Width / 6;
				// Baseline of the bar row, 7 dp above the cell bottom; moved up later if an
				// all-day bar is drawn.
				float dayCenter = cell.Bottom - Helper.DpToPx(7);

				long cellStart = cell.Date;
				points.Clear();

				// 14400000 ms is four hours, so sections[0] is the cell's day start and
				// sections[6] is 24 hours later, bounding six sections.
				for (int i = 0; i < 7; i++)
				{
					sections[i] = cellStart;
					cellStart += 14400000L;
				}

				bool hasAllDayEvents = false;

				foreach (Event current in cell.Events)
				{
					if (current.AllDay)
					{
						hasAllDayEvents = true;
						continue;
					}

					// Scans sections from last to first. A start inside a section draws it and
					// stops. Otherwise an event covering the whole section, or ending inside it,
					// draws that section and keeps going. Example: 10:00–14:00 skips sections 5
					// and 4, draws section 3 (ends at 14:00 within 12–16), then draws section 2
					// (starts within 8–12) and stops.
					for (int jdx = 5; jdx >= 0; jdx--)
					{
						if (current.StartDate >= sections[jdx] && current.StartDate < sections[jdx + 1])
						{
							int xStartPoint = 2 + cell.Left + jdx * daySection;
							points.AddRange(GenerateSquarePoints(xStartPoint, dayCenter, xStartPoint + daySection - 2, dayCenter + (int)shapeRadius));
							break;
						}
						else if ((current.StartDate < sections[jdx] && current.EndDate > sections[jdx + 1]) || (current.EndDate > sections[jdx] && current.EndDate <= sections[jdx + 1]))
						// this is a fix to draw OverNight event dots
						{
							int xStartPoint = 2 + cell.Left + jdx * daySection;
							points.AddRange(GenerateSquarePoints(xStartPoint, dayCenter, xStartPoint + daySection - 2, dayCenter + (int)shapeRadius));
							continue;
						}
					}
				}

				// The all-day bar sits one radius plus 2 px above the timed row and spans the cell
				// with a 2 px margin each side.
				if (hasAllDayEvents)
				{
					dayCenter -= (int)shapeRadius + 2;
					canvas.DrawRect(2 + cell.Left, dayCenter, cell.Right - 2, dayCenter + (int)shapeRadius, greyPaint);
				}

				canvas.DrawLines(points.ToArray(), paint);
			}
		}

		/// <summary>
		/// Produces a one-millisecond all-day Event for each day strictly between the start day and
		/// the item's end, so those days also show the all-day bar. days is whole days between
		/// start and end: a span of 3 days yields events at start+1 and start+2 days, and a span
		/// under two days yields none. The start day is covered by the caller's main Event.
		/// </summary>
		private static IEnumerable<Event> BreakEvent(OBVANEX_CalendarItemHolder mEvent)
		{
			var days = (mEvent.Item.EndDate.Value - mEvent.StartDate.Value).Days;
			long start = DateUtilities.ToUnixTimeInMillis(mEvent.StartDate.Value);

			var extraEvents = new List<Event>();
			for (int editableDay = 1; editableDay < days; editableDay++)
			{
				long calendarDay = start + 86400000L * editableDay;
				var ev = new Event(mEvent.Item.Text, calendarDay, calendarDay + 1);
				ev.AllDay = true;
				extraEvents.Add(ev);
			}

			return extraEvents;
		}


		/// <summary>
		/// Loads items from 14 days before the first of date's month to 45 days after it, converts
		/// them to calendar Events off the UI thread, and assigns them on the UI thread. Example:
		/// any date in March gives 1 March, so the window runs from 15 February to 15 April.
		/// </summary>
		private void UpdateCalendarPickerAsync(CalendarManager calManager, RadCalendarView calendarView, DateTime date)
		{
			Task.Run(() =>
			{
				var startDate = new DateTime(date.Year, date.Month, 1); // first day of the current month
				var endDate = startDate.AddDays(45); // forward offset - 31 days of the current month plus 14 (two weeks)

				startDate = startDate.AddDays(-14); // back offset for 2 weeks

				var items = calManager.GetCalendarItems(startDate, endDate);
				var calEvents = new List<Event>();

				foreach (var item in items)
				{
					if (item.StartDate != null)
					{
						long dateTimeStart;
						long dateTimeEnd;
						// Forced-today items are pinned to the current moment instead of their own
						// dates.
						if (item.IsForcedToday)
						{
							dateTimeStart = dateTimeEnd = DateUtilities.ToUnixTimeInMillis((DateTime.Now));
						}
						else
						{
							dateTimeStart = DateUtilities.ToUnixTimeInMillis(item.StartDate.Value);
							dateTimeEnd = DateUtilities.ToUnixTimeInMillis(item.Item.EndDate.Value);
						}

						// A zero-length item is stretched by 1 ms so its end lies after its start.
						if (dateTimeStart == dateTimeEnd)
						{
							dateTimeEnd = dateTimeEnd + 1;
						}

						// All-day items add per-day filler events from BreakEvent in addition to
						// the main event below.
						if (item.Item.AllDay)
						{
							calEvents.AddRange(BreakEvent(item));
						}

						var calendarItem = new Event(item.Item.Text, dateTimeStart, dateTimeEnd);
						calendarItem.AllDay = item.Item.AllDay;
						// Tasks are coloured red; other item types keep the adapter's default
						// colour.
						if (item.Item is OBVANEX_Task)
						{
							calendarItem.EventColor = (int)Color.Red;
						}
						calEvents.Add(calendarItem);
					}
					else
					{
						// Items without a start date are shown as a 1 ms event at the current
						// time.
						calEvents.Add(new Event(item.Item.Text, Calendar.Instance.TimeInMillis,
							Calendar.Instance.TimeInMillis + 1));
					}
				}

				// Activity is null once the fragment is detached; then the loaded events are
				// dropped.
				if (Activity != null)
				{
					Activity.RunOnUiThread(() => calendarView.EventAdapter.Events = calEvents);
				}
			});
		}

		/// <summary>
		/// Loads the list items for selectedDate on a background task, then assigns them on the UI
		/// thread and starts a picker refresh around selectedDate's month. It is async void, so
		/// callers cannot await its completion.
		/// </summary>
		public async void UpdateCalendarAsync()
		{
			var events = await Task.Run(this.GetEvents);

			if (Activity != null)
			{
				Activity.RunOnUiThread(() => this.calendarListAdapter.Items = events);
				UpdateCalendarPickerAsync(calManager, calendarView, selectedDate);
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			vmTask = ServiceContainer.Resolve<TasksViewModel>();
			// Only the "changes" property triggers a refresh; the handler holds a reference to
			// this fragment until OnDestroyView removes it.
			vmTask.PropertyChanged += taskPropertyChangedHandler = (sender, e) =>
			{
				if (e.PropertyName == "changes" && Activity != null)
					Activity.RunOnUiThread(
						() => UpdateCalendarAsync()
					);
			};

			// Inflated without a parent; the root is a RelativeLayout, which the AddView cast
			// below relies on.
			View view = inflater.Inflate(Resource.Layout.Calendar, null);
			monthTitle = view.FindViewById<TextView>(Resource.Id.title);
			monthTitle.Typeface = TypeFaceProvider.Helvetica(Activity);

			var eventsProvider = new CalendarEventsProvider(Activity);
			calManager = new CalendarManager(eventsProvider);

			// Small month abbreviation, one day-column wide, placed over the selected day's column
			// in week mode and aligned to the calendar's bottom edge.
			monthLabel = new TextView(Activity);
			var layoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			layoutParams.AddRule(LayoutRules.AlignBottom, Resource.Id.calendar);
			monthLabel.LayoutParameters = layoutParams;
			monthLabel.TextSize = 8;
			monthLabel.Gravity = GravityFlags.Bottom | GravityFlags.CenterHorizontal;
			monthLabel.SetBackgroundColor(Color.ParseColor("#E6E6E6"));
			((RelativeLayout)view).AddView(monthLabel);

			calendarView = view.FindViewById<RadCalendarView>(Resource.Id.calendar);
			calendarView.ShowGridLines = false;
			calendarView.Adapter.DateTextPosition = (int)GravityFlags.Center;
			calendarView.Adapter.DayNameTextPosition = (int)GravityFlags.Top;
			calendarView.Adapter.DayNameTextSize = Helper.DpToPx(14);
			calendarView.Adapter.DateTextSize = Helper.DpToPx(19);
			calendarView.Adapter.SelectedCellTypeFace = TypeFaceProvider.VolkswagenBold(Activity);
			calendarView.Adapter.SelectedCellBackgroundColor = Color.ParseColor("#E6E6E6");
			calendarView.Adapter.TitleTextSize = Helper.DpToPx(12);

			calendarView.Adapter.TodayCellTextColor = Resources.GetColor(Resource.Color.calendar_today); ;
			calendarView.Adapter.DayNameTextColor = Resources.GetColor(Resource.Color.event_attribute_title);
			calendarView.Adapter.SetDateTextColor(Resources.GetColor(Resource.Color.calendar_text), Resources.GetColor(Resource.Color.calendar_text));
			calendarView.Adapter.TodayCellSelectedTextColor = Resources.GetColor(Resource.Color.calendar_today);

			calendarView.Adapter.DateTypeFace = TypeFaceProvider.VolkswagenNormal(Activity);
			calendarView.Adapter.DayNameTypeFace = TypeFaceProvider.VolkswagenNormal(Activity);
			calendarView.Adapter.TodayCellTypeFace = TypeFaceProvider.VolkswagenNormal(Activity);
			calendarView.Adapter.TitleTypeFace = TypeFaceProvider.VolkswagenBold(Activity);

			calendarView.SelectionMode = CalendarSelectionMode.Single;
			calendarView.HorizontalScroll = true;
			calendarView.PostDelayed(() =>
			{
				calendarView.SelectedDates = new List<Java.Lang.Long>() { Java.Lang.Long.ValueOf(DateUtilities.ToUnixTimeInMillis(DateTime.Today)) };
			}, 1000);

			// The SelectedDatesChanged handler casts the renderer back to ObvanexEventRenderer, so
			// it must stay that type.
			calendarView.EventAdapter.Renderer = new ObvanexEventRenderer(Activity);
			// With double tap and pinch disabled, mode changes come only from the scroll gesture
			// listener and the expander button.
			calendarView.GestureManager.SetDoubleTapToChangeDisplayMode(false);
			calendarView.GestureManager.SetPinchCloseToChangeDisplayMode(false);

			calendarView.Adapter.TodayCellBorderWidth = 0;
			calendarView.Adapter.TodayCellBorderColor = Color.White;
			calendarView.ShowCellDecorations = false;
			calendarView.SelectedDates = new JavaList<Java.Lang.Long> { DateUtilities.ToUnixTimeInMillis(DateTime.Today) };

			// Hide title view
			calendarView.ShowTitle = false;

			// Event Collapse/Expand
			expandToMonthView = () => calendarView.DisplayMode = CalendarDisplayMode.Month;
			collapseToWeekView = () => calendarView.DisplayMode = CalendarDisplayMode.Week;

			gestureDetector = new GestureDetector(new ScrollGestureListener(collapseToWeekView, expandToMonthView));
			// Returning false lets the calendar still handle the touch after the gesture detector
			// has seen it.
			calendarView.SetOnTouchListener(new OnTouchListenerCallback((v, e) =>
			{
				gestureDetector.OnTouchEvent(e);
				return false;
			}));

			// Update Display
			calendarView.DisplayDateChanged += (sender, e) =>
			{
				// Only the end of the new display range is used. The picker is reloaded around its
				// month, then the selection moves to the day in that week with the same weekday as
				// selectedDate. DayOfWeek + 1 maps .NET Sunday=0 to Java Sunday=1. Example: end on
				// Thursday (5), selectedDate on Monday (2), so end moves back three days.
				Calendar start = Calendar.Instance, end = Calendar.Instance;
				start.TimeInMillis = e.P0;
				end.TimeInMillis = e.P1;

				UpdateCalendarPickerAsync(calManager, calendarView, DateUtilities.FromUnixTime(end.TimeInMillis));
				var weekDayOfEndDateOfCurrentMonth = end.Get(CalendarField.DayOfWeek);
				var currentDay = (int)selectedDate.DayOfWeek + 1;
				end.Add(CalendarField.Date, currentDay - weekDayOfEndDateOfCurrentMonth);
				calendarView.SelectedDates = new JavaList<Java.Lang.Long> { end.TimeInMillis };
			};

			expanderBtn = view.FindViewById<ImageView>(Resource.Id.calendar_expand_collaps_btn);
			// Only the Down action toggles, so one tap changes the mode once rather than once per
			// touch event.
			expanderBtn.Touch += (sender, e) =>
			{
				if (e.Event.Action != MotionEventActions.Down)
				{
					return;
				}

				if (calendarView.DisplayMode == CalendarDisplayMode.Week)
				{
					expandToMonthView();
				}
				else
				{
					collapseToWeekView();
				}
			};

			// e.P1 is the new mode. Month mode shows the month title with an expand animation and
			// hides the label. Week mode redisplays selectedDate, so the shown week contains it,
			// shows the label, and collapses the title.
			calendarView.DisplayModeChanged += (sender, e) =>
			{
				var mode = e.P1;

				if (mode == CalendarDisplayMode.Month)
				{
					expanderBtn.SetImageResource(Resource.Drawable.expand);
					monthLabel.Visibility = ViewStates.Invisible;

					monthTitle.Visibility = ViewStates.Visible;
					// Measured first so ExpandAnim knows the height to grow to.
					monthTitle.Measure(0, ViewGroup.LayoutParams.WrapContent);
					var targetHeight = monthTitle.MeasuredHeightAndState;
					var anim = new ExpandAnim(monthTitle, targetHeight);
					anim.Duration = 300;
					monthTitle.StartAnimation(anim);
				}
				else
				{
					expanderBtn.SetImageResource(Resource.Drawable.collapse);
					calendarView.DisplayDate = DateUtilities.ToUnixTimeInMillis(this.selectedDate);
					monthLabel.Visibility = ViewStates.Visible;

					var anim = new ColapseAnim(monthTitle);
					anim.Duration = 300;
					monthTitle.StartAnimation(anim);
				}
			};
			monthDateFormatter = new DateTimeFormatter(Activity);

			// End Event Collapse/Expand

			// Update title
			calendarView.SelectedDatesChanged += async (sender, e) =>
			{
				monthLabel.SetWidth(calendarView.Width / 7);

				// In single selection mode the added list carries the newly selected date, so its
				// first entry becomes selectedDate.
				selectedDate = DateUtilities.FromUnixTime(((Java.Lang.Number)e.P0.DatesAdded()[0]).LongValue());
				monthTitle.Text = monthDateFormatter.MMMM(selectedDate).ToUpper();

				if (calendarView.DisplayMode == CalendarDisplayMode.Week)
				{
					monthLabel.Visibility = ViewStates.Visible;
					monthLabel.Text = monthDateFormatter.MMM(selectedDate).ToUpper();

					// Java's FirstDayOfWeek counts Sunday as 1, so subtracting 1 aligns it with
					// .NET DayOfWeek. The offset is the selected day's column: a week starting
					// Monday (1) with Sunday (0) selected gives (0+7-1)%7 = 6, the last column.
					int firstDayOfWeek = Java.Util.Calendar.Instance.FirstDayOfWeek - 1;
					int offset = (((int)selectedDate.DayOfWeek + 7 - firstDayOfWeek) % 7);
					monthLabel.SetX(calendarView.Width / 7 * offset);
				}

				((ObvanexEventRenderer)calendarView.EventAdapter.Renderer).SelectedDate = DateUtilities.ToUnixTimeInMillis(selectedDate);

				// The adapter reference is captured before the await; the list is then refilled
				// for the new selectedDate.
				var calendarAdapter = calendarListAdapter;
				var events = await Task.Run(() => GetEvents());
				calendarAdapter.Items = events;
			};

			// End Update title

			eventsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.events);
			eventsRecyclerView.HasFixedSize = true;
			layoutManager = new LinearLayoutManager(Activity);
			eventsRecyclerView.SetLayoutManager(layoutManager);

			TextView noItemsView = view.FindViewById<TextView>(Resource.Id.emptyView);
			noItemsView.Typeface = TypeFaceProvider.Helvetica(Activity);

			// Row taps go to OnCalendarItemClick and swipes to OnCalendarItemSwipe; noItemsView is
			// passed in for the empty state.
			calendarListAdapter = new CalendarListAdapter(Activity, OnCalendarItemClick, OnCalendarItemSwipe, noItemsView);
			eventsRecyclerView.SetAdapter(calendarListAdapter);

			// Initial picker load covers the weeks around the current month.
			UpdateCalendarPickerAsync(calManager, calendarView, DateTime.Today);

			vmTask.ItemListChanged += itemListChangedHandler = (sender, e) =>
			{
				UpdateCalendarAsync();
			};

			return view;
		}

		/// <summary>
		/// Returns the items from selectedDate up to one day later; it runs on background tasks and
		/// synchronously from OnActivityResult.
		/// </summary>
		private List<OBVANEX_CalendarItemHolder> GetEvents()
		{
			return calManager.GetCalendarItems(selectedDate, selectedDate.AddDays(1));
		}

		/// <summary>
		/// Swiping a task toggles its status through TasksFragment; swiping an event toggles a
		/// delete button on that row.
		/// </summary>
		void OnCalendarItemSwipe(OBVANEX_CalendarItemHolder itemHolder, CalendarListAdapter.ViewHolder vh)
		{
			var task = itemHolder.Item as OBVANEX_Task;
			if (task != null)
			{
				TasksFragment.ToggleTaskStatusAsync(
					Activity,
					vmTask,
					task,
					() =>
					{
						// Repeated tasks save vmTask.SelectedItem on the callback's thread. Other
						// tasks are deep-copied through a JSON round trip and saved on a
						// background task, so the save works on its own object.
						if (task.IsRepeated)
						{
							vmTask.SaveTask(vmTask.SelectedItem, true);
							UpdateCalendarAsync();
							vmTask.InitGroups();
						}
						else
						{
							var taskCopy = JsonConvert.DeserializeObject<OBVANEX_Task>(JsonConvert.SerializeObject(task));
							Task.Run(() =>
							{
								vmTask.SaveTask(taskCopy, true);
								UpdateCalendarAsync();
								vmTask.OnUpdateMissedRemindersCount();
							});
						}

						OBVANEXApp.OnSignificantEvent(Activity);
					});

				return;
			}

			var eventInstance = itemHolder.Item as OBVANEX_EventInstance;
			// A second swipe hides the delete button and clears its listener, returning the row to
			// its plain state.
			if (vh.ActionButton.Selected)
			{
				vh.ActionButton.SetImageResource(0);
				vh.ActionButton.Selected = false;
				vh.ActionButton.SetOnClickListener(null);
				return;
			}

			vh.ActionButton.SetImageResource(Resource.Drawable.ic_delete_attr);
			vh.ActionButton.Selected = true;

			vh.ActionButton.SetOnClickListener(new OnClickListenerWCallback(() =>
			{
				// Recurring events ask which instances to delete: index 0 deletes the whole event,
				// 1 deletes instances from selectedDate on, and 2 deletes only this instance. The
				// reload runs after any choice.
				if (eventInstance.Reccurence != null)
				{
					var popup = new PopupDialog(Activity);
					popup.SetTitle(Vernacular.Catalog.GetString("Delete Recurring Event?"));
					popup.SetItems(
						new[]
						{
							Vernacular.Catalog.GetString("All events"),
							Vernacular.Catalog.GetString("This and future events"),
							Vernacular.Catalog.GetString("Only this event"),
						},
						null,
						(which) =>
						{
							switch (which)
							{
								case 0:
									calManager.DeleteEvent(eventInstance);
									break;
								case 1:
									calManager.DeleteFutureInstances((OBVANEX_EventInstance)eventInstance, selectedDate);
									break;
								case 2:
									calManager.DeleteEventInstance(eventInstance);
									break;
							}
							UpdateCalendarAsync();
						}
					);
					popup.Show();
				}
				else
				{
					calManager.DeleteEvent(eventInstance);
					UpdateCalendarAsync();
				}
			}));
		}

		void OnCalendarItemClick(OBVANEX_CalendarItemHolder itemHolder, CalendarListAdapter.ViewHolder vh)
		{
			var task = itemHolder.Item as OBVANEX_Task;
			if (task != null)
			{
				// Active instructional link tasks open MyLinks instead of the attribute view.
				if (task.IsInstrucational && task.Status == (int)EItemStatus.Active && task.IsMyLinks)
				{
					Activity.StartActivity(typeof(MyLinks));
					return;
				}

				if (task.Status == (int)EItemStatus.Active)
				{
					// The selected item is a JSON copy whose runtime type is kept for
					// repeated-task instances, so edits in the attribute view do not change the
					// list's object.
					var str = JsonConvert.SerializeObject(task);
					vmTask.SelectedItem = (task is OBVANEX_RepeatedTaskInstance) ? JsonConvert.DeserializeObject<OBVANEX_RepeatedTaskInstance>(str) : JsonConvert.DeserializeObject<OBVANEX_Task>(str);
					TFMDBManager.UpdateTaskServerIdAsync(vmTask.SelectedItem);
					((Main)Activity).ShowAttributeAtPositionItemId(false, vh.ItemView.GetY() + eventsRecyclerView.GetY(), task);
				}

				return;
			}

			// Events open the edit activity; the flag blocks further taps until OnResume clears
			// it.
			if (editActionInProgress)
			{
				return;
			}

			editActionInProgress = true;

			var width = vh.ItemTitle.Width;
			var height = vh.ItemTitle.Height;
			int[] location = new int[2];
			vh.ItemTitle.GetLocationInWindow(location);

			var locationXOnScreen = location[0];
			var locationYOnScreen = location[1];

			var editIntent = new Intent(Activity, typeof(EditItemActivity));
			// Passes the title view's size and window position, plus the serialized item and a
			// type flag (0 for tasks, 1 otherwise), to the edit activity.
			editIntent.PutExtra("me.valtebex.www.coords", new[]
			{
				width,
				height,
				locationXOnScreen,
				locationYOnScreen
			});

			editIntent.PutExtra("me.valtebex.www.Item", JsonConvert.SerializeObject(itemHolder.Item));
			if (itemHolder.Item is OBVANEX_Task)
			{
				editIntent.PutExtra("me.valtebex.www.ItemType", 0);
			}
			else
			{
				editIntent.PutExtra("me.valtebex.www.ItemType", 1);
			}

			StartActivityForResult(editIntent, 10014);
		}

		/// <summary>
		/// On return from the edit activity, the list is reloaded synchronously on the UI thread
		/// whatever the result code, and the picker is refreshed.
		/// </summary>
		public override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			switch (requestCode)
			{
				case 10014:
					var items = calManager.GetCalendarItems(selectedDate, selectedDate.AddDays(1));
					calendarListAdapter.Items = items;
					UpdateCalendarPickerAsync(calManager, calendarView, selectedDate);
					break;
			}
		}

		/// <summary>
		/// Acts only when the selection is not already today; the new selection fires
		/// SelectedDatesChanged, which reloads the list.
		/// </summary>
		public void MoveToToday()
		{
			if (this.selectedDate != DateTime.Today)
			{
				calendarView.DisplayDate = Calendar.Instance.TimeInMillis;
				calendarView.SelectedDates = new JavaList<Java.Lang.Long> { calendarView.DisplayDate };
			}
		}

		public void MoveToDate(DateTime date)
		{
			calendarView.DisplayDate = DateUtilities.ToUnixTimeInMillis(date);
			calendarView.SelectedDates = new JavaList<Java.Lang.Long> { calendarView.DisplayDate };
			// After a 1000 ms delay, the list scrolls to the first item starting at or after date;
			// nothing happens if there is none.
			calendarView.PostDelayed(
				() =>
				{
					var indexOfDate = calendarListAdapter.Items.FindIndex(
						item => item.StartDate >= date
					);

					if (indexOfDate != -1) this.eventsRecyclerView.SmoothScrollToPosition(indexOfDate);
				},
				1000
			);
		}

		public override void OnPause()
		{
			this.lastActiveDay = DateTime.Today;
			base.OnPause();
		}

		public override void OnResume()
		{
			base.OnResume();

			editActionInProgress = false;

			// If the day has rolled over while paused, the selection moves to the new today.
			if (DateTime.Today > lastActiveDay)
			{
				calendarView.SelectedDates = new JavaList<Java.Lang.Long> { DateUtilities.ToUnixTimeInMillis(DateTime.Today) };
			}
		}

		public override void OnStart()
		{
			base.OnStart();

			// Update the Calendar View anyway to cover the case when app restarts from background
			this.UpdateCalendarAsync();
		}

		/// <summary>
		/// Unsubscribes the stored delegates so the view model no longer refreshes this fragment's
		/// destroyed views.
		/// </summary>
		public override void OnDestroyView()
		{
			vmTask.PropertyChanged -= taskPropertyChangedHandler;
			vmTask.ItemListChanged -= itemListChangedHandler;
			base.OnDestroyView();
		}
	}
}
