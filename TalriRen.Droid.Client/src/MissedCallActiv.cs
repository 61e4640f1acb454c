/*
 * Turns phone-state broadcasts into a missed-call prompt. PhoneStateBroadcastReceiver tracks
 * ringing, off-hook and idle changes in static fields. When the phone goes idle with a caller
 * still stored, it looks up a contact name and starts MissedCallActiv with the number, display
 * text and a timestamp as extras. The activity either adds a task at once and finishes (the no-UI
 * case), or shows a card to call back, dismiss, postpone into a task, or change what missed calls
 * should do. Because the activity is single-instance, prompts that arrive while it is open are
 * queued and replayed one per finish.
 */
namespace TalriRen.Droid.Client
{
	using Android.App;
	using Android.Content;
	using Android.OS;
	using Android.Telephony;
	using Android.Views;
	using Android.Widget;
	using System;
	using Vernacular;
	using System.Collections.Generic;
	using TalriRen.Droid.Client.Utilities;
    using TalriRen.Data.CommonDataObjects.CommonTaskModules;
    using TalriRen.Data;
    using Android.Text.Format;
    using Java.Text;
    using Android.Graphics;
    using Android.Animation;
    using Java.Lang;
    using Android.Views.Animations;
    using Object = Java.Lang.Object;
    using System.Threading.Tasks;
    using Android.Provider;
    using TalriRen.ViewModels;
    using TalriRen.Utilities;
    using Android.Net;

    [Activity (Label = "calrotro Missed Call Notification",
		Theme = "@style/Theme.Translucent.Pickers", TaskAffinity = "me.valtebex.www.missed_call_notification", ExcludeFromRecents = true, LaunchMode = Android.Content.PM.LaunchMode.SingleInstance)]
	public class MissedCallActiv : Activity
	{
		#region Fields

		#region Private

		/// <summary>
		/// Extras of missed-call intents delivered to the running instance through OnNewIntent. The
		/// queue is static so it outlives the instance that is destroyed. OnDestroy dequeues only
		/// one per finish, and the activity it starts dequeues the next when it finishes in turn.
		/// </summary>
		private static Queue<Bundle> nextNotifications = new Queue<Bundle>();

		private Android.Views.View addTaskBtn;
		private TextView contactDetails;

		/// <summary>
		/// Display text from the receiver, which is the contact name or the raw number when no
		/// contact matched. It is used in labels and in the titles of new tasks.
		/// </summary>
		string missedContactDetails;
		/// <summary>
		/// Raw number used both for the tel: call and as the task's number.
		/// </summary>
		string missedContactNumber;

		TasksViewModel tasksVM;

		#endregion Private

		#endregion Fields

		#region Methods

		#region Protected

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			missedContactDetails = Intent.GetStringExtra ("me.valtebex.www.MissedContactDetails");
			missedContactNumber = Intent.GetStringExtra ("me.valtebex.www.MissedContactNumber");
            // User's time format, used only for the timestamp label in the UI branch.
            var tFormat = Android.Text.Format.DateFormat.GetTimeFormat(this);

