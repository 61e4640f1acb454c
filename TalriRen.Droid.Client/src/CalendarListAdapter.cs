/*
 * Shows a mixed list of task and event items in a RecyclerView, with one footer row added after
 * the last item. Assigning Items swaps the whole list, shows or hides the empty view and redraws
 * everything. For each row, OnBindViewHolder picks colours, icons, a per-type action button and
 * one or two time labels, depending on whether the item is an OBVANEX_Task or an
 * OBVANEX_EventInstance. Click and swipe handlers are attached once per holder and look up the
 * item by its current adapter position. Deleting a completed task removes the row from Items and
 * from the TasksViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Provider;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Transitions;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TalriRen.Core;
using TalriRen.Data;
using TalriRen.ViewModels;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.Adapters;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Utilities;
using Vernacular;

namespace TalriRen.Droid.Client
{
	public class CalendarListAdapter : RecyclerView.Adapter
	{
		/// <summary>
		/// View type codes returned by GetItemViewType and received by OnCreateViewHolder; only the
		/// position just past the last item gets FooterType.
		/// </summary>
		const int NormalType = 0;
		const int FooterType = 1;
		/// <summary>
		/// Resolved from ServiceContainer in the constructor; it is used only by the delete button
		/// of a non-active task.
		/// </summary>
		private TasksViewModel vmTask;
		private Context context;
		/// <summary>
		/// Made visible by the Items setter when the new list is empty, and hidden otherwise.
		/// </summary>
		private View emptyView;
		/// <summary>
		/// Called with the item at the holder's current adapter position and with the holder
		/// itself. The constructor rejects null for both callbacks.
		/// </summary>
		private Action<OBVANEX_CalendarItemHolder, ViewHolder> onItemClick;
		private Action<OBVANEX_CalendarItemHolder, ViewHolder> onItemSwipe;

		/// <summary>
		/// Starts empty, so before Items is first assigned the adapter reports one row, the footer.
		/// </summary>
		private List<OBVANEX_CalendarItemHolder> items = new List<OBVANEX_CalendarItemHolder>();

		public List<OBVANEX_CalendarItemHolder> Items
		{
			set
			{
				items = value ?? new List<OBVANEX_CalendarItemHolder>();
				// A null or empty list shows the empty view (null is kept as an empty list). The
				// footer still counts as a row, so the list itself never goes blank.
				if (items == null || items.Count == 0)
				{
					emptyView.Visibility = ViewStates.Visible;
				}
				else {
					emptyView.Visibility = ViewStates.Gone;
				}
				NotifyDataSetChanged();
			}
			get
			{
				return items;
			}
		}
		/// <summary>
		/// The context is kept for inflating swipe listeners, date formatting and colour lookups.
		/// </summary>
		public CalendarListAdapter(Context context, Action<OBVANEX_CalendarItemHolder, ViewHolder> onItemClick, Action<OBVANEX_CalendarItemHolder, ViewHolder> onItemSwipe, View emptyView)
		{
			if (onItemClick == null)
			{
				throw new ArgumentNullException("onItemClick");
			}

            if (onItemSwipe == null)
            {
                throw new ArgumentNullException("onItemSwipe");
			}

		    this.emptyView = emptyView;
            this.context = context;
		    vmTask = ServiceContainer.Resolve<TasksViewModel>();
		    this.onItemClick = onItemClick;
		    this.onItemSwipe = onItemSwipe;
		}

		/// <summary>
		/// Handlers are attached once here, not in OnBindViewHolder. They read vh.AdapterPosition
		/// when the event fires, so a recycled holder always reports the item it currently shows.
		/// Any viewType other than NormalType gets the footer layout.
		/// </summary>
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			if (viewType == NormalType)
			{
				View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.CalendarListLayoutItem, parent, false);

				var vh = new ViewHolder(itemView);
				vh.ItemView.Click += (sender, e) => onItemClick(items[vh.AdapterPosition], vh);

				// The swipe callback plays a sound first and then passes the swiped item to the
				// owner's onItemSwipe.
				vh.ItemView.SetOnTouchListener(new SwipeOnTouchListener(context, () =>
				{
					Utilities.Sound_Utility.Swoosh();
                    onItemSwipe(items[vh.AdapterPosition], vh);
				}));
				return vh;
			}

			return new FooterViewHolder(LayoutInflater.From(parent.Context)
										 .Inflate(Resource.Layout.AddTaskLookFooter, parent, false));
		}

		/// <summary>
		/// The footer sits at index Items.Count. For example, with 3 items, positions 0 to 2 are
		/// normal rows and position 3 is the footer.
		/// </summary>
		public override int GetItemViewType(int position)
		{
			if (Items.Count == position)
			{
				return FooterType;
			}
			return NormalType;
		}

		/// <summary>
		/// Every visual property is set on both branches of each condition, because holders are
		/// reused for different items and any property left unset would show the previous item's
		/// state.
		/// </summary>
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			// The footer holder has no fields to fill, so nothing is bound for it.
			if (position == Items.Count)
			{
				return;
			}
			var laHolder = (ViewHolder)holder;

			var item = items [position];
			// A new formatter is built for each bind and used only for the time labels at the end.
			var formatter = new DateTimeFormatter(context);
			laHolder.ItemTitle.Text = item.Item.Text;

			var task = item.Item as OBVANEX_Task;
			// A recycled holder's action button may still carry the listener of the item it showed
			// before; the branches below set one only where the row has an action.
			laHolder.ActionButton.SetOnClickListener(null);

			// Only the first note is checked; the icon shows when that note has text other than
			// whitespace.
			laHolder.NoteIcon.Visibility = item.Item.Notes.Count > 0 &&
				!string.IsNullOrWhiteSpace(item.Item.Notes[0].NoteText) ?
				ViewStates.Visible : ViewStates.Gone;

			// A task row and an event row differ in the repeat and share checks, the title
			// styling, the type icon and the colour strip.
			if (task != null) {
				laHolder.RepeatIcon.Visibility = task.IsRepeated ? ViewStates.Visible : ViewStates.Gone;
				laHolder.ShareIcon.Visibility = task.ShareParticipants != null && 
					task.ShareParticipants.Count > 0 ?
					ViewStates.Visible : ViewStates.Gone;
			    
				// Active draws the item as an open to-do. Any other status draws it struck
				// through with a delete button. Holders are recycled, so both branches must set
				// the title colour, strike flag and action button every time.
				if (task.Status == (int)EItemStatus.Active)
				{

				    // Active tasks flagged IsMyLinks get the my_links colour, and all other active
				    // tasks get regular_text.
				    if (task.IsMyLinks)
				    {
				        laHolder.ItemTitle.SetTextColor(laHolder.ItemTitle.Context.Resources.GetColor(
                                Resource.Color.my_links));
				    } else {
                        laHolder.ItemTitle.SetTextColor(laHolder.ItemTitle.Context.Resources.GetColor(
                                Resource.Color.regular_text));
				    }
					laHolder.ItemTitle.PaintFlags &= ~PaintFlags.StrikeThruText;
                    // Each case either sets an icon and an ActionClickListener that carries the
                    // type and the task, or clears the icon and leaves the cleared listener in
                    // place.
                    switch ((ETaskType)task.TaskType)
                    {
                        case ETaskType.Normal:
                            // Normal and default clear only the image; the listener was cleared
                            // above.
                            laHolder.ActionButton.SetImageDrawable(null);
                            break;
                        case ETaskType.PhoneCall:
                            laHolder.ActionButton.SetImageResource(Resource.Drawable.LaLesson_PhoneCall);
                            laHolder.ActionButton.SetOnClickListener(new ActionClickListener(
                                ETaskType.PhoneCall, task));
                            break;
                        case ETaskType.VideoCall:
						    // A video call gets a button only when the task's ThirdPartyId
						    // resolves to a sub-account with a non-empty SubAccountURL; it reuses
						    // the phone-call icon.
						    var sa = !string.IsNullOrEmpty(task.ThirdPartyId) ?
							    TasksViewModel.GetTaskSubAccount(task.ThirdPartyId) : null;
						    if (sa != null && !string.IsNullOrEmpty(sa.SubAccountURL))
						    {
							    laHolder.ActionButton.SetImageResource(Resource.Drawable.LaLesson_PhoneCall);
							    laHolder.ActionButton.SetOnClickListener(new ActionClickListener(ETaskType.VideoCall, task));                            
						    }
						    else {
							    laHolder.ActionButton.SetImageDrawable(null);
						    }
                            break;
                        case ETaskType.Email:
                            laHolder.ActionButton.SetImageResource(Resource.Drawable.LaLesson_Email);
                            laHolder.ActionButton.SetOnClickListener(new ActionClickListener(
                                ETaskType.Email, task));
                            break;
                        case ETaskType.TextMessage:
                            laHolder.ActionButton.SetImageResource(Resource.Drawable.LaLesson_Sms);
                            laHolder.ActionButton.SetOnClickListener(new ActionClickListener(
                                ETaskType.TextMessage, task));
                            break;
                        case ETaskType.Facebook:
                            laHolder.ActionButton.SetImageResource(Resource.Drawable.LaLesson_Facebook);
                            laHolder.ActionButton.SetOnClickListener(new ActionClickListener(
                                ETaskType.Facebook, task));
                            break;
                        case ETaskType.Twitter:
                            laHolder.ActionButton.SetImageResource(Resource.Drawable.LaLesson_Twitter);
                            laHolder.ActionButton.SetOnClickListener(new ActionClickListener(
                                ETaskType.Twitter, task));
                            break;
                        case ETaskType.Reminder:
                            laHolder.ActionButton.SetImageResource(Resource.Drawable.LaLesson_Reminder);
                            laHolder.ActionButton.SetOnClickListener(new ActionClickListener(
                                ETaskType.Reminder, task));
                            break;
                        default:
                            laHolder.ActionButton.SetImageDrawable(null);
                            break;
                    }
				}
				else {
					// Non-active tasks share one look: struck-through title, completed_text colour
					// and the delete icon.
					laHolder.ItemTitle.PaintFlags |= PaintFlags.StrikeThruText;
					laHolder.ItemTitle.SetTextColor(laHolder.ItemTitle.Context.Resources.GetColor(Resource.Color.completed_text));
					laHolder.ActionButton.SetImageResource(Resource.Drawable.Stash_Icon_wHover);
                    ImageView wv = laHolder.ActionButton;
					wv.SetOnClickListener (new OnClickListenerWCallback(() => {
						// Read AdapterPosition before the removal; a recycled or detached holder
						// reports -1 (NoPosition), and then there is no row to delete. The removal
						// comes first so the model matches the layout before NotifyItemRemoved runs.
						var position = laHolder.AdapterPosition;
						if (position == RecyclerView.NoPosition)
						{
							return;
						}
						Items.RemoveAt(position);
                        // The task is loaded into the view model by ID and then deleted. If it had
                        // a reminder, the notification is then set to null for that ID.
                        vmTask.LoadSelectedItem(task.ID);
						vmTask.DeleteItem(task);
						if(task.Reminder != null)
						{
							new RemindersHandler(laHolder.ActionButton.Context).SetNotification(task.ID, null);
						}
						// The index passed here must be the same one just removed from Items, or the
						// animation will target the wrong row.
						NotifyItemRemoved(position);
					}));
				}

				// Tasks never show a location; they use a fixed base_blue strip and the note type
				// icon.
				laHolder.Location.Visibility = ViewStates.Gone;
				laHolder.CalendarColor.SetBackgroundColor (context.Resources.GetColor (Resource.Color.base_blue));
				laHolder.ItemTypeIcon.SetImageResource (Resource.Drawable.Stash_Things_Note);

			}
			else {
				// Events show the repeat icon when Reccurence is set. Their share icon depends
				// only on the participant count.
				laHolder.RepeatIcon.Visibility = item.Item.Reccurence != null ?
					ViewStates.Visible : ViewStates.Gone;

				if (item.Item.ShareParticipants.Count > 0) {
					laHolder.ShareIcon.Visibility = ViewStates.Visible;
				} else {
					laHolder.ShareIcon.Visibility = ViewStates.Gone;
				}

                laHolder.ItemTitle.SetTextColor(laHolder.ItemTitle.Context.Resources.GetColor(
                                Resource.Color.regular_text));
				laHolder.ItemTitle.PaintFlags &= ~PaintFlags.StrikeThruText;
				// Events never have an action button. Clearing the image matters because this
				// holder may have shown a task before.
				laHolder.ActionButton.SetImageDrawable(null);
				laHolder.ItemTypeIcon.SetImageResource (Resource.Drawable.Stash_Things_Event);

				// Anything that is not a OBVANEX_Task is assumed to be a OBVANEX_EventInstance. Any other
				// subtype would throw an InvalidCastException here.
				laHolder.CalendarColor.SetBackgroundColor (new Color(((OBVANEX_EventInstance)item.Item).CalendarColor));

				if(!string.IsNullOrEmpty(((OBVANEX_EventInstance)item.Item).Location)){
					laHolder.Location.Visibility = ViewStates.Visible;
					laHolder.Location.Text = ((OBVANEX_EventInstance)item.Item).Location;
				}
				else{
					laHolder.Location.Visibility = ViewStates.Gone;
				}

			}

			// Only a high-priority task shows the priority icon; event rows hide it, so a recycled
			// holder does not keep it.
			if (task != null) {
				laHolder.Priority.Visibility = task.Priority == (int)ETaskPriority.High ? ViewStates.Visible :  ViewStates.Invisible;
			}
			else {
				laHolder.Priority.Visibility = ViewStates.Invisible;
			}

            // Both time labels turn red for an item forced into today whose start is in the past;
            // for example, a task that started yesterday but is listed today. Otherwise both
            // labels use regular_text.
            if(item.StartDate != null && item.StartDate < DateTime.Today && item.IsForcedToday){
                laHolder.ItemTimeTop.SetTextColor(Android.Graphics.Color.Red);
                laHolder.ItemTimeBot.SetTextColor(Android.Graphics.Color.Red);
            } else {
                laHolder.ItemTimeTop.SetTextColor(laHolder.ItemTimeTop.Context.Resources.GetColor(
                                Resource.Color.regular_text));
                laHolder.ItemTimeBot.SetTextColor(laHolder.ItemTimeTop.Context.Resources.GetColor(
                                Resource.Color.regular_text));
            }

			// All-day items and items without a start use only the top label. It reads "All Day",
			// unless the item is forced into today from another date, in which case it shows that
			// start date without the year.
			if (item.Item.AllDay || item.StartDate == null) {
				laHolder.ItemTimeBot.Visibility = ViewStates.Gone;
				if (item.IsForcedToday) {
					if (item.StartDate == null || item.StartDate.Value.Date == DateTime.Today) {
						laHolder.ItemTimeTop.Text = Catalog.GetString ("All Day");
					}
                    else
                    {
						laHolder.ItemTimeTop.Text = formatter.FormatDateNoYear (item.StartDate.Value);
					}
				}
                else
                {
					laHolder.ItemTimeTop.Text = Catalog.GetString ("All Day");
				}
			}
            else
            {
                // A timed task uses a single label: its start time, or its start date when it
                // started before today and is forced into today.
                if (task != null)
                {
                    laHolder.ItemTimeBot.Visibility = ViewStates.Gone;
                    if (item.StartDate < DateTime.Today)
                    {
                        if (item.IsForcedToday)
                        {
                            laHolder.ItemTimeTop.Text = formatter.FormatDateNoYear(
                                item.StartDate.Value);
                        }
                        else
                        {
                            laHolder.ItemTimeTop.Text = formatter.FormatTime(item.StartDate.Value);
                        }
                    }
                    else
                    {
                        laHolder.ItemTimeTop.Text = formatter.FormatTime(item.StartDate.Value);
                    }
                }
                else{
                    // An event shows dates only when it spans days and neither its start nor its
                    // end falls exactly at midnight. For example, 10 Mar 22:00 to 11 Mar 01:00
                    // shows the two dates, while 10 Mar 09:00 to 10:00, or any event that starts
                    // or ends at 00:00, shows start and end times.
                    if (item.StartDate.Value.Date != item.Item.EndDate.Value.Date
                        && item.StartDate.Value != item.StartDate.Value.Date
                        && item.Item.EndDate.Value != item.Item.EndDate.Value.Date)
                    {
                        laHolder.ItemTimeTop.Text = formatter.FormatDateNoYear(item.StartDate.Value);
                        laHolder.ItemTimeBot.Visibility = ViewStates.Visible;
                        laHolder.ItemTimeBot.Text = formatter.FormatDateNoYear(
                            item.Item.EndDate.Value);
                    }
                    else
                    {
                        laHolder.ItemTimeTop.Text = formatter.FormatTime(item.StartDate.Value);
                        laHolder.ItemTimeBot.Visibility = ViewStates.Visible;
                        laHolder.ItemTimeBot.Text = formatter.FormatTime(item.Item.EndDate.Value);
                    }
                }
            }
        }


		/// <summary>
		/// With an empty list this returns 1, so the footer stays visible next to the empty view.
		/// </summary>
		public override int ItemCount {
			get {
				// Add one for the footer row. Items is never null: the setter keeps null as an
				// empty list.
				return Items.Count + 1;
			}
		}

        /// <summary>
        /// Looks up every child view once, when the row is created, so binding only assigns values.
        /// </summary>
        public class ViewHolder : RecyclerView.ViewHolder
		{
			public TextView ItemTitle;
			public TextView ItemTimeTop;
			public TextView ItemTimeBot;
            public ImageView Priority;
            public ImageView ItemTypeIcon;
			public ImageView ActionButton;
			public ImageView RepeatIcon;
			public ImageView NoteIcon;
			public ImageView ShareIcon;

			public View CalendarColor;
			public TextView Location;


			public ViewHolder(View itemView) : base(itemView)
			{
				ItemTitle = ItemView.FindViewById<TextView>(Resource.Id.ItemTitle);
				ItemTimeTop = ItemView.FindViewById<TextView>(Resource.Id.ItemTimeTop);
				ItemTimeBot = ItemView.FindViewById<TextView>(Resource.Id.ItemTimeBot);
				Priority = ItemView.FindViewById<ImageView>(Resource.Id.Priority);
				ItemTypeIcon = ItemView.FindViewById<ImageView>(Resource.Id.ItemTypeIcon);
				ActionButton = ItemView.FindViewById<ImageView>(Resource.Id.ActionButton);
				RepeatIcon = ItemView.FindViewById<ImageView>(Resource.Id.RepeatIcon);
				NoteIcon = ItemView.FindViewById<ImageView>(Resource.Id.NoteIcon);
				ShareIcon = ItemView.FindViewById<ImageView>(Resource.Id.ShareIcon);
				CalendarColor = ItemView.FindViewById<View>(Resource.Id.CalendarColor);
				Location = ItemView.FindViewById<TextView>(Resource.Id.Location);

                // Location, title and both time labels use the same normal Helvetica face; the
                // icons are unaffected.
                Location.Typeface = TypeFaceProvider.Helvetica(ItemView.Context, TypefaceStyle.Normal);
				ItemTitle.Typeface = ItemTimeTop.Typeface = ItemTimeBot.Typeface= 
                    TypeFaceProvider.Helvetica(ItemView.Context, TypefaceStyle.Normal);
			}
        }

        /// <summary>
        /// Wraps the footer layout. It holds no references because OnBindViewHolder never binds the
        /// footer position.
        /// </summary>
        private class FooterViewHolder : RecyclerView.ViewHolder
        {
            public FooterViewHolder(View v) : base(v)
            {
            }
        }
	}
}
