/*
 * Shows and edits one task: Refresh fills the title, priority marker, avatar and the
 * activity-level action buttons from a task, and the click handlers then act on the task it
 * stored. The title is a TextView and an EditText stacked together; edit mode swaps their
 * visibility, and losing focus swaps them back. The complete and delete buttons go through
 * TasksFragment.ToggleTaskStatusAsync and finish in its callback by saving or deleting, refreshing
 * the task list and calendar, and closing other windows on Main. OnCreateView must run before
 * Refresh or PopupButtons, because it looks up every view field they use.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Content;
using Android.Animation;
using Android.App;
using System.Threading.Tasks;
using System;
using TalriRen.Data;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Droid.Client.Fragments;
using Android.Widget;
using Android.Text;
using TalriRen.Droid.Client.CustomViews;

using Android.Text.Method;
using TalriRen.Data.CommonDataObjects;
using Android.OS;
using Android.Views.InputMethods;
using Android.Util;
using Android.Graphics;
using Vernacular;
using UrlImageViewHelper;

namespace TalriRen.Droid.Client
{
	public class EditTaskFragment : Fragment
	{
		/// <summary>
		/// The task most recently passed to Refresh; the complete and delete handlers act on it,
		/// not on the view model's SelectedItem.
		/// </summary>
		OBVANEX_Task taskInstance;
		private readonly TasksViewModel _vmTask;
		OBVANEX_HelveticaTV taskTitle;
		OBVANEX_HelveticaET taskTitleEdit;
		ImageView _ivPriority;
		ImageView ivfriend;
		ImageButton _ivPencil;
		LinearLayout _llButtons;
		ImageButton _btnComplete;
		ImageButton _btnDelete;
		
		private readonly TimeViewModel _vmTime;
		/// <summary>
		/// Kept so OnDestroyView can unsubscribe the same delegate that OnCreateView added to the
		/// view model.
		/// </summary>
		System.ComponentModel.PropertyChangedEventHandler priorityChanged;

		/// <summary>
		/// Needs the views from OnCreateView and an attached Activity, because
		/// SetValueForActionButtons looks up views on the activity. taskInstance is set only after
		/// the views are filled.
		/// </summary>
		public void Refresh(OBVANEX_Task task)
		{
			taskTitleEdit.Text = task.Text;
			taskTitle.Text = task.Text;
			SetValueTaskPriority(task.Priority);
			SetValueForActionButtons(task);

			// FaceBookFriend tasks show an avatar loaded from a URL, with the userpic drawable as
			// the placeholder; every other type hides the image but keeps its space (Invisible,
			// not Gone).
			if (task.TaskType == (int)ETaskType.FaceBookFriend)
			{
				ivfriend.Visibility = ViewStates.Visible;
				var imgUrl = _vmTask.LoadFacebookPicURL(task);
				ivfriend.SetUrlDrawable(imgUrl, Resource.Drawable.userpic);
			}
			else
			{
				ivfriend.Visibility = ViewStates.Invisible;
			}

			taskInstance = task;
		}

		public EditTaskFragment()
		{
			_vmTask = ServiceContainer.Resolve<TasksViewModel>();
			_vmTime = ServiceContainer.Resolve<TimeViewModel>();
		}

		/// <summary>
		/// Plays a staggered scale-in on each child of the button row that is not Gone. The
		/// animator at list position i starts after 100*i ms, so three visible buttons start at 0,
		/// 100 and 200 ms.
		/// </summary>
		public void PopupButtons(Action callback)
		{
			var pops = new List<ViewPropertyAnimator>(5);

			for (int i = 0; i < _llButtons.ChildCount; i++)
			{
				View btn = _llButtons.GetChildAt(i);
				// The callback is passed only when the child is the last in the layout, so only
				// that button's animation carries it.
				if (btn.Visibility != ViewStates.Gone)
					pops.Add(PopButton(btn, i == _llButtons.ChildCount - 1 ? callback : null));
			}

			// The layout is made visible only after PopButton has shrunk each button to zero
			// scale, so the buttons grow from nothing.
			_llButtons.Visibility = ViewStates.Visible;

			for (int i = 0; i < pops.Count; i++)
			{
				ViewPropertyAnimator pop = pops[i];
				pop.SetStartDelay(100 * i).Start();
			}
		}

		/// <summary>
		/// Sets the view's scale to 0 and returns an animator, not yet started, that scales it to 1
		/// over 500 ms. The overshoot interpolator makes it pass full size briefly and then settle.
		/// The listener gets the pop sound and an action that runs the callback if one was given.
		/// </summary>
		static ViewPropertyAnimator PopButton(View btn, Action callback = null)
		{
			btn.ScaleX = btn.ScaleY = 0;
			var interpolator = new Android.Views.Animations.OvershootInterpolator();

			return btn.Animate()
				.ScaleY(1)
				.ScaleX(1)
				.SetDuration(500)
				.SetInterpolator(interpolator)
				.SetListener(new AnimationListener(Sound_Utility.Pop, () => { if (callback != null) callback(); }));
		}

		private void SetClicks()
		{
			// If the pencil sits in the lower half of the screen, other windows are closed first.
			// After 400 ms the attribute panel for the selected item is shown at 30% of the screen
			// height, and edit mode starts. On a 1920 px screen a pencil at y = 1200 is past 960,
			// so the panel goes to 576 px.
			_ivPencil.Click += (sender, e) =>
			{
				var ivPencilSender = (View)sender;

				DisplayMetrics displayMetrics = new DisplayMetrics();
				Activity.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
				
				var positionInWindow = new int[2];
				ivPencilSender.GetLocationOnScreen(positionInWindow);

				if (positionInWindow[1] > (displayMetrics.HeightPixels * 0.5f))
				{
					var MainActivity = (Main)Activity;
					MainActivity.HandleCloseOtherWindows(false);

					ivPencilSender.PostDelayed(() =>
					{
						MainActivity.ShowAttributeAtPositionItemId(true, displayMetrics.HeightPixels * 0.3f, _vmTask.SelectedItem);
						EnterEditMode();
					}, 400);
				}
				else
				{
					EnterEditMode();
				}
			};

			// Each keystroke is copied into the read-only title and straight into the selected
			// item's Text, so the model changes before any save.
			taskTitleEdit.TextChanged += (sender, e) =>
			{
				taskTitle.Text = taskTitleEdit.Text;
				if (_vmTask.SelectedItem != null)
					_vmTask.SelectedItem.Text = taskTitleEdit.Text;
			};

			// On the Done key, clearing focus fires the FocusChange handler from OnCreateView,
			// which shows the TextView again. The keyboard is then hidden and other windows are
			// closed.
			taskTitleEdit.EditorAction += (object sender, TextView.EditorActionEventArgs e) =>
			{
				if (e != null && e.ActionId == ImeAction.Done)
				{
					e.Handled = true;
					taskTitleEdit.ClearFocus();
					var inputMethodManager = (InputMethodManager)Activity.GetSystemService(Android.Content.Context.InputMethodService);
					inputMethodManager.HideSoftInputFromWindow(taskTitleEdit.WindowToken, HideSoftInputFlags.None);
					((Main)Activity).HandleCloseOtherWindows(true);
				}
			};

			_btnComplete.Click += (sender, e) =>
			{
				Sound_Utility.Swoosh();

			    var main = (Main) Activity;
				// Everything after the status toggle runs in its callback, so the list and
				// calendar refresh only once the toggle has finished.
				TasksFragment.ToggleTaskStatusAsync(Activity, _vmTask, taskInstance, () => {
					main.tasksFrag.tasksAdapter.NotifyDataSetChanged();
					main.HandleCloseOtherWindows(false);

				    // Repeated tasks save the view model's SelectedItem. Other tasks save a JSON
				    // round-trip copy of taskInstance, so the background save works on its own
				    // object even if Refresh later replaces taskInstance.
				    if (taskInstance.IsRepeated)
				    {
				        Task.Run(() =>
				        {
				            _vmTask.SaveTask(_vmTask.SelectedItem, true);
				            main.calFrag.UpdateCalendarAsync();
				        });
				    }
				    else
				    {
				        var taskCopy = Newtonsoft.Json.JsonConvert.DeserializeObject<OBVANEX_Task>(Newtonsoft.Json.JsonConvert.SerializeObject(taskInstance));
                        Task.Run(() =>
                        {
                            _vmTask.SaveTask(taskCopy, true);
                            main.calFrag.UpdateCalendarAsync();
                        });

				    }
					OBVANEXApp.OnSignificantEvent(Activity);
				});
			};
			
			// The analytics hit at the end is sent as soon as the toggle has been started, without
			// waiting for its callback.
			_btnDelete.Click += (sender, e) =>
			{
				Main.DisplayFirstDeleteDialogIfNeeded(Activity);
			    Sound_Utility.Delete();
                
			    var main = (Main)Activity;
			    TasksFragment.ToggleTaskStatusAsync(Activity, _vmTask, taskInstance, () =>
			    {
			        // For a repeated task, the selected item is saved and reloaded by ID before
			        // taskInstance is deleted. A plain task is just deleted.
			        if (taskInstance.IsRepeated)
			        {
			            _vmTask.SaveTask(_vmTask.SelectedItem, true);
			            _vmTask.LoadSelectedItem(_vmTask.SelectedItem.ID);
                        _vmTask.DeleteItem(taskInstance); 
			        }
			        else
			        {
                        _vmTask.DeleteItem(taskInstance);
                    }
			        
                    main.tasksFrag.tasksAdapter.NotifyDataSetChanged();
                    main.calFrag.UpdateCalendarAsync();
			        main.HandleCloseOtherWindows(false);
			        OBVANEXApp.OnSignificantEvent(Activity);
				});
				 
				OBVANEXApp.SendHitAsync(HitCategory.TaskScreen, HitAction.DeleteTaskByUpperButton, true);
			};
		}

		/// <summary>
		/// Copies the shown title into the EditText before swapping visibility, then focuses it,
		/// puts the caret after the last character and opens the keyboard.
		/// </summary>
		private void EnterEditMode()
		{
			taskTitleEdit.Text = taskTitle.Text;
			taskTitle.Visibility = ViewStates.Invisible;
			taskTitleEdit.Visibility = ViewStates.Visible;

			taskTitleEdit.RequestFocus();

			taskTitleEdit.SetSelection(taskTitleEdit.Text.Length);
			taskTitleEdit.ShowKeyboard();
		}

		/// <summary>
		/// The layout is inflated with no parent and returned for the framework to attach. Click
		/// handlers are wired only after every view field has been found, since SetClicks uses
		/// them.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.fragment_edittask, null);

			taskTitle = view.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.etTitle);
			taskTitleEdit = view.FindViewById<OBVANEX_HelveticaET>(Resource.Id.etTitleEdit);

			// Leaving the EditText for any reason, including the Done key, shows the TextView
			// again.
			taskTitleEdit.FocusChange += (sender, e) =>
			{
				if (!e.HasFocus)
				{
					taskTitle.Visibility = ViewStates.Visible;
					taskTitleEdit.Visibility = ViewStates.Invisible;
				}
			};

			_ivPriority = view.FindViewById<ImageView>(Resource.Id.iv_priority);
			_llButtons = view.FindViewById<LinearLayout>(Resource.Id.task_buttons_Layout);

			_btnComplete = view.FindViewById<ImageButton>(Resource.Id.btnComplete);
			_btnDelete = view.FindViewById<ImageButton>(Resource.Id.btnDelete);
            _ivPencil = view.FindViewById<ImageButton>(Resource.Id.ivPencil);
            ivfriend = view.FindViewById<ImageView>(Resource.Id.iv_friend);

			SetClicks();

			// Only "Priority" changes are handled; they reread SelectedItem's priority, not
			// taskInstance's.
			_vmTask.PropertyChanged += priorityChanged = (sender, e) =>
			{
				if (e.PropertyName == "Priority")
				{
					SetValueTaskPriority(_vmTask.SelectedItem.Priority);
				}
			};

			// Same view as taskTitle (same id). It is marked selected, the state a TextView needs
			// for marquee scrolling.
			var tvTitle = view.FindViewById<TextView>(Resource.Id.etTitle);
			tvTitle.Selected = true;

			return view;
		}

		public override void OnDestroyView()
		{
			_vmTask.PropertyChanged -= priorityChanged;
			base.OnDestroyView();
		}

		void SetValueTaskTitle()
		{
		}

		void SetValueTaskPriority(int priority)
		{
			// The marker is shown only for High priority; every other value hides it.
			_ivPriority.Visibility = priority == (int)ETaskPriority.High ? ViewStates.Visible : ViewStates.Invisible;
		}

		/// <summary>
		/// Hides both activity-level action layouts with Gone. Most task-type cases call it first
		/// and then show only the main layout, so the smart layout stays hidden.
		/// </summary>
		void ShowHideActionButton()
		{
			Activity.FindViewById<RelativeLayout>(Resource.Id.smart_action_layout).Visibility = ViewStates.Gone;
			Activity.FindViewById<RelativeLayout>(Resource.Id.main_action_layout).Visibility = ViewStates.Gone;
		}

		void ShowActionButtons()
		{
			Activity.FindViewById<RelativeLayout>(Resource.Id.smart_action_layout).Visibility = ViewStates.Visible;
			Activity.FindViewById<RelativeLayout>(Resource.Id.main_action_layout).Visibility = ViewStates.Visible;
		}

		/// <summary>
		/// Configures the action buttons that live on the hosting activity, not in this fragment's
		/// layout. One ActionManager is made per call and captured by every click listener set
		/// here. Each handler runs its action and then calls Main.OnAction.
		/// </summary>
		void SetValueForActionButtons(OBVANEX_Task task)
		{
			var am = new ActionManager(Activity);
			
			var taskType = (ETaskType)task.TaskType;
			var mainButtons = Activity.FindViewById<RelativeLayout>(Resource.Id.main_action_layout);
			var mainText = Activity.FindViewById<TextView>(Resource.Id.main_action_text);
			var mainButton = Activity.FindViewById<ImageView>(Resource.Id.main_action_icon);
			var typeFaceHelvetica = TypeFaceProvider.Helvetica(Activity, TypefaceStyle.Normal);
			mainText.Typeface = typeFaceHelvetica;

			//  SECOND ACTION BUTTON
			var smartButton = Activity.FindViewById<ImageView>(Resource.Id.smart_action_icon);
			var smartLayout = Activity.FindViewById<RelativeLayout>(Resource.Id.smart_action_layout);
			var smartText = Activity.FindViewById<TextView>(Resource.Id.smart_action_text);
			smartText.Typeface = typeFaceHelvetica;

			switch (taskType)
			{
				case ETaskType.Custom:
					{
						mainButtons.Visibility = ViewStates.Gone;
						smartLayout.Visibility = ViewStates.Gone;
						break;
					}
				case ETaskType.Smart:
					{
						ShowHideActionButton();
						mainButtons.Visibility = ViewStates.Visible;

						mainText.Text = GetString(Resource.String.action_call);
						mainButton.SetBackgroundResource(Resource.Drawable.action_call);

                        mainButton.SetOnClickListener(new OnClickListenerWCallback(() =>
                        {
                            am.Call(task);
                            ((Main)Activity).OnAction();
                        }));
                        
						break;
					}
                // The only case that shows both the main and the smart button; it wires gift to
                // the main one and post to the smart one.
                case ETaskType.FaceBookFriend:
                    {
                        ShowActionButtons();

                        mainText.Text = GetString(Resource.String.action_gift);
                        mainButton.SetBackgroundResource(Resource.Drawable.action_gift);

                        smartText.Text = GetString(Resource.String.action_wall);
                        smartButton.SetBackgroundResource(Resource.Drawable.action_post);

                        mainButton.SetOnClickListener(new OnClickListenerWCallback(() =>
                        {
                            am.Gift();
                            ((Main)Activity).OnAction();
                        }));

                        smartButton.SetOnClickListener(new OnClickListenerWCallback(() =>
                        {
                            am.Post();
                            ((Main)Activity).OnAction();
                        }));

                        break;
                    }
                case ETaskType.Text:
					{
						ShowHideActionButton();
						mainButtons.Visibility = ViewStates.Visible;
						
						mainText.Text = GetString(Resource.String.action_text);
						mainButton.SetBackgroundResource(Resource.Drawable.action_text);
						
						mainButton.SetOnClickListener(new OnClickListenerWCallback(() =>
						{
							am.Text(task);
							((Main)Activity).OnAction();
						}));
						
						break;
					}
				case ETaskType.Email:
					{
						ShowHideActionButton();
						mainButtons.Visibility = ViewStates.Visible;
						
						mainText.Text = GetString(Resource.String.action_email);
						mainButton.SetBackgroundResource(Resource.Drawable.action_email);
						
						mainButton.SetOnClickListener(new OnClickListenerWCallback(() =>
						{
							am.Email(task);
							((Main)Activity).OnAction();
						}));
						
						break;
					}
				// Errand shows the fixed, catalog-translated label "Do". A tap without an existing
				// account opens SignIn instead of the errand.
				case ETaskType.Errand:
					{
						ShowHideActionButton();
						mainButtons.Visibility = ViewStates.Visible;
						
						mainText.Text = Catalog.GetString("Do");
						mainButton.SetBackgroundResource(Resource.Drawable.action_errand);
						
						mainButton.SetOnClickListener(new OnClickListenerWCallback(() =>
						{
							if (TasksViewModel.IsAccountExists())
							{
								am.Errand(task.ID, task._Id, task.Text);
								((Main)Activity).OnAction();
							}
							else
							{
								StartActivity(new Intent(Activity,
									typeof(SignIn)));
							}
						}));
						
						break;
					}
				case ETaskType.Gift:
					{
						ShowHideActionButton();
						mainButtons.Visibility = ViewStates.Visible;
						
						mainText.Text = GetString(Resource.String.action_gift);
						mainButton.SetBackgroundResource(Resource.Drawable.action_gift);
						
						mainButton.SetOnClickListener(new OnClickListenerWCallback(() =>
						{
							am.Gift();
							((Main)Activity).OnAction();
						}));
						
						break;
					}
				case ETaskType.OnlinePayment:
					{
						ShowHideActionButton();
						mainButtons.Visibility = ViewStates.Visible;
						
						mainText.Text = GetString(Resource.String.action_pay);
						mainButton.SetBackgroundResource(Resource.Drawable.action_pay);
						
						mainButton.SetOnClickListener(new OnClickListenerWCallback(() =>
						{
							am.Pay(task.ID, task.ThirdPartyId, task.Text);
							((Main)Activity).OnAction();
						}));
						
						break;
					}
			    // Wall tasks show a pay button only when ThirdPartyId names a sub-account whose
			    // URL is non-empty. Otherwise both layouts stay hidden, either from
			    // ShowHideActionButton or from the else branch.
			    case ETaskType.Wall:
					{
						if (!string.IsNullOrEmpty(task.ThirdPartyId))
						{
							ShowHideActionButton();
							var subAccount = TasksViewModel.GetTaskSubAccount(task.ThirdPartyId);
                            string url = subAccount != null ? subAccount.SubAccountURL : null;

							if (!string.IsNullOrEmpty(url))
							{
								mainButtons.Visibility = ViewStates.Visible;
								mainText.Text = GetString(Resource.String.action_pay);
								mainButton.SetBackgroundResource(Resource.Drawable.action_pay);

								mainButton.SetOnClickListener(new OnClickListenerWCallback(() =>
								{
                                    if (!url.StartsWith("http://", StringComparison.Ordinal) && !url.StartsWith("https://", StringComparison.Ordinal))
                                    {
                                        url = "http://" + url;
                                    }
                                    var intent = new Intent(Intent.ActionView,
                                                            Android.Net.Uri.Parse(url));
                                    StartActivity(intent);
                                    ((Main)Activity).OnAction();
                                }));
							}
						} else
						{
							mainButtons.Visibility = ViewStates.Gone;
							smartLayout.Visibility = ViewStates.Gone;
						}
					}
					break;
				// Any other task type hides both action layouts.
				default:
					ShowHideActionButton();
					break;
			}
		}

		public override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			// Only request code 57 with a true "OK" boolean extra deletes the task. It clears the
			// first-time-delete flag, deletes SelectedItem, refreshes the tasks list found by
			// fragment id, and tells Main.
			if (requestCode == 57)
			{
				if (data != null && data.GetBooleanExtra("OK", false))
				{
					OBVANEX_ConfigurationService.SetFirstTimeDeleteTaskToFalse();
					_vmTask.DeleteItem(_vmTask.SelectedItem);
					var mTasksFragment = FragmentManager.FindFragmentById<TasksFragment>(Resource.Id.tasksFragment);
					mTasksFragment.tasksAdapter.NotifyDataSetChanged();
					((Main)Activity).OnDeleteTask();
				}
			}
		}
	}
}
