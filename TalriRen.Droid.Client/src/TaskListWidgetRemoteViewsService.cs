/*
 * Supplies the rows of the task-list widget. The service gives each widget instance its own
 * factory. On every refresh the factory reloads the items from TasksViewModel and the tapped
 * position from shared preferences, and GetViewAt turns each item into a RemoteViews row. Task
 * items get a row with status markers and buttons; their fill-in intents merge with the provider's
 * broadcast template and carry an action and the task as JSON back to
 * TaskListAppWidgetProvider.OnReceive. All other items become a tappable text image that opens the
 * app.
 */
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using TalriRen.Data;
using TalriRen.Droid.Client.Utilities;
using Newtonsoft.Json;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using System;


namespace TalriRen.Droid.Client
{
    [Service(Permission = "android.permission.BIND_REMOTEVIEWS")]
    public class TaskListWidgetRemoteViewsService : RemoteViewsService
    {
		/// <summary>
		/// items stays null until OnDataSetChanged runs, and Count treats null as an empty list.
		/// </summary>
		private class TaskListWidgetRemoteViewFactory : Java.Lang.Object, RemoteViewsService.IRemoteViewsFactory
        {
            private List<BaseItem> items;
            private Context context;
            private int appWidgetId;

			/// <summary>
			/// The grouping mode; a row's date label shows only when this is Date.
			/// </summary>
			private EGroupBy sortBy = EGroupBy.List;
			/// <summary>
			/// Index of the last tapped row, or -1 for none; GetViewAt shows the complete button on
			/// the row at this index.
			/// </summary>
			private int clickPos = -1;

			public TaskListWidgetRemoteViewFactory(Context context, Intent intent)
            {
                this.context = context;
                appWidgetId = intent.GetIntExtra(AppWidgetManager.ExtraAppwidgetId,
                                                 AppWidgetManager.InvalidAppwidgetId);
            }

            /// <summary>
            /// Every row reports ID 0; HasStableIds returns false, so the host does not use these
            /// IDs to match rows.
            /// </summary>
            public long GetItemId(int position)
            {
                return 0;
            }

			/// <summary>
			/// Draws the text into a bitmap 700 pixels wide, with a height of DpToPx(42) rounded
			/// and the baseline 10 pixels above the bottom; text beyond 700 pixels is cut off. For
			/// example, if DpToPx(42) gives 84, the baseline sits at y = 74.
			/// </summary>
			public Bitmap CreateBitmapText(string text, float dpFontSize, Color color)
			{

				var heightPX = Convert.ToInt32(Helper.DpToPx(42));
				Bitmap bitmapText = Bitmap.CreateBitmap(700, heightPX, Bitmap.Config.Argb4444);
				var canvas = new Canvas(bitmapText);
				var paint = new Paint();
				var font = TypeFaceProvider.VolkswagenNormal(context);

				paint.AntiAlias = true;
				paint.SubpixelText = true;
				paint.SetTypeface(font);
				paint.SetStyle(Paint.Style.Fill);
				paint.Color = color;
				paint.TextSize = dpFontSize;
				paint.TextAlign = Paint.Align.Left;

				canvas.DrawText(text, 0, heightPX - 10, paint);
				return bitmapText;
			}


