/*
 * Turns a mixed list of group headers, tasks and birthday headers into rows for a drag-sortable
 * list, and applies drag-and-drop reorders back to that list. GetView chooses one of three row
 * kinds from the runtime type of each item. It recycles task and group rows through holders stored
 * in the view Tag, and it resets every flag and button on each bind. The shared task view model
 * supplies the sort mode, weather data and delete and reorder operations, and its list-changed
 * event refreshes the adapter through a weak handler. Drop edits the same list the rows are drawn
 * from and then redraws it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Data;
using Android.Content;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using Android.App;
using TalriRen.Droid.Client.Utilities;
using Java.Util;
using Android.Text.Format;
using Java.Text;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.CustomViews;
using Com.Mobeta.Android.Dslv;
using Android.Util;
using Object = Java.Lang.Object;
using Exception = System.Exception;

namespace TalriRen.Droid.Client.Adapters
{
	/// <summary>
	/// Data = Tasks
	/// </summary>
	public class OBVANEXTasksAdapter : BaseAdapter, DragSortListView.IDropListener
	{
		#region Members
		/// <summary>
		/// The list is held by reference, not copied, so Drop's RemoveAt and Insert reorder the
		/// caller's list too. Count and GetView always read the current contents.
		/// </summary>
		private readonly List<BaseItem> items;
		private readonly Activity _context;
		private readonly LayoutInflater inflater;
	    /// <summary>
	    /// Static, so every adapter instance shares one task view model, and each constructor call
	    /// assigns it again. WeakItemListChangedHandler reads it through this static field when it
	    /// unsubscribes.
	    /// </summary>
	    private static TasksViewModel vmTask;
	    private readonly TimeViewModel _vmTime;
	    private TopBarFragment topBarFrag;
	    private MainViewModel vmMain;
	    private readonly Color colorOrange;
		private readonly ETaskAdapterOptions options;
		/// <summary>
		/// Task types whose active titles are drawn in orange instead of black.
		/// </summary>
		private static readonly List<ETaskType> SpecialTypesList = new List<ETaskType>()
		                                            {
		                                                ETaskType.Birthday,
		                                                ETaskType.Pay,
		                                                ETaskType.Links,
		                                            };
        #endregion

		/// <summary>
		/// Bit flags, so more than one option can be combined and tested with HasFlag.
		/// </summary>
		[Flags]
		public enum ETaskAdapterOptions
		{
			None = 0,
			/// <summary>
			/// When set, a birthday task's title becomes "MMM dd | name part" instead of the raw
			/// task text.
			/// </summary>
			BirthdaysAppearWithDate = 1 << 0,
		}
		#region Constructor
		public OBVANEXTasksAdapter(Activity ctx, List<BaseItem> items, ETaskAdapterOptions options)
		{
		    _context = ctx;
		    this.items = items;
			this.options = options;
		    // Gets the inflater once here, and every row inflation in GetView goes through it.
		    inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
              vmTask = ServiceContainer.Resolve<TasksViewModel>();
              _vmTime = ServiceContainer.Resolve<TimeViewModel>();
              vmMain = ServiceContainer.Resolve<MainViewModel>();
            // Looked up once because the orange color is applied on every bind of an active
            // special-type task.
            colorOrange = _context.Resources.GetColor (Resource.Color.OBVANEX_orange);
            // The view model holds each adapter only weakly, and the handler removes itself once
            // its adapter has been collected.
            vmTask.ItemListChanged += new WeakItemListChangedHandler(this).OnItemListChanged;
		}
	    #endregion
		#region Properties
		public override int Count
		{
			get { return items.Count; }
		}

		
        /// <summary>
        /// Only task rows get a real ID. Group and birthday header rows return -1.
        /// </summary>
        public override long GetItemId(int position)
		{
			var taskItem = items[position] as OBVANEX_Task;
			return taskItem != null ? taskItem.ID : -1;
		}
		/// <summary>
		/// Any item that is neither a group nor a task falls through to the birthday header kind.
		/// The casts in GetView depend on this mapping.
		/// </summary>
		public override int GetItemViewType(int position)
		{
			if (items[position] is OBVANEXGroupItem)
				return (int)EItemType.Group;
			if (items[position] is OBVANEX_Task)
				return (int)EItemType.Task;
			return (int)EItemType.Birthdays;
		}

		/// <summary>
		/// Must match the three EItemType branches, because the list only hands back a convertView
		/// of the same type for recycling.
		/// </summary>
		public override int ViewTypeCount
		{
			get { return 3; }
		}
		#endregion

	    #region Layouts
		const int GROUP_LAYOUT = Resource.Layout.item_task_group;
		const int TASK_LAYOUT = Resource.Layout.item_task;

		const int IMAGE_EMAIL_SRC = Resource.Drawable.email_icon;
		const int IMAGE_CALL_SRC = Resource.Drawable.call_icon;
		const int IMAGE_TEXT_SRC = Resource.Drawable.text_icon;
		const int IMAGE_PAY_SRC = Resource.Drawable.pay_icon;
		const int IMAGE_ERRAND_SRC = Resource.Drawable.run_icon;
		const int IMAGE_LINK_SRC = Resource.Drawable.link_icon;
		#endregion
		/// <summary>
		/// Sets the date text only when EndDate is set. The caller checks this already before
		/// making the date label visible.
		/// </summary>
		private void PupulateTaskDate(ViewHolderTask holderT, OBVANEX_Task taskItem)
		{
			var taskEndDate = taskItem.EndDate;
			if (taskEndDate != null)
			{
				var formatter = new DateTimeFormatter (_context);
			    holderT.TvTaskDate.Text = formatter.FormatDateNoYear(taskEndDate.Value);
			}
		}
		/// <summary>
		/// Runs once per inflated task row. Later binds reuse these references from the holder
		/// instead of searching the view tree again.
		/// </summary>
		private void BindViewsFotTaskItem(View v, ViewHolderTask holderT)
		{
			holderT.Title = v.FindViewById<OBVANEX_HelveticaTV> (Resource.Id.tvTaskName);
            holderT.Title.Typeface =  TypeFaceProvider.Helvetica(_context);
			holderT.Action = v.FindViewById<ImageView> (Resource.Id.imgBtnAction);
			holderT.ActionLayout = v.FindViewById<RelativeLayout> (Resource.Id.imgActionContainer);
			holderT.BirthdayBtnArray = v.FindViewById<RelativeLayout> (Resource.Id.birthday_btn_array);
			holderT.PriorityFlag = v.FindViewById<ImageView> (Resource.Id.imgPriorityFlag);
			holderT.RepeatFlag = v.FindViewById<ImageView> (Resource.Id.imgRepeatFlag);
			holderT.PassedFlag = v.FindViewById<ImageView> (Resource.Id.imgOverDue);
			holderT.TvDropped = v.FindViewById<OBVANEX_HelveticaTV> (Resource.Id.tvDropped);
			holderT.SharedFlag = v.FindViewById<ImageView> (Resource.Id.imgSharedFlag);
			holderT.NoteFlag = v.FindViewById<ImageView> (Resource.Id.imgNoteFlag);
			holderT.BtnPost = v.FindViewById<ImageView> (Resource.Id.imgBtnPost);
			holderT.BtnGift = v.FindViewById<ImageView> (Resource.Id.imgBtnGift);
			holderT.BtnTrash = v.FindViewById<ImageView> (Resource.Id.imgBtnTrash);
			holderT.TvTaskDate = v.FindViewById<TextView> (Resource.Id.tvTaskEndDate);
		    holderT.TvTaskDate.Typeface = TypeFaceProvider.Helvetica (_context);
		}
		private static void BindViewsForGroup(View v, ViewHolderGroup holderG)
		{
			holderG.GroupTitle = v.FindViewById<OBVANEX_VW_BOLD_TV>(Resource.Id.txtGroupTitle);
			holderG.GroupDate = v.FindViewById<OBVANEX_VW_LIGHT_TV>(Resource.Id.txtGroupDate);
			holderG.GroupWeather = v.FindViewById<ImageView>(Resource.Id.imgGroupWeather);
			holderG.GroupDivider = v.FindViewById<OBVANEX_VW_LIGHT_TV>(Resource.Id.txtGroupDivider);
			holderG.Temperature = v.FindViewById<TextView>(Resource.Id.txtTemperature);
		    holderG.PlusBtn = v.FindViewById (Resource.Id.imgPlus);
		}

        /// <summary>
        /// Works out the title's maximum width from the screen width minus the fixed row chrome and
        /// the width of each flag that is visible right now. It has to run after every visibility
        /// in GetView has been set. For example, a 1080px screen with a 100px background, an 80px
        /// margin and 36px flags, where only the repeat and note flags show, gives 1080 - 100 - 80
        /// - 72 = 828px.
        /// </summary>
        private void CalculateTaskLabelMaxSize(ViewHolderTask holderT)
        {
            var display = _context.WindowManager.DefaultDisplay;
            var point = new Point ();
            display.GetSize(point);

            // The intrinsic width of the selected-row background drawable is taken as the space
            // the row's fixed end part uses.
            var width = point.X - _context.Resources.GetDrawable(Resource.Drawable.not_done_task_background_selected).IntrinsicWidth;
            width -= _context.Resources.GetDimensionPixelSize(Resource.Dimension.TIP_margin4040);

            // Repeat, shared, note, trash and action each take one flag width. The overdue flag
            // and the date label take their own dimensions. The priority flag is not counted.
            var flagWidth = _context.Resources.GetDimensionPixelSize(Resource.Dimension.Flag_width1212);
            if (holderT.RepeatFlag.Visibility == ViewStates.Visible)
                width -= flagWidth;

            if (holderT.SharedFlag.Visibility == ViewStates.Visible)
                width -= flagWidth;

            if (holderT.NoteFlag.Visibility == ViewStates.Visible)
                width -= flagWidth;
            if (holderT.BtnTrash.Visibility == ViewStates.Visible)
                width -= flagWidth;
            if (holderT.Action.Visibility == ViewStates.Visible)
                width -= flagWidth;
            if (holderT.PassedFlag.Visibility == ViewStates.Visible)
            {
                width -= _context.Resources.GetDimensionPixelSize(Resource.Dimension.ThreeDimension1616);
            }
            if (holderT.TvTaskDate.Visibility == ViewStates.Visible)
            {
                width -= _context.Resources.GetDimensionPixelSize(Resource.Dimension.Flag_width3838);
            }

            holderT.Title.SetMaxWidth(width);
        }

		/// <summary>
		/// Recycled views arrive with their holder in Tag from an earlier bind. Every branch
		/// therefore sets each state it depends on, in both directions, so a row does not keep
		/// state from another item.
		/// </summary>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var v = convertView;
			var item = items [position];
			var type = GetItemViewType (position);
			switch (type)
			{
			case (int)EItemType.Group:
				{
					if (v == null)
					{
						// Each group view gets its holder only when first inflated. Later binds
						// read the same holder back from Tag.
						v = inflater.Inflate(GROUP_LAYOUT
							, null);
						// Group headers have no click or long-press handlers and are marked not
						// long-clickable.
						v.SetOnClickListener (null);
						v.SetOnLongClickListener (null);
						v.LongClickable = false;
						var holderG = new ViewHolderGroup ();
						BindViewsForGroup (v, holderG);
						v.Tag = holderG;
					}
			        var holder = (ViewHolderGroup) v.Tag;

					// The add button is hidden on screens below extra-high density.
					if (_context.Resources.DisplayMetrics.DensityDpi < DisplayMetricsDensity.Xhigh)
					{
						holder.PlusBtn.Visibility = ViewStates.Gone;
					}
					// Group rows are chosen by GetItemViewType only when the item is a
					// OBVANEXGroupItem, so this cast always gets a non-null value here.
					var groupItem = (OBVANEXGroupItem)item;
					if (groupItem != null)
					{
						holder.GroupTitle.Text = groupItem.Text;
						var endDate = groupItem.EndDate;

						// The plus button and the weather area depend on how the view model groups
						// tasks. Any sort mode other than Date or Label leaves them as the
						// recycled view had them.
						switch (vmTask.SortBy)
						{
							case EGroupBy.Date:
								// The click passes the group's date as ticks, so the add screen
								// can open with that day already chosen.
								holder.PlusBtn.SetOnClickListener(new OnClickListenerWCallback (() => 
									{
										var activityIntent = new Intent(_context, typeof(AddItemActivity));	

										activityIntent.PutExtra("me.valtebex.www.SelectedDate", groupItem.EndDate.Value.Ticks);
										_context.StartActivity(activityIntent);
									}));
								// Only the today and tomorrow headers show weather, a short
								// weekday and an upper-case title. Every other date clears these
								// fields so a recycled header does not keep them.
								if (endDate != null && (endDate.Value.Date == DateTime.Today.Date || endDate.Value.Date == DateTime.Today.AddDays(1).Date))
								{
									var dateFormatter = new DateTimeFormatter(_context);
									holder.GroupDate.Text = dateFormatter.DayOfWeekNoYearShort(groupItem.EndDate.Value).ToUpper();
									holder.GroupTitle.Text = groupItem.Text.ToUpper();
									holder.GroupWeather.Visibility = ViewStates.Visible;
									holder.Temperature.Visibility = ViewStates.Visible;
									// Tags mark whether the weather views show today or tomorrow.
									holder.GroupWeather.Tag = DateTime.Now.Date == endDate.Value.Date ? "TodayWeather" : "TomorrowWeather";
									holder.Temperature.Tag = DateTime.Now.Date == endDate.Value.Date ? "TodayTemp" : "TomorrowTemp";

									// WeatherData index 0 is today's icon and index 1 is
									// tomorrow's. The temperature comes from the matching getter.
									var weatherIcon = DateTime.Now.Date == endDate.Value.Date ? vmTask.WeatherData[0] : vmTask.WeatherData[1];
									var temperature = DateTime.Now.Date == endDate.Value.Date ? vmTask.GetWeatherTempToday() : vmTask.GetWeatherTempTomorrow();

									if (temperature != null) holder.Temperature.Text = temperature;
									// An icon index of 0 leaves the image unchanged.
									if (weatherIcon != 0)
									{
										// Today's icon follows the current hour, day or night.
										// Tomorrow always gets the daytime icon.
										var res = DateTime.Now.Date == endDate.Value.Date ? GetIconResource(weatherIcon) : GetDayIconResource(weatherIcon);
										holder.GroupWeather.SetImageResource(res);
									}

									holder.GroupDivider.Visibility = ViewStates.Visible;
								}
								else
								{
									holder.GroupWeather.Visibility = ViewStates.Gone;
									// Invisible rather than Gone, so the temperature keeps its
									// space in the date grouping. The label branch uses Gone.
									holder.Temperature.Visibility = ViewStates.Invisible;
									holder.GroupDate.Text = string.Empty;
									holder.GroupDivider.Visibility = ViewStates.Gone;
								}
								break;
							case EGroupBy.Label:
								//open add-item-screen already with selected label. deliver labelname or ID
								var availiableLabels = TFMDBManager.GetLabels ();
								// Matches the label by exact text against the group title. If
								// nothing matches, the add screen opens without a label extra.
								var groupMasterLabel = availiableLabels.FirstOrDefault (masterLabel => masterLabel.LabelText == groupItem.Text);
								holder.PlusBtn.SetOnClickListener (new OnClickListenerWCallback (() => 
									{
										var activityIntent = new Intent (_context, typeof(AddItemActivity));	
										if (groupMasterLabel != null)
										{
											activityIntent.PutExtra ("me.valtebex.www.TaskLabel", groupMasterLabel.ID);
										}
										_context.StartActivity (activityIntent);
									}));

								holder.GroupWeather.Visibility = ViewStates.Gone;
								holder.Temperature.Visibility = ViewStates.Gone;
								holder.GroupDate.Text = string.Empty;
								holder.GroupDivider.Visibility = ViewStates.Gone;
								break;
						}
					}
					break;
				}
			case (int)EItemType.Task:
				{
				    if (v == null)
					{
						// Inflated against the parent without attaching, so the row's layout
						// parameters are resolved for this list.
						v = inflater.Inflate(TASK_LAYOUT, parent, false);
						var holderT = new ViewHolderTask();

					    BindViewsFotTaskItem(v, holderT);
						v.Tag = holderT;
					}
					else
					{
						// Rows hidden by the trash animation end as Gone, so a recycled task view
						// is made visible again here.
						v.Visibility = ViewStates.Visible;
					}
					var holder = (ViewHolderTask) v.Tag;
					var task = (OBVANEX_Task) item;
				    // Stores the bound task so later code in this bind can read it from the
				    // holder.
				    holder.Task = task;

					switch ((EItemStatus)((OBVANEX_Task) item).Status)
					{
						case EItemStatus.Active:
				            if (SpecialTypesList.Contains((ETaskType)((OBVANEX_Task) item).TaskType))
				            {
				                holder.Title.SetTextColor (colorOrange);
				            }
				            else
				            {
				                holder.Title.SetTextColor (_context.Resources.GetColor (Resource.Color.OBVANEX_black));
				            }
							// Active rows clear any strikethrough left from a completed task that
							// used this view before.
							holder.Title.PaintFlags &= ~PaintFlags.StrikeThruText;
							break;
						case EItemStatus.Completed:
							holder.Title.PaintFlags |= PaintFlags.StrikeThruText;
							holder.Title.SetTextColor (_context.Resources.GetColor (Resource.Color.OBVANEX_grey));
							break;
					}
				    if (options.HasFlag(ETaskAdapterOptions.BirthdaysAppearWithDate) && task.TaskType == (int) ETaskType.Birthday)
				    {
				        // Expects EndDate to be set and Text to contain '-'. The part after the
				        // first '-' is shown. For example, Text "A-B" ending on 5 March gives "Mar
				        // 05 | B". Black here overrides the color chosen by status.
				        holder.Title.Text = string.Format("{0} | {1}",task.EndDate.Value.ToString("MMM dd"), task.Text.Split('-')[1]);
                        holder.Title.SetTextColor(Color.Black);
				    }
				    else
				    {
                        holder.Title.Text = items[position].Text;
                    }

					// Completed tasks swap the action button for a delete button. Other statuses
					// do the reverse below.
					if (task.Status == (int) EItemStatus.Completed)
					{
						holder.BtnTrash.Visibility = ViewStates.Visible;
						holder.Action.Visibility = ViewStates.Gone;
						holder.Action.Enabled = false;
						holder.BtnTrash.Enabled = true;

						holder.BtnTrash.SetOnClickListener (new TrashClickListener( () =>
							{
								Activities.Main.DisplayFirstDeleteDialogIfNeeded(_context);
								Sound_Utility.Delete();

								//Select item by id, so that it will mark as deleted in api, and so that other functions can use it
								vmTask.LoadSelectedItem(task.ID);

								// The original X is kept so it can be restored after the
								// slide-out. The recycled view would otherwise come back
								// off-screen.
								var xPos = v.GetX();

								// Slides the row to x = 600 and fades it out over 300 ms. The
								// delete, the reminder cancel and the view reset run only when the
								// animation ends.
								v.Animate().X(600).Alpha(0).SetDuration(300).SetListener(new AnimationEndListener(
										() => 
										{
											vmTask.DeleteItem(task);
											
											//If it had reminders, cancel them
											if (vmTask.SelectedItem.Reminder != null)
											{
												// Passing null for the ID cancels any notification
												// set for this task.
												new RemindersHandler(v.Context).SetNotification(vmTask.SelectedItem.ID, null);
											}
											// Restores position and opacity before hiding the row,
											// because the same view can be reused for another
											// item.
											v.SetX(xPos);
											v.Alpha = 1;
											v.Visibility = ViewStates.Gone;

				                            OBVANEXApp.OnSignificantEvent(_context);
										})).Start();
							    // The analytics hit is sent at click time, before the animation
							    // finishes.
							    OBVANEXApp.SendHitAsync (HitCategory.TaskScreen, HitAction.DeleteTaskByRightButton);
							}));
					}
					else
					{
						//Reset delete button visibility
						holder.BtnTrash.Visibility = ViewStates.Gone;
						// Both buttons are re-enabled or disabled as well as shown or hidden,
						// because a recycled row may come from a completed task.
						holder.BtnTrash.Enabled = false;
						holder.Action.Enabled = true;
						holder.Action.Visibility = ViewStates.Visible;
						
						switch ((ETaskType)task.TaskType)
						{
							case ETaskType.Note:
								holder.Action.Visibility = ViewStates.Gone;
								break;
							case ETaskType.Pay:
						        holder.Action.SetImageResource(IMAGE_PAY_SRC);
						        holder.Action.SetOnClickListener(new ActionClickListener(ETaskType.Pay, task));
						        break;
						    case ETaskType.SubAccount:
						        // A sub-account task shows its pay action only when it has a
						        // third-party ID and a resolved sub-account with a non-empty URL.
						        // Otherwise the action is hidden.
						        var subAccount = !string.IsNullOrEmpty(task.ThirdPartyId)
						                             ? TasksViewModel.GetTaskSubAccount(task.ThirdPartyId)
						                             : null;
						        if (subAccount != null && !string.IsNullOrEmpty(subAccount.SubAccountURL))
						        {
						            holder.Action.SetImageResource(IMAGE_PAY_SRC);
						            holder.Action.SetOnClickListener(new ActionClickListener(ETaskType.SubAccount, task));
						        }
						        else
						        {
                                    holder.Action.Visibility = ViewStates.Gone;
						        }
						        break;
                            case ETaskType.Birthday:
								// Birthday rows show the action container. The event button opens
								// the post and gift panel, and the post and gift buttons act on
								// this task.
								holder.ActionLayout.Visibility = ViewStates.Visible;
                                holder.Action.SetImageResource(Resource.Drawable.EventIcon);
                                holder.Action.SetOnClickListener(new BdayClickListener(v));
								holder.BtnPost.SetOnClickListener(new FbPostClickListener(task.ID));
								holder.BtnGift.SetOnClickListener(new GiftBtnClickListener(task));
								break;
                            case ETaskType.Recipes:
                                holder.Action.SetImageResource(IMAGE_ERRAND_SRC);
                                holder.Action.SetOnClickListener(new ActionClickListener(ETaskType.Recipes, task));
                                break;
                            case ETaskType.Appointment:
                                holder.Action.SetImageResource(Resource.Drawable.EventIcon);
                                holder.Action.SetOnClickListener(new ActionClickListener(ETaskType.Appointment, task));
                                break;
							case ETaskType.TelephoneCalleSoon:
								holder.Action.SetImageResource(IMAGE_CALL_SRC);
								holder.Action.SetOnClickListener(new ActionClickListener(ETaskType.TelephoneCalleSoon, task));
								break;
							case ETaskType.SendText:
								holder.Action.SetImageResource(IMAGE_TEXT_SRC);
								holder.Action.SetOnClickListener(new ActionClickListener(ETaskType.SendText, task));
								break;
							case ETaskType.SendEmail:
								holder.Action.SetImageResource(IMAGE_EMAIL_SRC);
								holder.Action.SetOnClickListener(new ActionClickListener(ETaskType.SendEmail, task));
								break;
							case ETaskType.Links:
								holder.Action.SetImageResource(IMAGE_LINK_SRC);
								holder.Action.SetOnClickListener(new ActionClickListener(ETaskType.Links, task));
								break;
							default:
								holder.Action.Visibility = ViewStates.Gone;
								break;
						}
					}

					//Set priority flag
				    switch ((ETaskPriority)((OBVANEX_Task) items[position]).Priority)
				    {
				        case ETaskPriority.Normal:
				            // Invisible rather than Gone, so normal-priority rows keep the flag's
				            // space and titles line up with high-priority rows.
				            holder.PriorityFlag.Visibility = ViewStates.Invisible;
				            break;
				        case ETaskPriority.High:
				            holder.PriorityFlag.Visibility = ViewStates.Visible;
				            break;
				    }

				    if (task.IsRepeated)
				    {
				        holder.RepeatFlag.Visibility = ViewStates.Visible;
				    }
				    else
				    {
				        holder.RepeatFlag.Visibility = ViewStates.Gone;
				    }

					var endDate = task.EndDate;
					// My Links tasks never show as overdue. All-day tasks count as overdue only
					// once their date is before today, so one due today is not overdue even after
					// its time has passed. Timed tasks are overdue as soon as EndDate is before
					// now.
					if (endDate != null
					    && (endDate < DateTime.Now && !task.IsMyLinks)
					    && ((task.AllDay && endDate < DateTime.Today)
					        || (!task.AllDay && endDate < DateTime.Now)))
					{
						v.FindViewById<ImageView>(Resource.Id.imgOverDue).Visibility = ViewStates.Visible;
					}
					else
					{
						v.FindViewById<ImageView>(Resource.Id.imgOverDue).Visibility = ViewStates.Gone;
					}
				    holder.SharedFlag.Visibility = task.ShareParticipants != null && task.ShareParticipants.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
				    holder.NoteFlag.Visibility = task.Notes.Count > 0 ? ViewStates.Visible : ViewStates.Gone;

					// Shows the new due date once after a drag-drop. Drop sets HasDropped, and
					// clearing it here stops later binds from showing it again.
					if (task.HasDropped && !task.IsInstrucational)
					{
                        if(task.EndDate == null)
                            holder.TvDropped.Text = "No due date set";
                        else
                        {
                            var cal = task.EndDate.Value.ToJavaDate();
                            Java.Text.DateFormat dateFormat = Android.Text.Format.DateFormat.GetMediumDateFormat(_context);
                            Java.Text.DateFormat timeFormat = Android.Text.Format.DateFormat.GetTimeFormat(_context);
                            // All-day tasks show only the medium date. Timed tasks also show the
                            // time, in the device's date and time formats.
                            var taskDate = task.AllDay ? dateFormat.Format(cal) : string.Format("{0} {1}", dateFormat.Format(cal), timeFormat.Format(cal));

                            holder.TvDropped.Text = Vernacular.Catalog.Format(Vernacular.Catalog.GetString("New time: {0}" ), taskDate);
						}
						holder.TvDropped.Visibility = ViewStates.Visible;
					    // The notice hides itself after 2000 ms, even if the row has been rebound
					    // by then.
					    holder.TvDropped.PostDelayed(() =>
					                                     {
					                                         holder.TvDropped.Visibility = ViewStates.Invisible;
					                                     }, 2000);
					    

						task.HasDropped = false;
					}

					//Set the date flag when sorted by label
				    if (vmTask.SortBy == EGroupBy.Label && endDate != null && !holder.Task.IsMyLinks)
				    {
				        holder.TvTaskDate.Visibility = ViewStates.Visible;
				        PupulateTaskDate(holder, (OBVANEX_Task)items[position]);
				    }
				    else
				    {
				        holder.TvTaskDate.Visibility = ViewStates.Gone;
				    }

				    // Must stay last in the task branch, because it reads the visibility of the
				    // flags set above.
				    CalculateTaskLabelMaxSize(holder);
				    break;
				}
               case (int)EItemType.Birthdays:
				{
					// The cast relies on GetItemViewType sending only non-group, non-task items
					// here.
					var birthdaysGroup = (BirthdaysGroup) items[position];

					// Birthday headers keep no holder, so the title view is looked up again on
					// every bind.
					if (v == null)
					{
						v = inflater.Inflate(Resource.Layout.item_birthday_group, parent, false);
						var txt = v.FindViewById<TextView>(Resource.Id.txtBirthdayGroupTitle);
                        txt.Typeface = TypeFaceProvider.Helvetica(_context);
					}
					var titleTextView = v.FindViewById<TextView>(Resource.Id.txtBirthdayGroupTitle);
					titleTextView.Text = birthdaysGroup.Text;
					break;
				}
			}
			return v;
		}

        /// <summary>
        /// Day is when the current hour is 6 to 19 inclusive. For example, at 20:00 index 3 gives
        /// the night icon Icon3n. Only indices 1, 3 to 9 and 12 to 14 are mapped, and any other
        /// index returns -1.
        /// </summary>
        public static int GetIconResource(int weatherIconIndex)
        {
            var hour = DateTime.Now.TimeOfDay.Hours;
            var isDay = 20 > hour && hour > 5;
            switch (weatherIconIndex)
            {
                case 1:
                    if (isDay)
                        return Resource.Drawable.Icon1;
                    else
                        return Resource.Drawable.Icon1n;
                case 3:
                    if (isDay)
                        return Resource.Drawable.Icon3;
                    else
                        return Resource.Drawable.Icon3n;
                case 4:
                    if (isDay)
                        return Resource.Drawable.Icon4;
                    else
                        return Resource.Drawable.Icon4n;
                case 5:
                    if (isDay)
                        return Resource.Drawable.Icon5;
                    else
                        return Resource.Drawable.Icon5n;
                case 6:
                    if (isDay)
                        return Resource.Drawable.Icon6;
                    else
                        return Resource.Drawable.Icon6n;
                case 7:
                    if (isDay)
                        return Resource.Drawable.Icon7;
                    else
                        return Resource.Drawable.Icon7n;
                case 8:
                    if (isDay)
                        return Resource.Drawable.Icon8;
                    else
                        return Resource.Drawable.Icon8n;
                case 9:
                    if (isDay)
                        return Resource.Drawable.Icon9;
                    else
                        return Resource.Drawable.Icon9n;
                case 12:
                    if (isDay)
                        return Resource.Drawable.Icon12;
                    else
                        return Resource.Drawable.Icon12n;
                case 13:
                    if (isDay)
                        return Resource.Drawable.Icon13;
                    else
                        return Resource.Drawable.Icon13n;
                case 14:
                    if (isDay)
                        return Resource.Drawable.Icon14;
                    else
                        return Resource.Drawable.Icon14n;
                default:
                    return -1;
            }
        }
        /// <summary>
        /// Same index mapping as GetIconResource, but always the daytime icon. GetView uses it for
        /// tomorrow's weather.
        /// </summary>
        public static int GetDayIconResource(int weatherIconIndex)
        {
            switch (weatherIconIndex)
            {
                case 1:
                    return Resource.Drawable.Icon1;
                case 3:
                    return Resource.Drawable.Icon3;
                case 4:
                    return Resource.Drawable.Icon4;
                case 5:
                    return Resource.Drawable.Icon5;
                case 6:
                    return Resource.Drawable.Icon6;
                case 7:
                    return Resource.Drawable.Icon7;
                case 8:
                    return Resource.Drawable.Icon8;
                case 9:
                    return Resource.Drawable.Icon9;
                case 12:
                    return Resource.Drawable.Icon12;
                case 13:
                    return Resource.Drawable.Icon13;
                case 14:
                    return Resource.Drawable.Icon14;
                default:
                    return -1;
            }
        }

		/// <summary>
		/// Captures the task at bind time, so a recycled row gets a new listener with its own task.
		/// </summary>
		class GiftBtnClickListener : Object, View.IOnClickListener
		{
			readonly OBVANEX_Task task;
			public GiftBtnClickListener(OBVANEX_Task task)
			{
			    this.task = task;
			}
			
			public void OnClick(View v)
			{
				var uManager = new ActionManager (v.Context);
                uManager.Gift(task);
            }
		}
		/// <summary>
		/// Holds only the task ID and passes it to ActionManager.Post.
		/// </summary>
		class FbPostClickListener : Object, View.IOnClickListener
		{
            readonly int taskID;
            public FbPostClickListener(int taskID)
			{
			    this.taskID = taskID;
			}
			
			public void OnClick(View v)
			{
                var manager = new ActionManager (v.Context);
                manager.Post (taskID);
			}
		}
		/// <summary>
		/// The clicked button's Selected state records whether the post and gift panel is open.
		/// Each click flips it after starting the matching animation.
		/// </summary>
		class BdayClickListener : Object, View.IOnClickListener
		{
			readonly View rowView;
			public BdayClickListener(View rowView)
			{
			    this.rowView = rowView;
			}
			
			public void OnClick(View v)
			{
				var screenWidth = v.Resources.DisplayMetrics.WidthPixels;
				var btnsBacground = rowView.FindViewById<RelativeLayout>(Resource.Id.postGiftPanel);
				// Closing slides the panel back to the screen's right edge, fades it, and makes it
				// invisible only when the animation ends.
				if (v.Selected)
				{
					btnsBacground.Animate()
						.X(screenWidth)
						.Alpha(0)
						.SetListener(new AnimationEndListener(() =>
							{
								btnsBacground.Visibility = ViewStates.Invisible;
							}))
						.Start();
				}
				else
				{
					btnsBacground.Visibility = ViewStates.Visible;
					// Opening first puts the panel just off the right edge, then slides it left
					// into view.
					btnsBacground.SetX(screenWidth);
					if (MainViewModel.IsUsRegion)
					{
						// In the US region the panel slides in by the width of the button
						// background view.
						btnsBacground.Animate()
							.Alpha(1)
							.XBy(-(rowView.FindViewById<View> (Resource.Id.btnsBacground).LayoutParameters.Width))
							.Start();
					}
					else
					{
						// Outside the US region the post and gift buttons are hidden, and the
						// panel slides in a fixed 110 dp.
						btnsBacground.FindViewById (Resource.Id.imgBtnPost).Visibility = ViewStates.Gone;
						btnsBacground.FindViewById (Resource.Id.imgBtnGift).Visibility = ViewStates.Gone;

						btnsBacground.Animate()
							.Alpha(1)
							.XBy(-Helper.DpToPx (110))
							.Start();
					}
				}
				v.Selected = !v.Selected;
			}
		}
	    /// <summary>
	    /// Wraps a delegate as an Android click listener. A null callback makes clicks do nothing.
	    /// </summary>
	    class TrashClickListener : Object, View.IOnClickListener
	    {
	        private readonly Action callback;
	        public TrashClickListener(Action callback)
	        {
	            this.callback = callback;
	        }

	        public void OnClick(View v)
	        {
	            if(callback != null)
                    callback();
	        }
	    }


	    /// <summary>
	    /// Keeps only a weak reference to the adapter. The view model's event therefore does not
	    /// keep a dropped adapter alive, and it refreshes only adapters that still exist.
	    /// </summary>
	    private class WeakItemListChangedHandler
	    {
	        private readonly WeakReference<OBVANEXTasksAdapter> adapter;
	        public WeakItemListChangedHandler(OBVANEXTasksAdapter adapter)
	        {
	            this.adapter = new WeakReference<OBVANEXTasksAdapter>(adapter);
	        }

	        public void OnItemListChanged(object sender, EventArgs e)
	        {
	            OBVANEXTasksAdapter target;
	            if (adapter.TryGetTarget(out target))
	                target.NotifyDataSetChanged();
	            else
	                vmTask.ItemListChanged -= OnItemListChanged;
	        }
	    }

	    #region Drag and dorp
	    /// <summary>
	    /// Position 0 returns null, like the header row Drop treats as fixed at the top. Other
	    /// items are wrapped as Java objects for the list.
	    /// </summary>
	    public override Object GetItem(int position)
		{
			return position > 0 ? items[position].ToJavaObject() : null;
		}

		/// <summary>
		/// Repeated tasks and label grouping refuse the drop with a toast before the list is
		/// touched. Otherwise the item moves and the view model learns its new index.
		/// </summary>
		public void Drop(int from, int to)
		{
		    var task = (OBVANEX_Task) items[from];

			if (task.IsRepeated)
			{
				Toast.MakeText(_context, Vernacular.Catalog.GetString("Repeated tasks can't be dragged"), ToastLength.Short).Show();
				return;
			}
			if (vmTask.SortBy == EGroupBy.Label)
			{
				Toast.MakeText(_context, Vernacular.Catalog.GetString("Dragging is not yet supported in label view"), ToastLength.Short).Show();
				return;
			}

		    // Compared before the target is adjusted, so a drop that clamping would move is still
		    // applied.
		    if (to == from) return;
		    // can't be placed above header
		    if (to == 0)
		    {
		        // Index 0 is the header, so a drop there lands just below it.
		        to = 1;
		    }
		    // can't be dropped above MyLinks
		    if (items[to] is OBVANEX_Task && ((OBVANEX_Task)items[to]).IsMyLinks)
		    {
		        // Moves down only one slot, past a single My Links task at the target.
		        to++;
		    }
		    var selectedItem = items[from];

            task.HasDropped = true;
            // Insert uses indices of the list after removal. For example, moving from 2 to 5 takes
            // the item out at 2, and it ends at index 5 of the final list.
            items.RemoveAt(from);
		    items.Insert(to, selectedItem);

		    // Called after the move, so the view model sees the item at its new index.
		    vmTask.UpdateDroppedTask(to);
		    // The redraw binds the moved task with HasDropped set, which shows its new-time notice
		    // once.
		    NotifyDataSetChanged ();
		}
		#endregion
	}
}
