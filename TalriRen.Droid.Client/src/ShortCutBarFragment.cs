/*
 * Shows a shortcut bar of task-type buttons, each appending a localized keyword to the host
 * activity's task input, plus a contacts list that callers filter by the typed text and task type.
 * Views are bound in OnCreateView and wired in OnActivityCreated, so public methods that touch
 * views rely on the view having been created. Closing the list calls back into the host, which
 * must be an AddItemActivity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TalriRen.ViewModels;
using TalriRen.Core;
using TalriRen.Droid.Client.Adapters;
using TalriRen.Droid.Client.Utilities;
using Android.Provider;
using TalriRen.Utilities;

namespace TalriRen.Droid.Client
{
	public class ShortCutBarFragment : Android.App.Fragment
	{
		private TextView _tvCall, _tvEmail, _tvText, _tvGift, _tvErrand, _tvCloseContactsList;
		private LinearLayout _btnCall, _btnText, _btnEmail, _btnGift, _btnErrand, btnMeeting;
		private ListView _lvContacts;
		private LinearLayout _llContactsContainer;
		/// <summary>
		/// Both view models are resolved from ServiceContainer in the constructor, so they must be
		/// registered before the fragment is instantiated.
		/// </summary>
		private readonly TasksViewModel _vmTasks;
		private readonly MainViewModel mainVM;
		private LinearLayout _llBar;
		private View errandContainer;
		private TextView tvMeeting;

		/// <summary>
		/// The null check lets callers use this before OnCreateView has bound the bar; Gone also
		/// removes the bar from layout.
		/// </summary>
		public void HideBar()
		{
			if (_llBar != null)
			{
				_llBar.Visibility = ViewStates.Gone;
			}
		}

		public void ShowBar()
		{
			if (_llBar != null)
			{
				_llBar.Visibility = ViewStates.Visible;
			}
		}

		/// <summary>
		/// Invisible, unlike Gone in HideBar, keeps the container's layout space reserved.
		/// </summary>
		public void HideContactContainer()
		{
			if (_llContactsContainer != null)
			{
				_llContactsContainer.Visibility = ViewStates.Invisible;
				Utilities.CustomViews.ScreenServices.EnableDisableViewGroup(_llContactsContainer, false);
			}
		}

	 /// <summary>
	 /// Also forces the inner list visible.
	 /// </summary>
	 public void ShowContactContainer()
		{
			if (_llContactsContainer != null)
			{
				_llContactsContainer.Visibility = ViewStates.Visible;
				_lvContacts.Visibility = ViewStates.Visible;
				Utilities.CustomViews.ScreenServices.EnableDisableViewGroup(_llContactsContainer, true);
			}
		}

		private List<Contact> contacts = new List<Contact>();

		public ShortCutBarFragment()
		{
			_vmTasks = ServiceContainer.Resolve<TasksViewModel>();
			mainVM = ServiceContainer.Resolve<MainViewModel>();
		}

		/// <summary>
		/// Requires OnCreateView to have run, since _lvContacts is dereferenced without a check.
		/// The adapter is created on first use and reused afterwards.
		/// </summary>
		public void FilterContacts(string text, ETaskType taskType)
		{
			var adapter = _lvContacts.Adapter as OBVANEX_ContactsAdapterForActions;

			if (adapter == null)
			{
				_lvContacts.Adapter = adapter = new OBVANEX_ContactsAdapterForActions(this.Activity);
			}
			ShowContactContainer();
			// Email filters by mail, Errand and Text by name and number, and every other type
			// (Call, for example) by name only.
			switch (taskType)
			{
				case ETaskType.Email:
					adapter.FilterContactsByMail(text);
					break;
				case ETaskType.Errand:
				case ETaskType.Text:
					adapter.FilterContactsByNameAndNumber(text);
					break;
				default:
					adapter.FilterContactsByName(text);
					break;
			}
		}

		/// <summary>
		/// The hard cast throws InvalidCastException if the fragment is hosted by any activity
		/// other than AddItemActivity.
		/// </summary>
		void HandleCloseList(object sender, EventArgs e)
		{
			_llContactsContainer.Visibility = ViewStates.Invisible;
			Utilities.CustomViews.ScreenServices.EnableDisableViewGroup(_llContactsContainer, false);
			((AddItemActivity)this.Activity).OnNotifyHideShortcutBar(true);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Inflating with a null root means the layout's root layout parameters are not applied
			// from a parent.
			View view = inflater.Inflate(Resource.Layout.shortcutbar, null);

			_llContactsContainer = view.FindViewById<LinearLayout>(Resource.Id.llContactsContainer);
			_lvContacts = view.FindViewById<ListView>(Resource.Id.lvShortcutContactsList);
			_tvCloseContactsList = view.FindViewById<CustomViews.OBVANEX_HelveticaTV>(Resource.Id.tvCloseContactList);
			_llBar = view.FindViewById<LinearLayout>(Resource.Id.llShortCutBar);
			_tvCall = view.FindViewById<TextView>(Resource.Id.tvCall);
			_tvEmail = view.FindViewById<TextView>(Resource.Id.tvEmail);
			_tvText = view.FindViewById<TextView>(Resource.Id.tvText);
			_tvGift = view.FindViewById<TextView>(Resource.Id.tvGift);
			tvMeeting = view.FindViewById<TextView>(Resource.Id.tvMeeting);
			_tvErrand = view.FindViewById<TextView>(Resource.Id.tvErrand);
			errandContainer = view.FindViewById(Resource.Id.errandContainer);
			_btnCall = view.FindViewById<LinearLayout>(Resource.Id.btnCall);
			_btnEmail = view.FindViewById<LinearLayout>(Resource.Id.btnEmail);
			_btnText = view.FindViewById<LinearLayout>(Resource.Id.btnText);
			// Errand click handling uses the same errandContainer view whose visibility OnResume
			// toggles.
			_btnErrand = view.FindViewById<LinearLayout>(Resource.Id.errandContainer);
			_btnGift = view.FindViewById<LinearLayout>(Resource.Id.btnGift);
			btnMeeting = view.FindViewById<LinearLayout>(Resource.Id.btnMeeting);

			_tvCloseContactsList.Click += HandleCloseList;

			return view;
		}

		public override void OnResume()
		{
			base.OnResume();
			// Rechecked on every resume, so the errand shortcut appears or disappears when the
			// database result changes between visits.
			errandContainer.Visibility = mainVM.IsErrandsAvailableQueryDB() ? ViewStates.Visible : ViewStates.Gone;
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);

			// The input is looked up in the activity's layout, not the fragment's; if it is
			// absent, no button gets a click handler. Each handler appends the localized word
			// followed by a space, e.g. "Call ".
			var etTask = this.Activity.FindViewById<EditText>(Resource.Id.taskInput);
			if (etTask != null)
			{
				this._btnCall.Click += (s, e) =>
				{
					etTask.Append(string.Format("{0} ", Vernacular.Catalog.GetString("Call")));
				};
				this._btnText.Click += (s, e) =>
				{
					etTask.Append(string.Format("{0} ", Vernacular.Catalog.GetString("Text")));
				};
				this._btnEmail.Click += (s, e) =>
				{
					etTask.Append(string.Format("{0} ", Vernacular.Catalog.GetString("Email")));
				};
				this._btnGift.Click += (s, e) =>
				{
					etTask.Append(string.Format("{0} ", Vernacular.Catalog.GetString("Gift")));
				};
				this.btnMeeting.Click += (sender, e) =>
				{
					etTask.Append(string.Format("{0} ", Vernacular.Catalog.GetString("Meet")));
				};
				this._btnErrand.Click += (sender, e) =>
				{
					etTask.Append(string.Format("{0} ", Vernacular.Catalog.GetString("Errand")));
				};
			}

			// List height is a quarter of the screen minus the close view's height: a 1920 px
			// screen with a 96 px close view gives 480 - 96 = 384. If the close view has not been
			// laid out yet, its Height is 0 and the list gets the full 480.
			var rlp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Utilities.CustomViews.ScreenServices.ScreenHeightPX(this.Activity) / 4 - _tvCloseContactsList.Height);

			_lvContacts.LayoutParameters = rlp;

			// One Helvetica typeface is applied to all six shortcut labels.
			var tf = TypeFaceProvider.Helvetica(this.Activity);

			_tvCall.Typeface = tf;
			_tvEmail.Typeface = tf;
			_tvText.Typeface = tf;
			_tvGift.Typeface = tf;
			_tvErrand.Typeface = tf;
			tvMeeting.Typeface = tf;
		}
	}
}