            // The receiver sets this when the missed-call setting is AddTaskAutomaticaly. A task
            // is created directly and the activity finishes before any content view is set, so the
            // shared view code after this if/else is never reached on this path.
            if (Intent.HasExtra("me.valtebex.www.MissedCallNoUI"))
            {
                // No UI, so invoke service code directly;
                    tasksVM = ServiceContainer.Resolve<TasksViewModel>();
                    // Registers a static callback so task changes refresh the task list widget
                    // with the missed reminder count and the unread flag.
                    TasksViewModel.SetWidgetUpdateCallback((missedRemindersCount, isExistsUnreadReminders) =>
                    {
                        TaskListAppWidgetProvider.UpdateWidget(this, missedRemindersCount, isExistsUnreadReminders);
                    });

                if (Intent.HasExtra("me.valtebex.www.PossibleMissedCallFlag"))
                {
                    tasksVM.AddNewMissedCallTask (Catalog.Format(
                    Catalog.GetString("Missed call from {0}"),
                    missedContactDetails), missedContactNumber, (int)DatesEnum.Dismissed);
                }
                else
                {
                    tasksVM.AddNewMissedCallTask (Catalog.Format(
                    Catalog.GetString("Missed call from {0}"),
                    missedContactDetails), missedContactNumber, (int)DatesEnum.Dismissed);
                }

                Finish();
                return;
            }
            else
            {
                SetContentView(Resource.Layout.MissedCallActivLayout);
                var timeTxt=FindViewById<TextView>(Resource.Id.detailTimeTxt);
                // The receiver stores DateTime.Now.Ticks, so new DateTime(time) rebuilds the local
                // time of the missed call for the label.
                var time = Intent.GetLongExtra("me.valtebex.www.MissedCallTimeStamp", -1);
                timeTxt.Text = tFormat.Format(new DateTime(time).ToJavaDate());
                timeTxt.Typeface = TypeFaceProvider.Helvetica(this);

                FindViewById<TextView>(Resource.Id.contactDetails).Typeface = TypeFaceProvider.Helvetica(this);

                // The view model is resolved here, on the UI thread, so it is set before any
                // button can call AddMissedCallTask; the widget callback is set off the UI thread.
                tasksVM = ServiceContainer.Resolve<TasksViewModel>();
                _ = Task.Run(() =>
                {
                        TasksViewModel.SetWidgetUpdateCallback((missedRemindersCount, isExistsUnreadReminders) =>
                        {
                            TaskListAppWidgetProvider.UpdateWidget(this, missedRemindersCount, isExistsUnreadReminders);
                        });

                });
                // Pressing the new-task button slides the switcher's next child in from the right,
                // in place of the current one.
                var switcher = FindViewById<ViewSwitcher>(Resource.Id.switcher);
                switcher.InAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.slide_in_right);
                switcher.OutAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.slide_out_left);
                // Find the buttons and attach them
                addTaskBtn = FindViewById(Resource.Id.newTask);

