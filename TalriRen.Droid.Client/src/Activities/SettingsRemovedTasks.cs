/*
 * Shows the tasks that the view model reports as removed, and lets the user wipe them all after
 * confirming in a popup. The list adapter is built from GetRemoveList when the screen is created.
 * It is rebuilt whenever the shared TasksViewModel raises a property change named Removed_Tasks,
 * so the list refreshes through that event and not through the click handler.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views.InputMethods;
using Android.Widget;
using TalriRen.Droid.Client.Adapters;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using View = Android.Views.View;

namespace TalriRen.Droid.Client.Activities
{
	[Activity (Label = "Settings Remove Tasks", ScreenOrientation= Android.Content.PM.ScreenOrientation.Portrait)]			
	public class SettingsRemovedTasks : BaseActivity
	{
		#region Fields
		/// <summary>
		/// Resolved from ServiceContainer in the constructor, before OnCreate, so one instance
		/// feeds both the first list and the change subscription.
		/// </summary>
		readonly TasksViewModel _vmTask;
		ListView lvTasksRemoved;
		OBVANEX_RemovedTasksAdapter _adapter;
		Button _btnDeleteAll;
		#endregion

		#region Constructors

		public SettingsRemovedTasks () : base() 
		{
			_vmTask = ServiceContainer.Resolve<TasksViewModel> ();
		}
		#endregion

		#region Overrides
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.SettingsRemovedTasksView);

			FindViewById<TextView>(Resource.Id.txtLabel).Typeface = TypeFaceProvider.VolkswagenBold (this);
			_btnDeleteAll = FindViewById<Button>(Resource.Id.btnDelete);
			_adapter = new OBVANEX_RemovedTasksAdapter (this,_vmTask.GetRemoveList());
			lvTasksRemoved = FindViewById<ListView>(Resource.Id.lstTasksRemoved);
			lvTasksRemoved.Adapter = _adapter;
			// Delete All starts disabled when the list is empty.
			_btnDeleteAll.Enabled = _adapter.Count > 0;
			_btnDeleteAll.Typeface = TypeFaceProvider.Helvetica (this);
			_btnDeleteAll.Click += DeleteAllTasks;

			_vmTask.PropertyChanged += (sender, e) => 
			{
				if(e.PropertyName == "Removed_Tasks")
				{
					// The event may be raised off the main thread, so the adapter swap runs on the
					// UI thread. A fresh adapter from GetRemoveList replaces the old one instead
					// of changing it.
					RunOnUiThread(()=>
						{
							_adapter = new OBVANEX_RemovedTasksAdapter (this,_vmTask.GetRemoveList());
							lvTasksRemoved.Adapter = _adapter;
							_adapter.NotifyDataSetChanged();
						});
				}
			};
		}

		#endregion

		#region Methods

		void DeleteAllTasks (object param0, EventArgs param1)
		{
			var popup = new PopupDialog (this);
			popup.SetTitle (Vernacular.Catalog.GetString("Clear All Removed Tasks?"));
			popup.SetMessage (Vernacular.Catalog.GetString("This will permanently delete all removed tasks and you will not be able to restore them."));
			// Cancel just closes the popup, and Continue hands the deletion to the view model.
			popup.SetNegativeBtn (Vernacular.Catalog.GetString("Cancel"), ()=>{});
			popup.SetPositiveBtn (Vernacular.Catalog.GetString("Continue"), _vmTask.DeleteAllRemovedItemsAsync);
			popup.Show ();
		}

		#endregion
	}
}
