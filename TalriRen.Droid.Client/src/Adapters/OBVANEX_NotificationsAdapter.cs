/*
 * Binds reminders to notification rows, each showing its alert time, the text of its task and an
 * action icon for the task type. The row's Done, Mute and Mute-for-today containers all report to
 * the calling fragment, which must implement View.IOnClickListener. Each child of the status
 * container is tagged with the row position so that the fragment can tell which reminder was
 * clicked. Tasks are looked up in TasksViewModel by the reminder's LocalItemID, and the action
 * icon gets an ActionClickListener carrying that task.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Droid.Client.Utilities;
using View = Android.Views.View;
using Object = Java.Lang.Object;
using System.Collections;

namespace TalriRen.Droid.Client.Adapters
{
    using TalriRen.Utilities;

    public class OBVANEX_NotificationsAdapter : BaseAdapter
    {
        const int ROW_NOTIFICATION_ITEM_RESOURCE = Resource.Layout.NotificationListItem;
        readonly Fragment callingFragment;
        readonly LayoutInflater inflater;

        private readonly TasksViewModel _vmTask;
        private readonly TimeViewModel _vmTime;

        /// <summary>
        /// Settable after construction; a null list shows as zero rows.
        /// </summary>
        public IList<OBVANEX_Reminder> Reminders { get; set; }

        public OBVANEX_NotificationsAdapter(Fragment frag, IList<OBVANEX_Reminder> reminders)
        {
            this.callingFragment = frag;
            this.Reminders = reminders;
            this._vmTask = ServiceContainer.Resolve<TasksViewModel>();
            this._vmTime = ServiceContainer.Resolve<TimeViewModel>();

            this.inflater = (LayoutInflater)frag.Activity.GetSystemService(Context.LayoutInflaterService);
        }

        public override int Count
        {
            get { return Reminders == null ? 0 : this.Reminders.Count; }  // return number of items in your list
        }

        public override Object GetItem(int position)
        {
            return this.Reminders[position].ToJavaObject();
        }

        public override long GetItemId(int position)
        {
            // Row ids are the reminders' stored IDs, so they follow the reminder rather than its
            // position.
            return Reminders[position].ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
          int currentPos = position;
            View view = convertView ?? this.inflater.Inflate(ROW_NOTIFICATION_ITEM_RESOURCE, parent, false);

          // AlertTime is a string and may hold the literal text "null" as well as a real null;
          // both leave the time label empty.
          if (Reminders[position].AlertTime != null && Reminders[position].AlertTime != "null")
          {
            // AlertTime holds Unix time as text; when FromUnixTime yields no value the label is
            // just the " |" separator.
            var time = Reminders[position].AlertTime.FromUnixTime();
            var dateUtils = new DateTimeFormatter(view.Context);
            var tvTime = view.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.notificationTime);
            tvTime.Text = time.HasValue? dateUtils.FormatDateNoYear(time.Value):string.Empty;
            tvTime.Text += " |";
          }
          else
          {
            view.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.notificationTime).Text = string.Empty;
          }
          // Without a positive LocalItemID the description is left untouched, so a recycled row
          // keeps its previous text.
          if (Reminders[position].LocalItemID > 0)
          {
            view.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.notificationDescription).Text = _vmTask.GetTaskByLocalID(Reminders[position].LocalItemID).Text;
          }

          var llContainer = view.FindViewById<LinearLayout>(Resource.Id.status_align_container);

          // The background and the attributes panel are reset on every call, since the view may be
          // recycled.
          view.SetBackgroundColor(Color.Transparent);
          view.FindViewById(Resource.Id.ll_attributes).Visibility = ViewStates.Gone;
          // Tagging every child with the position lets the fragment's shared click handler find
          // the reminder; e.g. tapping Mute on the third row yields a tag of 2.
          for (var i = 0; i < llContainer.ChildCount; i++)
          {
            llContainer.GetChildAt(i).Tag = currentPos;
          }
          // The cast throws InvalidCastException if the fragment does not implement
          // View.IOnClickListener.
          llContainer.FindViewById<LinearLayout>(Resource.Id.llNotificationsDoneContainer).SetOnClickListener((View.IOnClickListener)callingFragment);
          llContainer.FindViewById<LinearLayout>(Resource.Id.llNotificationsMuteContainer).SetOnClickListener((View.IOnClickListener)callingFragment);
          llContainer.FindViewById<LinearLayout>(Resource.Id.llNotificationsMuteForTodayContainer).SetOnClickListener((View.IOnClickListener)callingFragment);

          // First throws InvalidOperationException when no task's reminder has this LocalItemID,
          // so every shown reminder needs a matching task in AllItems.
          var task = _vmTask.AllItems.OfType<OBVANEX_Task>().First(t => t.Reminder != null && t.Reminder.LocalItemID == Reminders[position].LocalItemID);
          var type = (ETaskType) task.TaskType;
          var ivActionIcon = view.FindViewById<ImageView>(Resource.Id.ivActionIcon);
          switch (type)
          {
            case ETaskType.Clock:
              // Clock clears the icon and its listener; unknown types clear the icon but keep any
              // listener left on a recycled view.
              ivActionIcon.SetImageResource(Android.Resource.Color.Transparent);
              ivActionIcon.SetOnClickListener(null);

              break;
            case ETaskType.Email:
              // Each action type gets its own drawable and a new listener carrying the task, with
              // the type passed matching the case.
              ivActionIcon.SetImageResource(Resource.Drawable.email);

              ivActionIcon.SetOnClickListener(new ActionClickListener(ETaskType.Email, task));
              break;
            case ETaskType.Call:
              ivActionIcon.SetImageResource(Resource.Drawable.call);
              ivActionIcon.SetOnClickListener(new ActionClickListener(ETaskType.Call, task));
              break;
            case ETaskType.SMS:
              ivActionIcon.SetImageResource(Resource.Drawable.sms);
              ivActionIcon.SetOnClickListener(new ActionClickListener(ETaskType.SMS, task));
              break;
            case ETaskType.Map:
              ivActionIcon.SetImageResource(Resource.Drawable.navigate);
              ivActionIcon.SetOnClickListener(new ActionClickListener(ETaskType.Map, task));
              break;
            case ETaskType.GPS:
              ivActionIcon.SetImageResource(Resource.Drawable.nearME);
              ivActionIcon.SetOnClickListener(new ActionClickListener(ETaskType.GPS, task));
              break;
            case ETaskType.Web:
              ivActionIcon.SetImageResource(Resource.Drawable.web);
              ivActionIcon.SetOnClickListener(new ActionClickListener(ETaskType.Web, task));
              break;
            default:
              ivActionIcon.SetImageResource(Android.Resource.Color.Transparent);
              break;
          }

          return view;
        }
    }
}
