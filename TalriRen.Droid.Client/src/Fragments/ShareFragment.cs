/*
 * Shows who a task is shared with and lets the user add people from a contact search. Focusing or
 * typing in the text field hides the shared list, shows the contact list and filters contacts by
 * mail. Losing focus swaps the two lists back. Picking a contact, or a valid address committed
 * through TryDone, goes to SharedViewModel.ShareWith. The shared list is then refreshed from
 * vmTask.SelectedItem.ShareParticipants. The first shared list comes from the task given to the
 * constructor, or from ResetFrag for a later task.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TalriRen.Droid.Client.Adapters;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using TalriRen.Data;
using TalriRen.Core;
using Vernacular;

namespace TalriRen.Droid.Client.Fragments
{
    public class ShareFragment : Fragment
    {
        public const string TagId = "OBVANEX.ShareFragment";
        private TasksViewModel vmTask;
        private SharedViewModel vmShared;

        private ListView lvShared; 
        private ListView lvContacts;

        private OBVANEX_SharedAdapter sharedParticipantsAdapter;
        private OBVANEX_ContactsAdapterForActions contactsAdapter;

        private OBVANEX_HelveticaET etShared;
        private ImageView deleteBtn;

        /// <summary>
        /// The parameterless constructor sets an empty task, so OnCreateView has participants to
        /// read on that path.
        /// </summary>
        private OBVANEX_Task Task;

        public ShareFragment()
        {
            Task = new OBVANEX_Task();
        }

        public ShareFragment(OBVANEX_Task task)
        {
            Task = task;
        }

        /// <summary>
        /// The view models are resolved here, before OnCreateView wires up the handlers that use
        /// them.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate (savedInstanceState);
            vmTask = ServiceContainer.Resolve<TasksViewModel> ();
            vmShared = ServiceContainer.Resolve<SharedViewModel> ();
        }

        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            try {
                View view = inflater.Inflate (Resource.Layout.F_Share, null);

                etShared = view.FindViewById<OBVANEX_HelveticaET> (Resource.Id.et_shared);
                lvShared = view.FindViewById<ListView> (Resource.Id.lv_shared);
                lvContacts = view.FindViewById<ListView> (Resource.Id.lv_contacts);
                deleteBtn = view.FindViewById<ImageView>(Resource.Id.btn_delete_clear);

                deleteBtn.Click += (sender, e) => {
                    etShared.Text = string.Empty;
                };
                // On focus, the contacts are filtered by whatever text is already in the field. On
                // losing focus, the shared list comes back and a Done editor action is sent to the
                // field.
                etShared.FocusChange += (sender, e) => {
                    if (e.HasFocus) {
                        deleteBtn.Visibility = ViewStates.Visible;
                        lvContacts.Visibility = ViewStates.Visible;
                        lvShared.Visibility = ViewStates.Gone;
                        contactsAdapter.FilterContactsByMail ((etShared.Text.ToString()));
                    } else {
                        deleteBtn.Visibility = ViewStates.Invisible;
                        lvContacts.Visibility = ViewStates.Gone;
                        lvShared.Visibility = ViewStates.Visible;
                        etShared.OnEditorAction(Android.Views.InputMethods.ImeAction.Done);
                    }
                };

                // Filtering happens only while the field has focus, so text set while it is
                // unfocused, as ResetFrag does, does not reopen the contact list.
                etShared.TextChanged += (sender, e) => {
                    if (etShared.HasFocus) {
                        deleteBtn.Visibility = ViewStates.Visible;
                        lvContacts.Visibility = ViewStates.Visible;
                        lvShared.Visibility = ViewStates.Gone;
                        contactsAdapter.FilterContactsByMail ((e.Text.ToString()));
                    }
                };

                // Clearing the text while the field still has focus fires TextChanged, which shows
                // the contact list again with an empty filter. The ClearFocus call after it is
                // what finally hides the contacts and shows the updated shared list, so that order
                // must be kept.
                lvContacts.ItemClick += (sender, e) => {
                    lvContacts.Visibility = ViewStates.Gone;
                    lvShared.Visibility = ViewStates.Visible;
                    var contact = contactsAdapter.GetItem(e.Position).ToNetObject<Contact>();
                    vmShared.ShareWith(contact.DisplayName, contact.Email);
                    etShared.Text = string.Empty;

                    sharedParticipantsAdapter.SharedList = vmTask.SelectedItem.ShareParticipants;
                    sharedParticipantsAdapter.NotifyDataSetChanged();
                    etShared.ClearFocus();
                };

                etShared.EditorAction += delegate {
                };

                sharedParticipantsAdapter = new OBVANEX_SharedAdapter (Activity, Task.ShareParticipants);
                lvShared.Adapter = sharedParticipantsAdapter;


                contactsAdapter = new OBVANEX_ContactsAdapterForActions (Activity);
                lvContacts.Adapter = contactsAdapter;
                return view;
            } catch (NullReferenceException nrex) {
                // Rethrows with the method name in the message and keeps the original exception as
                // the inner one.
                throw new NullReferenceException("ShareFragment.<OnCreateView> NRE", nrex);
            }
        }

        /// <summary>
        /// Commits any address still typed in the field. Returns true when the field is empty or
        /// whitespace, or after sharing a valid address, which is passed as both the name and the
        /// email. Returns false after showing an error popup, for example when a plain name without
        /// an email is typed.
        /// </summary>
        public bool TryDone() {
            if (!string.IsNullOrWhiteSpace(etShared.Text)) {
                if (RegexUtilities.IsValidEmail(etShared.Text)) {
                    vmShared.ShareWith(etShared.Text, etShared.Text);

                    sharedParticipantsAdapter.SharedList = vmTask.SelectedItem.ShareParticipants;
                    sharedParticipantsAdapter.NotifyDataSetChanged();
                    return true;
                } else {
                    var popup = new PopupDialog(Activity);
                    popup.SetTitle(Catalog.GetString("Invalid Participant Name"));
                    popup.SetMessage(Catalog.GetString("The name or email address of a participant on the share screen is invalid."));
                    popup.SetNeutralBtn(Catalog.GetString("OK"), () => {});
                    popup.Show();

                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Points both lists at fresh adapters for another task and clears the field. It must run
        /// after OnCreateView, because it uses the views without checking them. The Task field is
        /// left as it was.
        /// </summary>
        public void ResetFrag(OBVANEX_Task task) {
            sharedParticipantsAdapter = new OBVANEX_SharedAdapter (Activity, task.ShareParticipants);
            lvShared.Adapter = sharedParticipantsAdapter;

            contactsAdapter = new OBVANEX_ContactsAdapterForActions (Activity);
            lvContacts.Adapter = contactsAdapter;

            etShared.Text = string.Empty;
        }

        /// <summary>
        /// The null checks make this do nothing until OnCreateView has created the lists.
        /// </summary>
        public void ShowSharedListIfExists() {
            if(lvShared!=null && lvContacts!=null) {
                lvContacts.Visibility = ViewStates.Gone;
                lvShared.Visibility = ViewStates.Visible;
                etShared.ClearComposingText();
            }
        }
    }
}
