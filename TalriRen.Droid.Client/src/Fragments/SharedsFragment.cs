/*
 * Shows a task's share participants in one list and, while the user types into a text field, swaps
 * it for a contacts list filtered by email. Picking a contact shares with it through the shared
 * view model and refreshes the participants list. The view models come from the service container
 * in OnCreate, and the views are looked up in OnCreateView. ResetFrag must run after OnCreateView
 * to create both adapters, because the text and item-click handlers use them.
 */
using System;
using System.Linq;

using Android.OS;
using Android.App;
using Android.Widget;
using Android.Views;
using Android.Content;
using Android.Graphics;
using TalriRen.Data;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Droid.Client.Adapters;
using TalriRen.Droid.Client.CustomViews;
namespace TalriRen.Droid.Client.Fragments
{
	public class SharedsFragment : Fragment
	{
        public const string TagId = "OBVANEX.SharedsFragment";
        TasksViewModel vmTask;
        SharedViewModel vmShared;
        ListView lvShared;
		ListView lvContacts;
		OBVANEX_SharedAdapter sharedParticipantsAdapter;
		OBVANEX_ContactsAdapterForActions contactsAdapter;
        OBVANEX_HelveticaET etShared;
        ImageView deleteBtn;

        public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

            vmTask = ServiceContainer.Resolve<TasksViewModel>();
			vmShared = ServiceContainer.Resolve<SharedViewModel>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                var view = inflater.Inflate(Resource.Layout.SharedsFragment, null);

                etShared = view.FindViewById<OBVANEX_HelveticaET>(Resource.Id.etShared);
                lvShared = view.FindViewById<ListView>(Resource.Id.lvShared);
                lvContacts = view.FindViewById<ListView>(Resource.Id.lvContacts);
                deleteBtn = view.FindViewById<ImageView>(Resource.Id.deleteBtn);

                deleteBtn.Click += (sender, e) =>
                {
                    etShared.Text = string.Empty;
                };

                etShared.TextChanged += (sender, e) =>
                {
                    // Non-empty text shows the clear button and the contact suggestions. Empty
                    // text brings back the participants list; this includes the clear button or
                    // ResetFrag setting the text to empty.
                    if (e.Text.Any())
                    {
                        deleteBtn.Visibility = ViewStates.Visible;
                        lvContacts.Visibility = ViewStates.Visible;
                        lvShared.Visibility = ViewStates.Gone;

                        // Uses the contactsAdapter created in ResetFrag, so typing before
                        // ResetFrag has run throws NullReferenceException.
                        contactsAdapter.FilterContactsByMail(e.Text.ToString());
                    }
                    else
                    {
                        deleteBtn.Visibility = ViewStates.Invisible;
                        lvContacts.Visibility = ViewStates.Gone;
                        lvShared.Visibility = ViewStates.Visible;
                    }
                };

                lvContacts.ItemClick += (sender, e) =>
                {
                    lvContacts.Visibility = ViewStates.Gone;
                    lvShared.Visibility = ViewStates.Visible;
					
					// The adapter item is converted to a Contact so that its display name and
					// email can be passed to ShareWith.
					var param = contactsAdapter.GetItem (e.Position).ToNetObject<Contact>();
					vmShared.ShareWith (param.DisplayName, param.Email);

                    // The participants are re-read from the task selected in TasksViewModel, not
                    // from the task passed to ResetFrag, and the adapter is told to redraw.
                    sharedParticipantsAdapter.SharedList = vmTask.SelectedItem.ShareParticipants;
                    sharedParticipantsAdapter.NotifyDataSetChanged();
                };

                return view;
            }
            catch (NullReferenceException ex)
            {
                // Rewraps only NullReferenceException, adding the method name and keeping the
                // original as the inner exception; other exceptions pass through unchanged.
                throw new NullReferenceException($"SharedsFragment.<OnCreateView> NRE", ex);
            }
        }

		public void ResetFrag(OBVANEX_Task task)
		{
			// Uses lvShared, lvContacts and etShared, which OnCreateView finds, so it has to be
			// called after the view exists.
			sharedParticipantsAdapter = new OBVANEX_SharedAdapter(Activity, task.ShareParticipants);
			lvShared.Adapter = sharedParticipantsAdapter;
			
			contactsAdapter = new OBVANEX_ContactsAdapterForActions(Activity);
            lvContacts.Adapter = contactsAdapter;

			etShared.Text = String.Empty;
		}

        public void ShowSharedListIfExists()
        {
            // Skips the work when called before OnCreateView has found the lists.
            if (lvShared != null && lvContacts != null)
            {
                lvContacts.Visibility = ViewStates.Gone;
                lvShared.Visibility = ViewStates.Visible;
                etShared.ClearComposingText();
            }
        }
    }
}
