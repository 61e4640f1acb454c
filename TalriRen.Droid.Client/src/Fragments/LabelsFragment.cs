/*
 * Shows the selected task's labels in a drag-sortable list and lets the user create, attach and
 * detach them. Both view models come from the service container. The adapter is built from the
 * task view model's selected item and is rebuilt when a task is loaded or a label is typed in.
 * Pressing Done, or leaving the text field, creates a master label and attaches it to the task.
 * Tapping a row toggles that master label on the task, unless the row was swiped; the swipe
 * controller reports swipes through Swipe.
 */
using Android.Widget;
using System.Collections.Generic;
using TalriRen.Data;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using Mindscape.Raygun4Net;
using JSON = Newtonsoft.Json.JsonConvert;
using Android.Views.InputMethods;
using Formatting = Newtonsoft.Json.Formatting;
using TalriRen.Droid.Client.Adapters;
using Com.Mobeta.Android.Dslv;
using System.ComponentModel;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Data.CommonDataObjects.CommonAccountModules;
using Android.Views;
using TalriRen.Droid.Client.CustomViews;
using Android.Widget;
using Android.Content;
using Android.Graphics;
using Android.Text;
using AndroidResources = TalriRen.Droid.Client.Resource;
using Android.Runtime;
using System.Linq;

namespace TalriRen.Droid.Client.Fragments
{
	/// <summary>
	/// Implementing the swipe listener lets the drag-sort controller call Swipe when a row is
	/// swiped.
	/// </summary>
	public class LabelsFragment : Android.App.Fragment, DragSortControllerWithSwipe.IOnSwipeListener
	{
		private readonly LabelsViewModel _vmLabels;
		private readonly TasksViewModel _vmTask;
		OBVANEX_LabelsAdapter _adapter;
		DragSortListView _lvLabels;
		DragSortControllerWithSwipe dragDropController;
		OBVANEX_HelveticaET _etLabel;
		
		public LabelsFragment ()
		{
			_vmLabels = ServiceContainer.Resolve <LabelsViewModel>();
			_vmTask = ServiceContainer.Resolve <TasksViewModel>();
		}

		void _vmLabels_PropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			// Notifications that arrive while the fragment is detached are dropped before any case
			// is checked.
			if (Activity == null)
				return;

			switch (e.PropertyName) {
			case "LabelsOfTask":
				{
				} break;
			default:
				break;
			}
		}

		void HandleBackSpaceProblem ()
		{
			// Expects non-empty text, because Length - 1 must be a valid index for Remove. The
			// caret is then moved to the new end.
			_etLabel.Text = _etLabel.Text.Remove (_etLabel.Text.Length - 1);
			_etLabel.SetSelection (_etLabel.Text.Length);
		}

		public void LoadDataForTask (OBVANEX_Task task)
		{
			// Does nothing while detached. The adapter is replaced on the UI thread, but it is
			// shown only if OnCreateView has already found the list.
			if (Activity != null)
				Activity.RunOnUiThread (() => {
				_adapter = new OBVANEX_LabelsAdapter (Activity, task);
				if (_lvLabels != null)
					_lvLabels.Adapter = _adapter;
				});
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			View view = inflater.Inflate (Resource.Layout.LabelsFragment, null);
			// Paired with the unsubscribe in OnDestroyView so each created view subscribes exactly
			// once.
			_vmLabels.PropertyChanged += _vmLabels_PropertyChanged;
			_lvLabels = view.FindViewById <DragSortListView>(Resource.Id.lvLabels);
			_etLabel = view.FindViewById <OBVANEX_HelveticaET>(Resource.Id.etLabel);
			ImageView xBtn = view.FindViewById <ImageView>(Resource.Id.xBtn);
			xBtn.Click += (sender, e) => {
				_etLabel.Text = string.Empty;
			};
			_adapter = new OBVANEX_LabelsAdapter (Activity, _vmTask.SelectedItem);
			_lvLabels.Adapter = _adapter;
			// The clear button is visible only while the field holds text.
			_etLabel.AfterTextChanged += (sender, e) => {
				if (_etLabel.Text == string.Empty) {
					xBtn.Visibility = ViewStates.Invisible;
				} else {
					xBtn.Visibility = ViewStates.Visible;
				}
			};
			// Whitespace-only text is ignored. Otherwise a master label is created, attached to
			// the selected task, and the list is rebuilt. Handled = false leaves the default Done
			// handling in place.
			_etLabel.EditorAction += (sender, e) => {
				if ((e.ActionId == ImeAction.Done) && (!string.IsNullOrWhiteSpace(_etLabel.Text))) {
					var masterLabel = _vmLabels.AddMasterLabel (_etLabel.Text);
					_vmLabels.AddLabelForTask (masterLabel, _vmTask.SelectedItem);

					_etLabel.Text = string.Empty;
					
					Refresh(_vmTask.SelectedItem);
				}
				e.Handled = false;
			};
			_etLabel.FocusChange += (sender, e) =>
			{
				if (!e.HasFocus)
				{
					// Losing focus replays Done, so typed text is committed without pressing the
					// key.
					_etLabel.OnEditorAction(Android.Views.InputMethods.ImeAction.Done);
				}
			};
			
			// One controller acts as both touch listener and float-view manager for the list, and
			// this fragment receives its swipes.
			dragDropController = new DragSortControllerWithSwipe (Activity, _lvLabels, Resource.Id.IcnLabelAdd, 2, 0);
			dragDropController.SetOnSwipeListener (this);
			_lvLabels.SetOnTouchListener (dragDropController);
			_lvLabels.SetFloatViewManager (dragDropController);
			_lvLabels.ItemClick += (sender, e) => {
				// Attachment is decided by whether any of the task's labels carries this master
				// label's ID. The tapped row's icon is updated in place instead of rebuilding the
				// adapter.
				var masterLabel = _adapter.MasterLabels[e.Position];
				// if u swiped it dont do it
				if(_adapter.GetSwipedAt(e.Position)) return;
				// else toggle the stuff

				var label = _vmTask.SelectedItem.Labels.Any(l => l.MasterLabelID == masterLabel.ID);
                if (label)
				{
					_vmLabels.RemoveLabelForTask (masterLabel, _vmTask.SelectedItem);
                    e.View.FindViewById<ImageView>(Resource.Id.IcnLabelAdd).SetImageResource(Resource.Drawable.task_prop_label_off);
				}
				else
				{
					_vmLabels.AddLabelForTask (masterLabel, _vmTask.SelectedItem);
                    e.View.FindViewById<ImageView>(Resource.Id.IcnLabelAdd).SetImageResource(Resource.Drawable.task_prop_label_on);
				}
			};
			return view;
		}

		public override void OnDestroyView ()
		{
			_vmLabels.PropertyChanged -= _vmLabels_PropertyChanged;
			base.OnDestroyView ();
		}

		public void Refresh(OBVANEX_Task task)
		{
			// Needs OnCreateView to have run, since both views are used directly.
			_lvLabels.Adapter = _adapter = new OBVANEX_LabelsAdapter (Activity, task);
			_etLabel.Text = string.Empty;
		}
		
		#region DSLV swipe methods
		
		/// <summary>
		/// Marks the row as swiped in the adapter so the next tap on it is ignored by ItemClick,
		/// and returns true.
		/// </summary>
		public bool Swipe(int itemPos) {
			TalriRen.Droid.Client.Utilities.Sound_Utility.Swoosh();
			_adapter.SetSwipedAt(itemPos);
			return true;
		}
	
		#endregion DSLV swipe methods
	}
}
