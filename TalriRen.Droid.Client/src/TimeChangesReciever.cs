/*
 * Refreshes the task list when a broadcast arrives, by regrouping tasks in the view model and
 * redrawing the task adapter of the given Main activity.
 */
using Android.Content;
using Android.App;
using Android.OS;
using TalriRen.Droid.Client.Activities;
using TalriRen.Utilities;
using TalriRen.Data;
using TalriRen.ViewModels;
using TalriRen.Droid.Client.Utilities;
namespace TalriRen.Droid.Client
{
    public class TimeChangesReciever : BroadcastReceiver
    {
        TasksViewModel _vm;
        readonly Main main;

        public TimeChangesReciever(Main main)
        {
            this.main = main;
        }

        /// <summary>
        /// Treats every intent the same without checking its action, and resolves the view model
        /// anew on each call.
        /// </summary>
        public override void OnReceive(Context context, Intent intent)
        {
            _vm = ServiceContainer.Resolve<TasksViewModel>();
            _vm.InitGroups();
            main.tasksFrag.tasksAdapter.NotifyDataSetChanged();
        }
    }
}