                addTaskBtn.Click += delegate
                {
                    switcher.ShowNext();
                };

            }

            // Runs only in the UI branch, because the no-UI branch has already returned.
            contactDetails = FindViewById<TextView>(Resource.Id.contactDetails);
			contactDetails.Selected = true;
            contactDetails.Typeface = TypeFaceProvider.Helvetica(this);

            // A possible missed call is a second call that rang while the first was off-hook. The
            // label is worded more loosely for it.
            if (Intent.HasExtra("me.valtebex.www.PossibleMissedCallFlag"))
            {
                contactDetails.Text = Catalog.Format(Catalog.GetString("Possible missed call from {0}"),
                missedContactDetails);
            }
            else
            {
                contactDetails.Text = Catalog.Format(Catalog.GetString("Missed call from {0}"),
                missedContactDetails);
            }

			// The call-back and ignore buttons both only record a dismiss hit and finish. Dialling
			// is done by the container's handler below.
			FindViewById (Resource.Id.callBackBtn).Click +=  delegate
			{
				Dismiss();
			};

			FindViewById (Resource.Id.ignoreCallBtn).Click +=  delegate
			{
				Dismiss();
			};

			// Dials the number directly with ActionCall, then polls the call state every 3 seconds
			// while it is off-hook, and finishes once the call ends. The delay runs before the
			// first check, so if the call is not yet off-hook after 3 seconds the activity
			// finishes then.
			FindViewById (Resource.Id.callBackBtnContainer).Click +=  async delegate
			{
				OBVANEXApp.SendHitAsync (HitCategory.MissedCall, HitAction.ClickMissedCall);

				var intent = new Intent (Intent.ActionCall);
				intent.SetData (Android.Net.Uri.Parse ("tel:" + missedContactNumber));
				StartActivity (intent);

				//call ended detection
				var mgr = (TelephonyManager)GetSystemService (Service.TelephonyService);
				
				System.Console.WriteLine ("Call state is: " + mgr.CallState);
				do
				{
					await Task.Delay (3000);
				}
				while (mgr.CallState == CallState.Offhook);

				Finish ();
			};

			// Gives the Helvetica face to the two postpone buttons and to every item in the
			// postpone grid. Each child of postponeControls is cast to LinearLayout and each of
			// its children to TextView, so the layout must nest exactly that way.
			FindViewById<TextView>(Resource.Id.tomorrowBtn).Typeface =
			FindViewById<TextView>(Resource.Id.nextWeekBtn).Typeface = TypeFaceProvider.Helvetica(this);
			var postponeControlsViewGroup = FindViewById<LinearLayout>(Resource.Id.postponeControls);
			for (var i = 0; i < postponeControlsViewGroup.ChildCount; i++)
			{
				var child = (LinearLayout)postponeControlsViewGroup.GetChildAt(i);
				for (var j = 0; j < child.ChildCount; j++)
				{
					var item = (TextView)child.GetChildAt(j);
					item.Typeface = TypeFaceProvider.Helvetica(this);
				}
			}

            // Shows the three missed-call behaviours with the current one selected. The clicked
            // position is cast straight to MissedCallActionType, and the current value is cast
            // back to an index, so the item order must match the enum order.
            FindViewById(Resource.Id.settings).Click += delegate
            {
                var settings = TFMDBManager.GetSettings();
                var dialog = new PopupDialog(this);
                dialog.SetItems(new[]{
                        SmartAlertActiv.GetMissedCallActionLabel(MissedCallActionType.ShowNotification),
                        SmartAlertActiv.GetMissedCallActionLabel(MissedCallActionType.AddTaskAutomaticaly),
                        SmartAlertActiv.GetMissedCallActionLabel(MissedCallActionType.DoNothing)
                    },
                    (int)settings.MissedCallAction,
                    (posClicked) =>
                    {
                        settings.MissedCallAction = (MissedCallActionType)posClicked;
                        TFMDBManager.SaveSettings(settings);
                    },true);
                dialog.SetTitle("Missed Calls");
                dialog.Show();
            };

        }

		public override void OnBackPressed ()
		{
			OBVANEXApp.SendHitAsync (HitCategory.MissedCall, HitAction.ClickDismissMissedCall);
			base.OnBackPressed ();
		}
		/// <summary>
		/// Because of single-instance launch mode, a new missed call arrives here instead of
		/// creating a new activity. Only its extras are kept for later display.
		/// </summary>
		protected override void OnNewIntent (Intent intent)
		{
			base.OnNewIntent (intent);
			nextNotifications.Enqueue (intent.Extras);
		}
		/// <summary>
		/// IsFinishing is false when the activity is destroyed for a configuration change, so the
		/// queue is only drained on a real finish. The next entry starts a fresh instance of this
		/// same class with the queued extras.
		/// </summary>
		protected override void OnDestroy ()
		{
			//showing next notification, if any
			if (IsFinishing && nextNotifications.Count > 0)
				this.StartActivity (new Intent (this, GetType ()).PutExtras (nextNotifications.Dequeue ()));

			base.OnDestroy ();
		}
		#endregion	Protected
		#region Public

		/// <summary>
		/// Exported so a layout onClick attribute can call it by name. The clicked view's Tag must
		/// hold an integer string, which is passed in the same DatesEnum slot that the no-UI path
		/// fills with Dismissed.
		/// </summary>
		[Java.Interop.Export("AddMissedCallTask")]
        public void AddMissedCallTask(Android.Views.View v)
        {
			OBVANEXApp.SendHitAsync (HitCategory.MissedCall, HitAction.ItemAdded);

            tasksVM.AddNewMissedCallTask(Catalog.Format(
                    Catalog.GetString("Call {0}"),
                    missedContactDetails), missedContactNumber, int.Parse((string)v.Tag));
			
			Finish ();
		}

		#endregion Public

		#region Private
		private void Dismiss ()
		{
			OBVANEXApp.SendHitAsync (HitCategory.MissedCall, HitAction.ClickDismissMissedCall);
			Finish ();
		}
		#endregion Private

		#endregion Methods
	}


	[BroadcastReceiver(Label="PhoneStateBroadcastReceiver")]
	[IntentFilter(new[] {"android.intent.action.PHONE_STATE"})]
    public class PhoneStateBroadcastReceiver : BroadcastReceiver
    {
		// These are static because each broadcast may reach a new receiver instance, and they must
		// carry the call state from one broadcast to the next.
		private static string incomingNumber;
		private static string interruptingNumber;
		private static CallState prevCallState;
        public PhoneStateBroadcastReceiver ()
		{
		}

        // Example: A rings and is answered, so off-hook clears incomingNumber. B then rings during
        // the call, and since the previous state is Offhook, interruptingNumber becomes B. When
        // the phone later goes idle, the prompt opens for B with the possible-missed flag. An
        // unanswered single call instead goes from ringing straight to idle with incomingNumber
        // still set.
        public override void OnReceive (Android.Content.Context context, Android.Content.Intent intent)
		{
            // This check comes before any state tracking, so choosing DoNothing also stops the
            // receiver from recording call transitions.
            var settings = TFMDBManager.GetSettings();
            if (settings.MissedCallAction == MissedCallActionType.DoNothing)
                return;

            string phone_state = intent.GetStringExtra ("state");
			if (phone_state == TelephonyManager.ExtraStateRinging) {
				System.Console.WriteLine ("The phone IS ringing");
				System.Console.WriteLine (intent.GetStringExtra ("incoming_number"));
				System.Console.WriteLine ("*******************");
				if (prevCallState == CallState.Offhook)
				{
					System.Console.WriteLine("A second call incoming, will count as missed");
					interruptingNumber = intent.GetStringExtra ("incoming_number");
				}
				else
					incomingNumber = intent.GetStringExtra ("incoming_number");

				prevCallState = CallState.Ringing;
				
			} 

			if (phone_state == TelephonyManager.ExtraStateOffhook) {
				System.Console.WriteLine (phone_state);
				System.Console.WriteLine (intent.GetStringExtra ("incoming_number"));
				System.Console.WriteLine ("*******************");
				prevCallState = CallState.Offhook;
				incomingNumber = null;
			}

			if (phone_state == TelephonyManager.ExtraStateIdle) {
              System.Console.WriteLine("The phone is idle");
              prevCallState = CallState.Idle;

              // Either number still being set means a ring ended without being answered. The
              // interrupting number takes precedence over the first caller.
              if (incomingNumber != null | interruptingNumber != null)
				{
                        Intent activityIntent = new Intent(context, typeof(MissedCallActiv));
                        if (interruptingNumber != null)
                            activityIntent.PutExtra("me.valtebex.www.PossibleMissedCallFlag", true);

                        var incomingNumberToShow = interruptingNumber ?? incomingNumber;
						// Looks up the contact's display name through the PhoneLookup filter URI.
						// If no row matches, nameStr stays null and the number itself becomes the
						// display text.
						Android.Net.Uri uri = Android.Net.Uri.WithAppendedPath(ContactsContract.PhoneLookup.ContentFilterUri,
						Android.Net.Uri.Encode(incomingNumberToShow));
						var contentResolver = context.ContentResolver;
						var cursor = contentResolver.Query(uri, new[]
						{
							ContactsContract.PhoneLookup.InterfaceConsts.DisplayName
						},
						null, null, null);
						string nameStr = null;
						if(cursor != null && cursor.Count > 0)
						{
							cursor.MoveToFirst();
							var index = cursor.GetColumnIndex(ContactsContract.PhoneLookup.InterfaceConsts.DisplayName);
							nameStr = cursor.GetString(index);
						}

						System.Console.WriteLine("Missed/Rejected call detected from: " + incomingNumberToShow + " " + nameStr);
						activityIntent.PutExtra("me.valtebex.www.MissedContactDetails", nameStr ?? incomingNumberToShow);

                        activityIntent.PutExtra("me.valtebex.www.MissedContactNumber", incomingNumberToShow);
                        activityIntent.PutExtra("me.valtebex.www.MissedCallTimeStamp", DateTime.Now.Ticks);
                        if (settings.MissedCallAction == MissedCallActionType.AddTaskAutomaticaly)
                        {
                            // Makes the activity add the task and finish without showing any UI.
                            activityIntent.PutExtra("me.valtebex.www.MissedCallNoUI", true);
                        }
                        activityIntent.AddFlags(ActivityFlags.NewTask);

                        // The slide-up animation bundle is passed only on Jelly Bean and later,
                        // where the StartActivity overload that takes options exists.
                        if ((int)Build.VERSION.SdkInt >= (int)Android.OS.BuildVersionCodes.Jellybean)
                        {
                            context.StartActivity(activityIntent, ActivityOptions.MakeCustomAnimation(
                                context, Resource.Animation.slide_in_up, Resource.Animation.slide_out_bottom).ToBundle());
                        }
                        else
                        {
                            context.StartActivity(activityIntent);
                        }
                        // Cleared so the next idle broadcast does not report the same call again.
                        incomingNumber = null;
						interruptingNumber = null;
				}
				System.Console.WriteLine("**************************");
			}
		}
	}
}
