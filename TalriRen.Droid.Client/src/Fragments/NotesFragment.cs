/*
 * Shows and edits the notes of the selected task in a drag-sort list. Notes can be typed, dictated
 * through speech recognition, or taken as camera photos. Typed text becomes a note when the editor
 * reports Done, which also happens when it loses focus. A swipe toggles a note between active and
 * completed. Camera and voice results come back through OnActivityResult under request codes 5000
 * and 59. The list adapter wraps a task's Notes collection, and new notes are added to that same
 * list.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Droid.Client.Adapters;
using TalriRen.Data;
using TalriRen.Droid.Client.Utilities;
using Com.Mobeta.Android.Dslv;
using Android.Views.InputMethods;
using TalriRen.Utilities;
using Android.Text;
using Android.Content;
using TalriRen.ViewModels;
using Android.App;
using TalriRen.Core;
using Android.Graphics;
using Android.Content.PM;
using Android.Net;
using Android.Provider;
using Android.Speech;
using Uri = Android.Net.Uri;

namespace TalriRen.Droid.Client.Fragments
{
	public partial class NotesFragment : Fragment,DragSortControllerWithSwipe.IOnSwipeListener
	{
        public interface IOnNotePass
        {
            void OnNotePass(string data);
        }

		public const int VOICERECOGNITIONREQUESTCODE = 4;
		public const int NOTESCAMERANOTECODE = 5;
		private readonly NotesViewModel _vmNotes;
		private readonly TasksViewModel _vmTask; 

		ImageButton _btnCamera;
		ImageButton _btnMic;
		DragSortListView _lvNotes;
		DragSortControllerWithSwipe dragController;
		OBVANEX_HelveticaET _etNotes;
		OBVANEX_NotesAdapter _adapter;
		Java.IO.File _dir;
        Android.Views.View btnX;
        public IOnNotePass NotePasser;
        private Java.IO.File _file;

		public NotesFragment()
		{
            _vmNotes = ServiceContainer.Resolve<NotesViewModel>();
            _vmTask = ServiceContainer.Resolve<TasksViewModel>();
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			CreateDirectoryForPictures();
		}

		private void CreateDirectoryForPictures()
		{
			// Photos are kept in a "calroTro" folder under the public Pictures directory.
			_dir = new Java.IO.File(
			Android.OS.Environment.GetExternalStoragePublicDirectory(
			Android.OS.Environment.DirectoryPictures), "calroTro");
			// The folder is created once if missing, and every camera capture writes into it.
			if (!_dir.Exists())
			{
				_dir.Mkdirs();
			}
		}

		/// <summary>
		/// Forwards the count to NotePasser, which the host must set before this is called.
		/// </summary>
		public void PassNoteCount(string numberOfNotes)
		{
            NotePasser.OnNotePass(numberOfNotes);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var v = inflater.Inflate(Resource.Layout.task_notes_layout, null);

			_etNotes = v.FindViewById<OBVANEX_HelveticaET>(Resource.Id.etNoteAdd);
			_lvNotes = v.FindViewById<DragSortListView>(Resource.Id.lvNoteList);
			// The same controller handles touches, drawing of the dragged row, and swipe callbacks
			// into Swipe.
			dragController = new DragSortControllerWithSwipe(Activity,_lvNotes,Resource.Id.drag_handle,2,0);
			dragController.SetOnSwipeListener(this);

			_lvNotes.SetOnTouchListener(dragController);
			_lvNotes.SetFloatViewManager(dragController);

			_lvNotes.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) =>
			{
				int pos = e.Position;

				// The note is looked up in the list the adapter is currently showing.
				var notes = _adapter.Notes;

				// The position indexes _adapter.Notes, so it holds only while the adapter and list
				// show the same collection.
				if (notes[pos] != null)
				{
					// Only notes with a file path open on click. An existing file opens in an
					// external image viewer, and a missing file shows an error dialog.
					if (notes[pos].FilePath != null)
					{
						var file = new Java.IO.File(notes[pos].FilePath);

						if (file.Exists())
						{
							var intent = new Intent(Android.Content.Intent.ActionView);
							intent.SetDataAndType(Uri.FromFile(file),"image/*");
							StartActivity(intent);
						}
						else
						{
							PopupDialog pd = new PopupDialog(Activity);
							pd.SetTitle(Vernacular.Catalog.GetString("Photo note error"));
							pd.SetMessage(Vernacular.Catalog.GetString("calrotro currently doesn't support opening photos shared from another device"));
							pd.SetNeutralBtn(Vernacular.Catalog.GetString("OK"), () => { });
							pd.Show();
						}
					}
				}
			};

			// The adapter wraps the selected task's Notes collection, so notes added through
			// _adapter.Notes go into that task's list.
			_lvNotes.Adapter = _adapter = new OBVANEX_NotesAdapter(Activity,_vmTask.SelectedItem.Notes);

			_etNotes.EditorAction += (sender, e) =>
			{
				// Blank or whitespace-only text never becomes a note, so a Done on an empty editor
				// does nothing.
				if(e.ActionId == Android.Views.InputMethods.ImeAction.Done && !string.IsNullOrWhiteSpace(_etNotes.Text))
				{
					_vmNotes.SetNewNote(_adapter.Notes,_etNotes.Text);
					_etNotes.Text = string.Empty;
					_adapter.NotifyDataSetChanged();
				}
				// Leaving the event unhandled lets the editor's default Done processing continue
				// after the note is saved.
				e.Handled = false;
			};

            _etNotes.AfterTextChanged += (sender, e) =>
            {
                // The clear button shows only while there is text. It is looked up further down,
                // so this handler relies on the text not changing before then.
                if (_etNotes.Text == string.Empty)
                {
                    this.btnX.Visibility = ViewStates.Invisible;
                }
                else
                {
                    this.btnX.Visibility = ViewStates.Visible;
                }
            };

			_etNotes.FocusChange += (sender, e) =>
			{
				if (!e.HasFocus)
				{
					// Losing focus is treated as pressing Done, so typed text is saved as a note
					// instead of being dropped.
					_etNotes.OnEditorAction(ImeAction.Done);
				}
			};

			_btnCamera = v.FindViewById<ImageButton>(Resource.Id.btnNoteCamera);
			_btnMic = v.FindViewById<ImageButton>(Resource.Id.btnNoteVoice);
			btnX = v.FindViewById(Resource.Id.llTitleLeftSide);

            btnX.Click += delegate
            {
                this._etNotes.Text = string.Empty;
            };

			_btnCamera.Click += (s, a) =>
			{
				HandleCemera();
			};

			// This registers the mic click handler and does not start recognition.
			HandleVoice();

			_lvNotes.ScrollingCacheEnabled = false;

			// The subscription is removed in OnDestroyView, so each created view holds only one
			// handler.
			_vmNotes.PropertyChanged += OnNotesPropertyChanged;

			return v;
		}

		private void OnNotesPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			HandlePropertyChanges(e);
		}

		public override void OnDestroyView()
		{
			_vmNotes.PropertyChanged -= OnNotesPropertyChanged;
			base.OnDestroyView();
		}

		private void HidekeyBoard()
		{
			InputMethodManager imm = (InputMethodManager) Activity.GetSystemService(Android.Content.Context.InputMethodService);
			imm.HideSoftInputFromWindow(_etNotes.WindowToken, 0);
		}

		private void HandleCemera()
		{
			HidekeyBoard();

			// A GUID in the file name keeps each capture unique. The file is kept in _file so the
			// result handler can find it.
			_file = new Java.IO.File(_dir, String.Format("myPhoto_{0}.jpg", System.Guid.NewGuid()));
			var intent = new Intent(MediaStore.ActionImageCapture);

			intent.PutExtra(MediaStore.ExtraOutput,Uri.FromFile(_file));

			// The capture starts only when some activity can handle the intent and the device
			// reports a back or front camera; otherwise the click does nothing.
			var availableActivities = intent.ResolveActivity(Activity.PackageManager);

			if( availableActivities != null)
			{
				if(Activity.PackageManager.HasSystemFeature(PackageManager.FeatureCamera) || Activity.PackageManager.HasSystemFeature(PackageManager.FeatureCameraFront))
				{
					// The host Main is flagged before leaving for the camera app.
					if (Activity is Activities.Main main)
						main.Flags |= Activities.Main.MainFlags.DoNotCloseOtherWindows;
					// Request code 5000 must match the check in OnActivityResult.
					StartActivityForResult(intent, 5000);
				}
			}
		}


		private void HandleVoice()
		{
			_btnMic.Click += (sender, e) =>
			{
				PackageManager pm = Activity.PackageManager;
				var speech = new Intent(RecognizerIntent.ActionRecognizeSpeech);
				var activities = pm.QueryIntentActivities(speech, 0);
				// Recognition starts only if at least one activity answers the speech intent;
				// otherwise a toast is shown.
				if (activities.Count != 0)
				{
					StartVoiceRecognitionActivity();
				}
				else
				{
					Android.Widget.Toast.MakeText(Activity, Vernacular.Catalog.GetString("Voice Recognition Unavailable"), ToastLength.Short).Show();
				}
			};
		}

		private void StartVoiceRecognitionActivity()
		{
			var voiceIntent = new Intent(RecognizerIntent.ActionRecognizeSpeech);
			voiceIntent.PutExtra(RecognizerIntent.ExtraLanguageModel, RecognizerIntent.LanguageModelFreeForm);
			voiceIntent.PutExtra(RecognizerIntent.ExtraPrompt, "Voice your note");

			if (Activity is Activities.Main main)
				main.Flags |= Activities.Main.MainFlags.DoNotCloseOtherWindows;
			// Request code 59 must match the voice branch in OnActivityResult.
			StartActivityForResult(voiceIntent, 59);
		}

		public override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			//VOICE REQ
			if (requestCode == 59 && resultCode == Result.Ok)
			{
				var matches = data.GetStringArrayListExtra(RecognizerIntent.ExtraResults);
				if (matches != null && matches.Count > 0)
				{
					// take you the the first object, which should be the best match
					_etNotes.Text = matches[0];
					// Putting the cursor at the end of the dictated text lets the user keep typing
					// after it.
					_etNotes.SetSelection(_etNotes.Length());
					//Focus Edit Text 
					_etNotes.RequestFocus();
					//post delayed shows keyboard
					_etNotes.PostDelayed(() =>
					{
						InputMethodManager imm = (InputMethodManager) Activity.GetSystemService(Android.Content.Context.InputMethodService);
						imm.ShowSoftInput(_etNotes,Android.Views.InputMethods.ShowFlags.Forced);
					}, 200);
				}
			}

			if (requestCode == 5000 && resultCode == Result.Ok)
			{
				// The scan broadcast makes the new photo visible to media apps before the note
				// that points at it is created.
				Intent mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);

				if(_file != null)
				{
					Uri contentUri = Uri.FromFile(_file);
					mediaScanIntent.SetData(contentUri);
					Activity.SendBroadcast(mediaScanIntent);

					// The note stores the photo's path, which the item click handler later opens.
					_vmNotes.InitNewNoteWithData(this._file.Path, 1, Vernacular.Catalog.GetString("Note From Camera"));
				}
				else
				{
					PopupDialog pd = new PopupDialog(Activity);
					pd.SetMessage(Vernacular.Catalog.GetString("Oops... could not retrieve the photo"));
					pd.SetNeutralBtn(Vernacular.Catalog.GetString("Close"), () => {});
					pd.Show();
					OBVANEXApp.LogException(new ArgumentNullException("_file","photo file location is null, the activity might have restarted"));
				}
			}
		}

		/// <summary>
		/// Swaps in a new adapter over the given task's notes and clears any unsent text.
		/// </summary>
		public void LoadNotes(OBVANEX_Task task)
		{
			_lvNotes.Adapter = _adapter = new OBVANEX_NotesAdapter(Activity,task.Notes);
			_etNotes.Text = string.Empty;
		}

		public void ClearFrag()
		{
			_lvNotes.Adapter = null;
		}

		public bool Swipe(int itemPos)
		{
			Sound_Utility.Swoosh();
			var tmpItem = _adapter.Notes[itemPos];
			// Adapter positions count from the top of the list, but child views count from the
			// first visible row. For example, item 7 with row 5 first visible is child 2.
			int vItemPos = itemPos - _lvNotes.FirstVisiblePosition;

			var view = ((ViewGroup)_lvNotes.GetChildAt(vItemPos)).GetChildAt(0);
			// Each row's first child carries the ViewHolderNote used to restyle the title
			// immediately.
			ViewHolderNote viewHolder = (ViewHolderNote)view.Tag;
			// Only Active and Completed toggle. Any other status throws before the list is
			// refreshed.
			switch ((EItemStatus)tmpItem.Status)
			{
				case EItemStatus.Active:
					viewHolder.Title.PaintFlags = PaintFlags.StrikeThruText;
					viewHolder.Title.SetTextColor(Activity.Resources.GetColor(Resource.Color.OBVANEX_Gray));
					tmpItem.Status = (long)EItemStatus.Completed;
					break;
				case EItemStatus.Completed:
					viewHolder.Title.SetTextColor(Color.Black);
					viewHolder.Title.PaintFlags = viewHolder.Title.PaintFlags & ~PaintFlags.StrikeThruText;
					tmpItem.Status = (long)EItemStatus.Active;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			_adapter.NotifyDataSetChanged();
			return true;
		}
	}
}
