/*
 * Shows one calendar item (an event instance or a task) over a dimmed backdrop, with its title in
 * a header and its attributes in a swipeable pager below. The caller passes the item as JSON, its
 * type as an int, and the on-screen coordinates of the row it came from. A one-shot pre-draw
 * listener uses those coordinates to start the header where that row was, then animates it into
 * place; back press runs the reverse animation before the activity really closes. For events only,
 * OnCreate wires Go, Done and Delete and builds five attribute fragments that all share the same
 * item object.
 */
namespace TalriRen.Droid.Client
{
	using System;
	using System.Collections.Generic;
	using Android.App;
	using Android.Content;
	using Android.OS;
	using Android.Support.V4.View;
	using Android.Views;
	using Android.Widget;
	using TalriRen.Core;
	using TalriRen.Data;
	using Newtonsoft.Json;
	using Android.Graphics.Drawables;
	using TalriRen.Utilities;
	using Android.Graphics;
	using Android.Views.InputMethods;
	using TalriRen.Droid.Client.Utilities;
	using Android.Views.Animations;
	using Android.Animation;
	using Android.Content.PM;
	using TalriRen.Droid.Client.Activities;
	using Android.Net;
	using Java.Net;
	using Mindscape.Raygun4Net;
	using TalriRen.Droid.Client.Adapters;
	using TalriRen.Data.CommonDataObjects;