			/// <summary>
			/// Items that are not OBVANEX_Task use the second layout, which is why ViewTypeCount is
			/// 2.
			/// </summary>
			public RemoteViews GetViewAt(int position)
            {
                var item = items[position] as OBVANEX_Task;

                //if there are some tasks in Lists load into one view it widget_task_row element
                if (item != null)
                {
                    var view = new RemoteViews(context.PackageName, Resource.Layout.widget_task_row);

					view.SetTextViewText(Resource.Id.RemoubderText, items[position].Text);

                    // Other priorities use Invisible, so the icon's space is kept and rows stay
                    // aligned.
                    if ((item).Priority == (int)ETaskPriority.High)
                    {
                        view.SetViewVisibility(Resource.Id.ReminderTaskIconView, ViewStates.Visible);
                    }
                    else
                    {
                        view.SetViewVisibility(Resource.Id.ReminderTaskIconView, ViewStates.Invisible);
                    }

					// The repeat icon uses Gone, so a row for a task that does not repeat gives up
					// that slot entirely.
					if (item.IsRepeated)
					{
                        view.SetViewVisibility(Resource.Id.RepeatTaskIconView, ViewStates.Visible);
					}
					else
					{
                        view.SetViewVisibility(Resource.Id.RepeatTaskIconView, ViewStates.Gone);
					}

					// Overdue marker: an all-day task counts once its end date is before today, a
					// timed task once it is before now, and IsMyLinks items never show it. For
					// example, an all-day task ending at midnight today is earlier than Now but
					// not earlier than Today, so it gets no marker.
					if (item.EndDate != null && item.EndDate < DateTime.Now && !item.IsMyLinks &&
					    ((item.AllDay && item.EndDate < DateTime.Today) || (item.EndDate < DateTime.Now &&
					                                                        !item.AllDay)))
					{
                        view.SetViewVisibility(Resource.Id.RedMarkerView, ViewStates.Visible);
					}
					else
					{
                        view.SetViewVisibility(Resource.Id.RedMarkerView, ViewStates.Gone);
					}

                    // Hidden by default; the branches below decide whether the action button
                    // shows.
                    view.SetViewVisibility(Resource.Id.ButtonRedView, ViewStates.Invisible);

                    // Completed rows get the faded background and secondary text colour, and a
                    // remove button takes the place of the action button.
                    if (item.Status == (int)EItemStatus.Completed)
                    {
						view.SetInt(Resource.Id.RemoubderText, "setBackgroundResource", Resource.Drawable.CompletedTaskBackground);
						view.SetTextColor(Resource.Id.RemoubderText, context.Resources.GetColor(Resource.Color.secondary_text_default_material_light));
						// Tapping the body of a completed row sends an intent with no action and
						// no position, so OnReceive takes no branch.
						var fillInIntent = new Intent();
                        view.SetOnClickFillInIntent(Resource.Id.EmptyBtnView, fillInIntent);
                        view.SetViewVisibility(Resource.Id.ButtonRedView, ViewStates.Gone);
                        view.SetViewVisibility(Resource.Id.RemoveBtn, ViewStates.Visible);

						// The remove button sends the task as JSON with the remove action.
						var otherFillInIntentDel = new Intent();
						var removeTaskBundle = new Bundle();
						removeTaskBundle.PutString("TaskObj", JsonConvert.SerializeObject(item));
						otherFillInIntentDel.PutExtras(removeTaskBundle);
						otherFillInIntentDel.SetAction("example.taskplanner.www.WidgetRemoveTask");
						view.SetOnClickFillInIntent(Resource.Id.RemoveBtn, otherFillInIntentDel);

                    }
					else
					{
                        view.SetViewVisibility(Resource.Id.RemoveBtn, ViewStates.Gone);
						// Resource 0 removes any background, undoing the completed style.
						view.SetInt(Resource.Id.RemoubderText, "setBackgroundResource", 0);
                        view.SetViewVisibility(Resource.Id.ButtonRedView, ViewStates.Visible);

						// Picks the action icon for each task type. Email and unlisted types hide
						// the button, and credentials show it only when a sub-account with a URL
						// exists.
						switch ((ETaskType)item.TaskType)
						{
							case ETaskType.Email:
                                view.SetViewVisibility(Resource.Id.ButtonRedView, ViewStates.Invisible);                            
								break;
							case ETaskType.PhoneNumber:
                                view.SetImageViewResource(Resource.Id.ButtonRedView, Resource.Drawable.MessageIcon);
								break;
							case ETaskType.AccountCredentials:
								var subAccount = !string.IsNullOrEmpty(item.ThirdPartyId) ? TasksViewModel.GetTaskSubAccount(item.ThirdPartyId) : null;
								if (subAccount != null && !string.IsNullOrEmpty(subAccount.SubAccountURL))
								{

                                    view.SetImageViewResource(Resource.Id.ButtonRedView, Resource.Drawable.MessageIcon);
								}
								else
								{
                                    view.SetViewVisibility(Resource.Id.ButtonRedView, ViewStates.Invisible);
								}
                                break;
							case ETaskType.Website:
                                view.SetImageViewResource(Resource.Id.ButtonRedView, Resource.Drawable.WEBIcon);
								break;
							case ETaskType.Location: 
                                view.SetImageViewResource(Resource.Id.ButtonRedView, Resource.Drawable.MapsIcon);    
                                break;
							case ETaskType.Appointment: 
                                view.SetImageViewResource(Resource.Id.ButtonRedView, Resource.Drawable.WEBIcon);
							    break;
							case ETaskType.ShoppingList: 
                                view.SetImageViewResource(Resource.Id.ButtonRedView, Resource.Drawable.ShoppingListIcon);
							    break;
							case ETaskType.Contact: 
                                view.SetImageViewResource(Resource.Id.ButtonRedView, Resource.Drawable.ContactsIcon);
							    break;
							case ETaskType.Notes: 
                                view.SetImageViewResource(Resource.Id.ButtonRedView, Resource.Drawable.NotesIcon);
							    break;
							case ETaskType.Network: 
                                view.SetImageViewResource(Resource.Id.ButtonRedView, Resource.Drawable.NetworkIcon);
							    break;
							default:
                                view.SetViewVisibility(Resource.Id.ButtonRedView, ViewStates.Invisible);
							    break;
						}

						var otherFillInIntent = new Intent();
						var redBtnBundle = new Bundle();
						redBtnBundle.PutString("TaskObj", JsonConvert.SerializeObject(item));
						otherFillInIntent.PutExtras(redBtnBundle);
					    otherFillInIntent.SetAction("example.taskplanner.www.WidgetActionClicked");
					    view.SetOnClickFillInIntent(Resource.Id.ButtonRedView, otherFillInIntent);

                        if (item.TaskType == 666 && item.Status != (int)EItemStatus.Completed)
                        {
							view.SetTextColor(Resource.Id.RemoubderText, context.Resources.GetColor(Resource.Color.material_grey_800));
                        }
                        else
                        {
                            view.SetTextColor(Resource.Id.RemoubderText, context.Resources.GetColor(Resource.Color.primary_text_default_material_light));
                        }
                        // Tapping the row body sends its position; OnReceive saves it, so the next
                        // refresh shows the complete button here.
                        var pendingIntent = new Intent();

                        var pendingTransitionBundle = new Bundle();
                        pendingTransitionBundle.PutInt("example.taskplanner.www.WidgetRowClickPos", position);
                        pendingIntent.PutExtras(pendingTransitionBundle);
                        view.SetOnClickFillInIntent(Resource.Id.EmptyBtnView, pendingIntent);
                        
					}

					// The end date is shown without the year only when grouping by date and the
					// item has an end date.
					if (sortBy == EGroupBy.Date && items[position].EndDate.HasValue)
					{
                        view.SetViewVisibility(Resource.Id.DateTextView, ViewStates.Visible);
                        var _formatter = new DateTimeFormatter(context);
                        view.SetTextViewText(Resource.Id.DateTextView, _formatter.FormatDateNoYear(items[position].EndDate.Value));
                    }
                    else
                    {
                        view.SetViewVisibility(Resource.Id.DateTextView, ViewStates.Gone);
                    }

					// On the tapped row the complete button replaces the action button and sends
					// the task with the complete action. The position is an index into the list
					// from the last refresh.
					if (clickPos == position)
					{
                        view.SetViewVisibility(Resource.Id.CompleteBtnView, ViewStates.Visible);
                        view.SetViewVisibility(Resource.Id.ButtonRedView, ViewStates.Gone);

                        var otherFillInIntentComplete = new Intent();
                        var completeTaskBundle = new Bundle();
                        completeTaskBundle.PutString("TaskObj", JsonConvert.SerializeObject(item));
                        otherFillInIntentComplete.PutExtras(completeTaskBundle);
                        otherFillInIntentComplete.SetAction("example.taskplanner.www.WidgetCompleteTask");
                        view.SetOnClickFillInIntent(Resource.Id.CompleteBtnView, otherFillInIntentComplete);
					}
					else
                    {
                        view.SetViewVisibility(Resource.Id.CompleteBtnView, ViewStates.Gone);
                    }
                    return view;
                }
                //if not load it widget_task_remaind_btn element
                else
                {
                    var view = new RemoteViews(context.PackageName, Resource.Layout.widget_task_remaind_btn);
                    // The text becomes a bitmap drawn at DpToPx(22) with the typeface from
                    // TypeFaceProvider, and is set as an image rather than as text.
                    var bitReminder = CreateBitmapText(items[position].Text, Helper.DpToPx(22), context.Resources.GetColor(Resource.Color.primary_text_default_material_light));

                    view.SetImageViewBitmap(Resource.Id.ReminderButtonView, bitReminder);
                    var switchIntent = new Intent();
                    switchIntent.SetAction("example.taskplanner.www.OpenApp");

                    view.SetOnClickFillInIntent(Resource.Id.EmptyBtnView, switchIntent);
                    return view;
                }

			}

