/*
 * Shows an event's first note in a scrollable text view and edits it through a popup dialog. Only
 * Notes[0] is read or written: Done overwrites it, or creates it when the event has no notes, and
 * then copies it back into the text view. A TextChanged handler keeps Notes[0] in step with the
 * text view.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using TalriRen.Core;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Droid.Client.Utilities.CustomViews;
using TalriRen.Data;

namespace TalriRen.Droid.Client
{
	public class EventNoteFragment : Android.App.Fragment
	{
		readonly OBVANEX_EventInstance eventInstance;
		TextView noteTextTV;

		public EventNoteFragment(OBVANEX_EventInstance eventInstance)
		{
			this.eventInstance = eventInstance;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.EventFragmentNote, null);
			if (eventInstance.IsReadOnly)
			{
				view.SetBackgroundResource(Resource.Color.btnEnabledColor);
				Utilities.CustomViews.ScreenServices.EnableDisableViewGroup((view as ViewGroup), false);
			}
			noteTextTV = view.FindViewById<TextView>(Resource.Id.noteTextView);
			noteTextTV.Typeface = TypeFaceProvider.Helvetica(Activity, TypefaceStyle.Normal);
			noteTextTV.MovementMethod = new ScrollingMovementMethod();

			// Only the first note is displayed; with none, the hint shows instead.
			if (eventInstance.Notes.Count > 0) 
			{
				noteTextTV.Text = eventInstance.Notes[0].NoteText;
			}
			noteTextTV.Hint = Vernacular.Catalog.GetString("Tap to enter a note");


			// Mirrors every change of the text view into the first note, including the text set
			// after the dialog's Done.
			noteTextTV.TextChanged += delegate 
			{
				eventInstance.Notes[0].NoteText = noteTextTV.Text;
			};

			noteTextTV.Click += delegate 
			{
				var dialog = new PopupDialog(Activity);

				dialog.UserInputable = true;
				dialog.SetPositiveBtn(Vernacular.Catalog.GetString("Done"), delegate 
					{
						var userInput = dialog.FindViewById<EditText>(Resource.Id.inputET);
						if (eventInstance.Notes.Count > 0) 
						{
							eventInstance.Notes[0].NoteText = userInput.Text;
						} 
						else 
						{
							// With no notes yet, the first one is created here, so Notes[0] exists
							// when the text view is updated below.
							eventInstance.Notes.Add(new OBVANEX_Note()
								{
									NoteText = userInput.Text
								});

						}
						noteTextTV.Text = eventInstance.Notes[0].NoteText;
					});
				// The dialog is prefilled with the current note so editing starts from the
				// existing text.
				if (eventInstance.Notes.Count > 0) {
					dialog.SetUserInput (eventInstance.Notes [0].NoteText);
				}
				dialog.SetTitle(Vernacular.Catalog.GetString("Edit the note"));
				dialog.Show();
			};
			return view;
		}
    }
}