	[Activity(Label = "calrotro", Theme = "@style/Theme.Translucent.PickersNoDim", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
	public class EditItemActivity : BaseActivity
	{
		/// <summary>
		/// Parsed ARGB colour; only its colour value is copied onto the root layout, whose
		/// background alpha is then animated.
		/// </summary>
		private readonly ColorDrawable background = new ColorDrawable(Android.Graphics.Color.ParseColor("#88000000"));
		private RelativeLayout content;

		private ViewGroup editItemContainer;
		private ViewGroup attributesContainer;

		private TextView titleTextView;

		private EditItemViewModel viewModel;
		private ViewPager attributesFragmentsViewPager;
		private AttributesFragmentPagerAdapter attributesPagerAdapter;
		private View doneBtn;
		private EditText titleEditText;
		private View editItemBtn;
		private View deleteBtn;

		EventTimeFrag timeFrag;
		EventCalendarsAsignmentFrag calendarsFrag;
		EventNoteFragment noteFrag;
		EventLocationFragment locationFrag;
		EventInviteFragment inviteFrag;
		private CalendarManager calendarManager;


		/// <summary>
		/// Runs once, after layout and before the first frame, so that the measured positions it
		/// reads are final.
		/// </summary>
		private class PreDrawListener : Java.Lang.Object, ViewTreeObserver.IOnPreDrawListener
		{
			private readonly EditItemActivity editItemActiv;

			public PreDrawListener(EditItemActivity editItemActiv)
			{
				this.editItemActiv = editItemActiv;
			}

			public bool OnPreDraw()
			{
				// Removing itself first keeps later redraws from restarting the entry animation.
				this.editItemActiv.content.ViewTreeObserver.RemoveOnPreDrawListener(this);

				var coords = this.editItemActiv.Intent.GetIntArrayExtra("me.valtebex.www.coords");

				var topRelativeTitle = new int[2];
				this.editItemActiv.titleTextView.GetLocationInWindow(topRelativeTitle);
				// moving down relative to its roworiginalY value
				var ydiff = coords[3] - topRelativeTitle[1];

				var editContainerOriginalYPos = this.editItemActiv.editItemContainer.GetY();
				var editContainerNewYPos = editContainerOriginalYPos + ydiff;
				this.editItemActiv.editItemContainer.SetY(editContainerNewYPos);

				// The laid-out X is saved before the title is moved to the row's X (coords[2]), so
				// the title can slide back to it.
				var titleTargetX = this.editItemActiv.titleTextView.GetX();

				this.editItemActiv.titleTextView.SetX(coords[2]);
				// The attributes container starts hidden behind the shifted header and is then
				// slid down out from under it by the header's height.
				this.editItemActiv.attributesContainer.SetY(this.editItemActiv.editItemContainer.GetY());

				var viewPagerOriginalYPos = this.editItemActiv.attributesFragmentsViewPager.GetY();
				// The pager starts above its laid-out position and invisible; the last animation
				// stage fades it in and brings it back to the saved Y.
				this.editItemActiv.attributesFragmentsViewPager.SetY(-50);
				this.editItemActiv.attributesFragmentsViewPager.Alpha = 0;

				this.editItemActiv.doneBtn.Alpha = 0;

				var animTime = this.editItemActiv.Resources.GetInteger(Android.Resource.Integer.ConfigShortAnimTime);
				var animLongTime = this.editItemActiv.Resources.GetInteger(Android.Resource.Integer.ConfigMediumAnimTime);


				this.editItemActiv.editItemContainer.Alpha = 0;
				this.editItemActiv.editItemContainer.Animate().Alpha(1).SetDuration(100);
				this.editItemActiv.titleTextView.Animate().X(titleTargetX).SetDuration(animTime);
				this.editItemActiv.attributesContainer.Alpha = 0;
				// Three stages chained through end listeners: fade in and slide the attributes
				// out; move both containers back to their laid-out Y; then show the pager and the
				// Done button.
				this.editItemActiv.attributesContainer.Animate().Alpha(1).TranslationYBy(this.editItemActiv.editItemContainer.Height).SetDuration(animLongTime).SetListener(new AnimationEndListener(() =>
				{
					this.editItemActiv.editItemContainer.Animate().Y(editContainerOriginalYPos).SetDuration(animTime);
					this.editItemActiv.attributesContainer.Animate().Y(editContainerOriginalYPos + this.editItemActiv.editItemContainer.Height).SetDuration(animTime).SetListener(new AnimationEndListener(() =>
					{
						this.editItemActiv.attributesFragmentsViewPager.Animate().Alpha(1).Y(viewPagerOriginalYPos).SetInterpolator(new AccelerateInterpolator()).SetDuration(animTime);
						this.editItemActiv.doneBtn.Animate().Alpha(1);
					}));
				}));

				this.editItemActiv.editItemContainer.FindViewById<ViewGroup>(Resource.Id.editItemAttrInnerContainer);

				return true;
			}
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// The same CalendarManager goes to the view model, the Done and Delete handlers and
			// the calendars fragment.
			this.calendarManager = new CalendarManager(new CalendarEventsProvider(this));
			this.viewModel = new EditItemViewModel(this.calendarManager);
			// Zero resources turn off the system window transition, because this activity animates
			// its own entry.
			this.OverridePendingTransition(0, 0);
			this.SetContentView(Resource.Layout.edititem);

			ViewStub stub = this.FindViewById<ViewStub>(Resource.Id.attrsStub);
			this.content = this.FindViewById<RelativeLayout>(Resource.Id.content);
			this.editItemContainer = this.FindViewById<ViewGroup>(Resource.Id.editItemContainer);
			this.editItemContainer.Visibility = ViewStates.Visible;

			this.editItemBtn = this.editItemContainer.FindViewById(Resource.Id.editItemBtn);
			this.titleEditText = this.editItemContainer.FindViewById<EditText>(Resource.Id.titleEditText);
			this.titleTextView = this.editItemContainer.FindViewById<TextView>(Resource.Id.titleTextView);

			this.attributesFragmentsViewPager = this.FindViewById<ViewPager>(Resource.Id.attributesFragmentsViewPager);
			// Five event pages, so a limit of 4 keeps every page alive while swiping.
			this.attributesFragmentsViewPager.OffscreenPageLimit = 4;
			this.doneBtn = this.FindViewById(Resource.Id.doneBtn);
			this.deleteBtn = this.FindViewById(Resource.Id.deleteBtn);

			// A missing extra gives -1, which is not TASK, so anything other than a task is read
			// as an event instance.
			var type = (UnifiedItem.ItemType)this.Intent.GetIntExtra("me.valtebex.www.ItemType", -1);
			if (type == UnifiedItem.ItemType.TASK)
			{
				this.viewModel.Item = JsonConvert.DeserializeObject<OBVANEX_Task>(this.Intent.GetStringExtra("me.valtebex.www.Item"));
				stub.LayoutResource = Resource.Layout.edititemtaskattrs;
			}
			else
			{
				this.viewModel.Item = JsonConvert.DeserializeObject<OBVANEX_EventInstance>(this.Intent.GetStringExtra("me.valtebex.www.Item"));
				// The same JSON is read a second time, so InitialItem is a separate object; Done
				// compares it with the edited Item to see whether anything changed.
				this.viewModel.InitialItem = JsonConvert.DeserializeObject<OBVANEX_EventInstance>(this.Intent.GetStringExtra("me.valtebex.www.Item"));
				stub.LayoutResource = Resource.Layout.edititemeventattrs;
			}

			// Only one of the two attribute layouts is inflated, picked by item type just above.
			this.attributesContainer = (ViewGroup)stub.Inflate();

			var floater = this.attributesContainer.FindViewById(Resource.Id.editAttributesFloater);
			// Posted so it runs after layout, when the container's width and height are known. The
			// floater is one fifth of the width and starts in the second slot, matching pager page
			// 1 chosen below.
			floater.Post(() =>
			{
				floater.LayoutParameters = new RelativeLayout.LayoutParams(this.attributesContainer.Width / 5, this.attributesContainer.Height);
				floater.SetX(this.attributesContainer.Width / 5);
				floater.Invalidate();
			});

			this.content.SetBackgroundColor(this.background.Color);

			List<Fragment> fragments = new List<Fragment>();

			// Only events get the Go, Done and Delete handlers and pager fragments; for a task the
			// pager receives an empty list.
			if (this.viewModel.Item is OBVANEX_EventInstance eventInstance)
			{

				// hides the drag handle
				this.editItemContainer.FindViewById(Resource.Id.dragHandle).Visibility = ViewStates.Gone;
				this.editItemContainer.FindViewById(Resource.Id.goContainer).Visibility = ViewStates.Visible;
				var goBtn = this.editItemContainer.FindViewById<ImageView>(Resource.Id.gotoLocationBtn);
				var goTextBtn = this.editItemContainer.FindViewById<TextView>(Resource.Id.gotoLocationText);
				goTextBtn.Text = Vernacular.Catalog.GetString("Go");

				if (string.IsNullOrEmpty(eventInstance.Location)) {
					goBtn.Enabled = false;
				}
				goBtn.SetImageResource(Resource.Drawable.route_icon);
				// Read-only events hide the edit-title button but keep its space in the layout.
				this.editItemBtn.Visibility = eventInstance.IsReadOnly ? ViewStates.Invisible : ViewStates.Visible;
				goBtn.Click += (sender, e) =>
				{
					// The location is URL-encoded so it can go in the query of a geo URI.
					var encode = URLEncoder.Encode(eventInstance.Location, "utf-8");
					var gmmIntentUri = Android.Net.Uri.Parse("geo:0,0?q=" + encode);
					var mapIntent = new Intent(Intent.ActionView, gmmIntentUri);
					StartActivity(Intent.CreateChooser(mapIntent, Vernacular.Catalog.GetString("Get Directions")));
					Finish();
				};

				// Saves only when the item differs from InitialItem. A changed event with
				// participants requires a signed-in user; otherwise sign-in is opened and the
				// screen stays open with nothing saved.
				this.doneBtn.Click += (sender, e) =>
				{
					var baseItem = this.viewModel.Item as OBVANEX_EventInstance;
					if (baseItem != null)
					{
						if (!this.viewModel.InitialItem.Equals(baseItem))
						{
							if (baseItem.ShareParticipants.Count > 0 && !ApplicationServices.IsSignedInUser())
							{
								StartActivity(new Intent(this, typeof(SignIn)).PutExtra("origin", (int)SignIn.SignInMode.EVENT_FROM_EDIT_FRAG));
								return;
							}
							this.calendarManager.SaveEvent((OBVANEX_EventInstance)baseItem);
							if (baseItem.ShareParticipants.Count > 0)
							{
								Toast.MakeText(this, Vernacular.Catalog.GetString("Updated event invitations will be sent to participants"), ToastLength.Short).Show();
							}

						}
					}
					// Plays the exit animation, which in turn closes the screen.
					this.OnBackPressed();
				};

				this.deleteBtn.Click += (sender, e) =>
				{
					// A non-recurring event is deleted right away; a recurring one asks which
					// instances to delete.
					if (this.viewModel.Item.Reccurence == null)
					{ // if not recurring just delete
						this.viewModel.DeleteEvent(false);
						this.OnBackPressed();
						return;
					}
					var ppDialog = new PopupDialog(this);
					ppDialog.SetTitle(Vernacular.Catalog.GetString("Delete Recurring Event?"));
					ppDialog.SetItems(
						new[]{
							Vernacular.Catalog.GetString("All events"), Vernacular.Catalog.GetString("This and future events"), 
							Vernacular.Catalog.GetString("Only this event")
						}, null, (which) =>
						{
							// Indices follow the order of the three labels above; the screen
							// closes after any choice.
							switch (which)
							{
								case 0: //all events
									this.calendarManager.DeleteEvent(eventInstance);
									break;
								case 1:// future events
									this.calendarManager.DeleteFutureInstances(eventInstance, eventInstance.StartDate);
									break;
								case 2: // current event only
									this.calendarManager.DeleteEventInstance(eventInstance);
									break;
							}
							this.OnBackPressed();
						}, doesItemClickDismisses: true);
					ppDialog.Show();
				};

				var linearLayout = attributesContainer.FindViewById<LinearLayout>(Resource.Id.innerContainer);
				// init attribute icon onclick
				var deceleratingInterpolator = new DecelerateInterpolator();
				for (int i = 0; i < linearLayout.ChildCount; i++)
				{
					// Copies the index so each click handler keeps its own page number rather than
					// the loop's final value.
					var pos = i;
					linearLayout.GetChildAt(i).Click += (object sender, EventArgs e) =>
					{
						attributesFragmentsViewPager.SetCurrentItem(pos, true);
						// The highlight floater slides to the clicked icon's X while the pager
						// moves to the matching page.
						floater.Animate().X(((View)sender).GetX()).SetDuration(100).SetInterpolator(deceleratingInterpolator);
					};
				}

				// Init the fragments in the attributes swipe view
				this.locationFrag = new EventLocationFragment((OBVANEX_EventInstance)this.viewModel.Item);
				this.timeFrag = new EventTimeFrag((OBVANEX_EventInstance)this.viewModel.Item);
				this.calendarsFrag = new EventCalendarsAsignmentFrag((OBVANEX_EventInstance)this.viewModel.Item, this.calendarManager);
				this.inviteFrag = new EventInviteFragment((OBVANEX_EventInstance)this.viewModel.Item);
				this.noteFrag = new EventNoteFragment((OBVANEX_EventInstance)this.viewModel.Item);

				// List order is page order; page 1 (time) is the one shown first.
				fragments.Add(this.locationFrag);
				fragments.Add(this.timeFrag);
				fragments.Add(this.inviteFrag);
				fragments.Add(this.calendarsFrag);
				fragments.Add(this.noteFrag);
			}

			// Init the fixed attributes
			TextView attr2tx = attributesContainer.FindViewById<TextView>(Resource.Id.attr2);
			// The attribute labels are set for both item types, from the view model's helpers.
			attr2tx.Text = EditItemViewModel.GetAttribute2Text(this.viewModel.Item, new DateTimeFormatter(this).FormatDateNoYear);

			TextView attr3tx = attributesContainer.FindViewById<TextView>(Resource.Id.attr3);
			attr3tx.Text = this.viewModel.GetAttribute3Text();

			TextView attr4tx = attributesContainer.FindViewById<TextView>(Resource.Id.attr4);
			attr4tx.Text = EditItemViewModel.GetAttribute4Text(this.viewModel.Item, this.viewModel);

			this.editItemBtn.Click += (sender, e) =>
			{
				this.EnterEditMode();
			};

			// Init the stuff
			this.titleTextView.Text = this.viewModel.Item.Text;
			this.attributesPagerAdapter = new AttributesFragmentPagerAdapter(this.FragmentManager, fragments);
			this.attributesFragmentsViewPager.Adapter = this.attributesPagerAdapter;
			// Page 1 without animation, matching the floater's starting slot.
			this.attributesFragmentsViewPager.SetCurrentItem(1, false);

			((RelativeLayout.LayoutParams)this.attributesContainer.LayoutParameters).AddRule(LayoutRules.Below, Resource.Id.editItemContainer);

			// anchor the attributes pager right under the header view
			var lp = (RelativeLayout.LayoutParams)this.attributesFragmentsViewPager.LayoutParameters;
			lp.AddRule(LayoutRules.Below, Resource.Id.editAttributesLinearLayout);

			// listener executes code after all views are laid out
			this.content.ViewTreeObserver.AddOnPreDrawListener(new PreDrawListener(this));

			// On the IME Done action the edited title is written to the item before the text view
			// shows it again; leaving Handled false lets default handling continue.
			this.titleEditText.EditorAction += (sender, e) =>
			{
				if (e.ActionId == ImeAction.Done)
				{
					this.viewModel.Item.Text = this.titleEditText.Text;
					ExitEditMode();
				}
				e.Handled = false;
			};
			// Fades the backdrop in over 1000 ms; OnBackPressed fades it out again.
			var anim = ObjectAnimator.OfInt(this.content.Background, "alpha", 0, 255);
			anim.SetDuration(1000);
			anim.Start();
		}

		/// <summary>
		/// Back is intercepted to play the entry animation in reverse; the activity closes only
		/// when the last fade ends.
		/// </summary>
		public override void OnBackPressed()
		{
			var anim = ObjectAnimator.OfInt(this.content.Background, "alpha", 255, 0);
			anim.Start();
			var animTime = this.Resources.GetInteger(Android.Resource.Integer.ConfigShortAnimTime);
			// the item's original coords
			var coords = this.Intent.GetIntArrayExtra("me.valtebex.www.coords");

			var topRelativeTitle = new int[2];
			this.titleTextView.GetLocationInWindow(topRelativeTitle);
			// moving down relative to its roworiginalY value
			var ydiff = coords[3] - topRelativeTitle[1];
			var newYTitle = this.editItemContainer.GetY() + ydiff;

			this.titleTextView.Animate().X(coords[2]).SetDuration(animTime);
			this.editItemContainer.Animate().Y(newYTitle).SetDuration(animTime);
			this.attributesContainer.Animate().Y(newYTitle + this.editItemContainer.Height).SetDuration(animTime).SetListener(new AnimationEndListener(()=>{
				this.editItemContainer.Animate().Alpha(0).SetDuration(animTime);
				this.attributesContainer.Animate().Alpha(0).SetDuration(animTime).SetListener(new AnimationEndListener((() => {
					this.CloseScreen();
				})));
			}));
			this.attributesFragmentsViewPager.Animate().Alpha(0).SetDuration(animTime);
			this.doneBtn.Animate().Alpha(0).SetDuration(animTime);
		}

		protected override void OnPause()
		{
			base.OnPause();
			// Removes the system transition when the activity leaves as well.
			this.OverridePendingTransition(0, 0);
		}

		/// <summary>
		/// Pops each non-Gone child with a 100 ms stagger, so three shown buttons start at 0, 100
		/// and 200 ms. The callback goes only to the last child's animation, so it does not run if
		/// that child is Gone.
		/// </summary>
		private static void PopupButtonsAnimation(ViewGroup viewGroup, Action callback)
		{
			List<ViewPropertyAnimator> animators = new List<ViewPropertyAnimator>(5);
			for (var i = 0; i < viewGroup.ChildCount; i++)
			{
				var view = viewGroup.GetChildAt(i);
				if (view.Visibility != ViewStates.Gone)
				{
					animators.Add(PopButton(view, i == viewGroup.ChildCount - 1 ? callback : null));
				}
			}
			viewGroup.Visibility = ViewStates.Visible;
			// the animationi delay is a 100ms percieved lag between all the buttons
			for (var i = 0; i < animators.Count; i++)
			{
				var animator = animators[i];
				animator.SetStartDelay(100 * i).Start();
			}
		}


		/// <summary>
		/// Scales the view from 0 back to 1 over 500 ms with an overshoot; the callback, when
		/// given, runs from the listener once the animation is over.
		/// </summary>
		private static ViewPropertyAnimator PopButton(View btn, Action callback = null)
		{
			btn.ScaleX = btn.ScaleY = 0;
			var interpolator = new OvershootInterpolator();
			return btn.Animate().ScaleY(1).ScaleX(1).SetDuration(500).SetInterpolator(interpolator)
				.SetListener(new AnimationListener(Sound_Utility.Pop, () =>
				{
					if (callback != null)
					{
						callback();
					}
				}));
		}

		/// <summary>
		/// Swaps the title text view for an editor holding the same text, caret at the end and
		/// keyboard up.
		/// </summary>
		private void EnterEditMode()
		{
			this.titleEditText.Text = this.titleTextView.Text;
			this.titleTextView.Visibility = ViewStates.Invisible;
			this.titleEditText.Visibility = ViewStates.Visible;
			this.titleEditText.RequestFocus();
			this.titleEditText.SetSelection(this.titleEditText.Text.Length);
			this.titleEditText.ShowKeyboard(ShowFlags.Implicit);
		}

		/// <summary>
		/// Shows the editor's text in the title; saving to the item is done by the editor-action
		/// handler before this is called.
		/// </summary>
		private void ExitEditMode()
		{
			this.titleTextView.Text = this.titleEditText.Text;
			this.titleTextView.Visibility = ViewStates.Visible;
			this.titleEditText.Visibility = ViewStates.Invisible;
		}

		/// <summary>
		/// Calls the base back handling directly; calling this class's OnBackPressed here would
		/// start the exit animation again.
		/// </summary>
		private void CloseScreen()
		{
			base.OnBackPressed();
		}
	}
}