            public void OnCreate()
            {

            }

            public void OnDataSetChanged()
            {
                // Without a database the list stays null, Count reports 0 and the widget shows its
                // empty view.
                items = TFMDBManager.IsDbExists() ? TasksViewModel.GetItems() : null;
                var pref = context.GetSharedPreferences("Preferences", FileCreationMode.Private);
				// -1 when no row has been tapped or the provider has removed the saved position.
				clickPos = pref.GetInt("example.taskplanner.www.WidgetRowClickPos", -1);
            }

            public void OnDestroy()
            {
            }

			public int Count
            {
                get {
                    if (items == null)
                    {
                        return 0;
                    }
                    return items.Count;
                }
            }

			public bool HasStableIds
            {
                get
                { 
                    return false; 
                }
            }

			/// <summary>
			/// Shown in place of a row while GetViewAt is still building it.
			/// </summary>
			public RemoteViews LoadingView
			{
				get
				{ 
                    return new RemoteViews(context.PackageName, Resource.Layout.widget_task_remaind_loading);
                   }
			}


			/// <summary>
			/// Matches the two layouts GetViewAt returns: task rows and text-image rows.
			/// </summary>
			public int ViewTypeCount
            {
                get 
                {
                    return 2;
                }
            }
        }


        /// <summary>
        /// Each request gets a new factory bound to the application context; the intent carries the
        /// widget ID and the data URI set in OnUpdate.
        /// </summary>
        public override IRemoteViewsFactory OnGetViewFactory(Intent intent)
        {
            return new TaskListWidgetRemoteViewFactory(ApplicationContext, intent);
        }

    }

}
