/*
 * Shows a birthday group's items as a list inside a fragment. When an item whose end date is today
 * is tapped, it starts loading that task into the shared view model. It then asks the hosting Main
 * activity to show the task's attributes at the tapped row's height. The items come from a
 * BirthdaysGroup passed to the constructor, or stay empty with the default constructor. Both
 * constructors resolve the view model from ServiceContainer.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.Adapters;
using TalriRen.Droid.Client.Utilities;
using TalriRen.ViewModels;
using CT = TalriRen.Data.CommonDataObjects.CommonTaskModules;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Data;
using TalriRen.Utilities;

namespace TalriRen.Droid.Client
{
	public class BirthdaysGrpFrag : Fragment, DragSortControllerWithSwipe.IOnSwipeListener
	{
		private TasksViewModel vmTask;
		public List<BaseItem> Bdays { get; set; }

		public BirthdaysGrpFrag()
		{
			Bdays = new List<BaseItem>();
			vmTask = ServiceContainer.Resolve<TasksViewModel>();
		}

		public BirthdaysGrpFrag(BaseItem item)
		{
			// The cast throws if the item is not a BirthdaysGroup, and building a new list keeps
			// later additions to the group's list out of Bdays.
			var bdayGrp = (BirthdaysGroup)item;
			Bdays = new List<BaseItem>(bdayGrp.Birthdays);
			vmTask = ServiceContainer.Resolve<TasksViewModel>();
		}

		public override void OnAttach(Activity activity)
		{
			base.OnAttach(activity);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.list_catalog_tile_mode, null);
			View child = inflater.Inflate(Resource.Layout.from_detail_add_notify_list, null);
			// The notify list layout is placed below the taskTag view of the tile layout and fills
			// the remaining width and height.
			var layoutParam = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			layoutParam.AddRule(LayoutRules.Below, Resource.Id.taskTag);
			((RelativeLayout)view).AddView(child, layoutParam);

			var taskTag = view.FindViewById<TextView>(Resource.Id.taskTag);
			taskTag.Typeface = TypeFaceProvider.VolkswagenNormal(Activity);

			var lView = child.FindViewById<ListView>(Resource.Id.notifyList);
			lView.Adapter = new OBVANEXTasksAdapter(Activity, Bdays, OBVANEXTasksAdapter.ETaskAdapterOptions.BirthdaysAppearWithDate);
			lView.ItemClick += (s, e) =>
			{                
				// The cast assumes every item in the group is a OBVANEX_Task; any other item type
				// throws on click.
				var task = (OBVANEX_Task)Bdays[e.Position];
				if(task.EndDate.HasValue && task.EndDate.Value.Date == System.DateTime.Today)
				{
					// The selection is cleared before the background load starts, and the activity
					// is called without waiting for that load to finish.
					vmTask.SelectedItem = null;
					Task.Run(() => vmTask.LoadSelectedItem(task.ID));
					((Main)Activity).ShowAttributeAtPositionItemId(true, e.View.GetY(), task);     
				}
			};

			return view;
		}

		public bool Swipe(int itemPos)
		{
			// Reports every swipe as handled without changing Bdays.
			return true;
		}
	}
}
