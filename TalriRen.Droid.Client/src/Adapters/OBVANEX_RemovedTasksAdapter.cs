/*
 * Lists removed tasks with struck-through titles and lets each row either be deleted for good or
 * be swiped to restore the task. Both actions call TasksViewModel, then remove the task from the
 * shared tasks list and refresh the list. GetView stores each row's current position in the view
 * Tag. The delete handler and OnTouch read that Tag only when they run, so a recycled row acts on
 * the position it currently shows.
 */
using System.Linq;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TalriRen.Data;
using TalriRen.Droid.Client;
using TalriRen.Droid.Client.Utilities;
using TalriRen.ViewModels;
using TalriRen.Utilities;
using TalriRen.Data.CommonDataObjects;

namespace TalriRen.Droid.Client.Adapters
{
    public class OBVANEX_RemovedTasksAdapter : BaseAdapter, View.IOnTouchListener
    {

        private const int TASK_ITEM_RESOURCE = Resource.Layout.OBVANEX_Removed_Task_item;
        private readonly Context _context;
        private readonly IList<OBVANEX_Task> tasks;
        private readonly LayoutInflater inflater;
        private readonly TasksViewModel vmTask;

        TextView removedTaskTV;

        public OBVANEX_RemovedTasksAdapter(Context context, IList<OBVANEX_Task> tasks)
        {
            _context = context;
            this.tasks = tasks;
            vmTask = ServiceContainer.Resolve<TasksViewModel>();
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // OnTouch feeds every touch to this detector, and the value returned by its
            // OnTouchEvent decides whether the touch counts as a swipe.
            swipeGestureDetector = new GestureDetector(_context, new SwipeGestureListener());

        }

        public override int Count
        {
            // A null list shows as an empty list instead of throwing.
            get { return tasks == null ? 0 : tasks.Count(); }
        }
        public override Java.Lang.Object GetItem(int position)
        {
            return tasks[position].ToJavaObject();
        }
        public override long GetItemId(int position)
        {
            // Row IDs are the tasks' own IDs, not their positions.
            return tasks[position].ID;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            if (view == null)
            {
                view = inflater.Inflate(TASK_ITEM_RESOURCE, null);
            }
            TextView textView = view.FindViewById<TextView>(Resource.Id.removedTaskTitle);

            textView.Text = tasks[position].Text;
            // The strike-through is set on every bind because a swipe clears it on the row view,
            // and that view may be recycled for another task.
            textView.PaintFlags = PaintFlags.StrikeThruText;
            textView.Typeface = TypeFaceProvider.Helvetica(_context, TypefaceStyle.Normal);

            view.Tag = position;

            // The guard attaches the delete handler only once per row view; because the handler
            // reads Tag at click time, a view rebound to position 4 deletes tasks[4].
            if (!view.FindViewById(Resource.Id.buttonDelete).HasOnClickListeners)
                view.FindViewById(Resource.Id.buttonDelete).Click += (param0, param1) =>
                {
                    int pos = (int)view.Tag;
                    vmTask.DeleteRemovedTask(tasks[pos]);
                    tasks.RemoveAt(pos);
                    NotifyDataSetChanged();
                };

            view.SetOnTouchListener(this);
            return view;
        }
        GestureDetector swipeGestureDetector;


        public bool OnTouch(View v, MotionEvent e)
        {
            removedTaskTV = v.FindViewById<TextView>(Resource.Id.removedTaskTitle);

            #region Swipe
            var isSwipeOccured = swipeGestureDetector.OnTouchEvent(e);

            // A Down event is excluded, so the start of a touch is never handled as a swipe.
            if (isSwipeOccured && e.Action != MotionEventActions.Down)
            {
                removedTaskTV.PaintFlags = removedTaskTV.PaintFlags & ~PaintFlags.StrikeThruText;
                Sound_Utility.Swoosh();
                int pos = (int)v.Tag;
                vmTask.RestoreRemovedTask(tasks[pos]);

                // Removal waits 350 ms so the row first shows its title without the
                // strike-through; pos is taken from the Tag at touch time.
                removedTaskTV.PostDelayed(() =>
                {

                    tasks.RemoveAt(pos);
                    NotifyDataSetChanged();

                }, 350);
            }

            #endregion
            // Returning the detector result consumes the touch only when a gesture was recognized.
            return isSwipeOccured;
        }
    }
}
