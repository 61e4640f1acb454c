/*
 * Adds people to an event's share list by picking contacts whose email matches the typed text.
 * Focus on the text field swaps the two lists: with focus the contact suggestions and the clear
 * button show and the shared list is hidden, and without focus the reverse. Picking a contact
 * appends a new share entry to the event's ShareParticipants, refreshes the shared list and clears
 * focus, which switches the screen back to that list.
 */
using System;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using TalriRen.Core;
using TalriRen.Data;
using TalriRen.Droid.Client.Adapters;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Droid.Client.Utilities.CustomViews;

namespace TalriRen.Droid.Client
{
	public class EventInviteFragment : Android.App.Fragment
	{
		OBVANEX_EventInstance eventInstance;
		ListView lvShared;
		ListView lvContacts;
		OBVANEX_SharedAdapter sharedParticipantsAdapter;
		OBVANEX_ContactsAdapterForActions contactsAdapter;
		OBVANEX_HelveticaET etShared;
		ImageView deleteBtn;

		public EventInviteFragment(OBVANEX_EventInstance eventInstance)
		{
			this.eventInstance = eventInstance;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.EventInviteFragment, null);
			if (eventInstance.IsReadOnly)
			{
				view.SetBackgroundResource(Resource.Color.btnEnabledColor);
				Utilities.CustomViews.ScreenServices.EnableDisableViewGroup((view as ViewGroup), false);
			}
			etShared = view.FindViewById<OBVANEX_HelveticaET>(Resource.Id.etShared);
			lvShared = view.FindViewById<ListView>(Resource.Id.lvShared);
			lvContacts = view.FindViewById<ListView>(Resource.Id.lvContacts);
			deleteBtn = view.FindViewById<ImageView>(Resource.Id.ivCalendarsClearAddress);

			// The adapter is built from the event's participant list, and later additions go into
			// that list.
			sharedParticipantsAdapter = new OBVANEX_SharedAdapter(Activity, eventInstance.ShareParticipants);
			lvShared.Adapter = sharedParticipantsAdapter;

			contactsAdapter = new OBVANEX_ContactsAdapterForActions(Activity);
			lvContacts.Adapter = contactsAdapter;

			etShared.EditorAction += delegate(object sender, TextView.EditorActionEventArgs e)
			{
			};

			deleteBtn.Click += delegate
			{
				etShared.Text = string.Empty;
			};

			etShared.FocusChange += delegate(object sender, View.FocusChangeEventArgs e)
			{
				if (e.HasFocus)
				{
					deleteBtn.Visibility = ViewStates.Visible;
					lvContacts.Visibility = ViewStates.Visible;
					lvShared.Visibility = ViewStates.Gone;
					// Gaining focus filters at once on whatever text is already in the field, not
					// only after the next keystroke.
					contactsAdapter.FilterContactsByMail(etShared.Text);
				}
				else
				{
					deleteBtn.Visibility = ViewStates.Invisible;
					lvContacts.Visibility = ViewStates.Gone;
					lvShared.Visibility = ViewStates.Visible;
				}
			};

			// Suggestions are refiltered only while the field has focus, so text set while it is
			// unfocused does not bring the contact list up.
			etShared.TextChanged += delegate(object sender, TextChangedEventArgs e)
			{
				if (etShared.HasFocus)
				{
					deleteBtn.Visibility = ViewStates.Visible;
					lvContacts.Visibility = ViewStates.Visible;
					lvShared.Visibility = ViewStates.Gone;
					contactsAdapter.FilterContactsByMail(e.Text.ToString());
				}
			};

			lvContacts.ItemClick += delegate(object sender, AdapterView.ItemClickEventArgs e)
			{
				Contact contact = contactsAdapter.GetItem(e.Position).ToNetObject<Contact>();
                                
				// Add it to shared
				var shareParticipants = eventInstance.ShareParticipants;
				var item = new OBVANEX_Shared()
				{
					Name = contact.DisplayName,
					Email = contact.Email,
					ShareID = contact.Email,
					Type = OBVANEX_ItemAttribute.TypeEnum.Person,
					Status = "1"
				};
                                
				// The new ID is one above the highest existing one, e.g. IDs 1, 2 and 5 give 6; an
				// empty list starts at 1. The contact's email doubles as the ShareID.
				item.ID = shareParticipants.Count > 0 ?
					eventInstance.ShareParticipants.Max(s => s.ID) + 1
										: 1;

				shareParticipants.Add(item);

				// The list is reassigned before NotifyDataSetChanged so the adapter redraws from
				// the event's current participants.
				sharedParticipantsAdapter.SharedList = eventInstance.ShareParticipants;
				sharedParticipantsAdapter.NotifyDataSetChanged();

				// Clearing focus fires the FocusChange handler, which hides the suggestions and
				// shows the updated shared list.
				etShared.ClearFocus();
			};
			return view;
		}
	}
}
