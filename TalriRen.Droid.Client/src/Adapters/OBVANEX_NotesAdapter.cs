using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TalriRen.Data;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Utilities;

namespace TalriRen.Droid.Client.Adapters
{
    /// <summary>
    /// The notes of a task. Completed notes are struck through and greyed; a row's delete button
    /// takes the note out of the list, and the task's next save drops it for good.
    /// </summary>
    public class OBVANEX_NotesAdapter : BaseAdapter
    {
        private const int NOTE_ITEM_RESOURCE = Resource.Layout.Row_Note;
        private readonly Activity _context;
        private readonly LayoutInflater inflater;

        public OBVANEX_NotesAdapter(Activity context, List<OBVANEX_Note> notes)
        {
            _context = context;
            Notes = notes;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }

        public List<OBVANEX_Note> Notes { get; private set; }

        public override int Count
        {
            get { return Notes == null ? 0 : Notes.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return Notes[position].ToJavaObject();
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            ViewHolderNote holder;
            if (view == null)
            {
                view = inflater.Inflate(NOTE_ITEM_RESOURCE, parent, false);
                holder = new ViewHolderNote();
                holder.Title = view.FindViewById<TextView>(Resource.Id.note_row_tv_text);
                holder.Indicator = view.FindViewById<ImageView>(Resource.Id.note_row_iv_type);
                holder.Action = view.FindViewById<ImageButton>(Resource.Id.note_delBtn);
                // The swipe handler of the notes screen reads the holder from the row's first
                // child.
                ((ViewGroup)view).GetChildAt(0).Tag = holder;
                // The holder always carries the row's current note, so a recycled row deletes
                // the note it shows.
                holder.Action.Click += (sender, e) => DeleteNote(holder.Note);
            }
            else
            {
                holder = (ViewHolderNote)((ViewGroup)view).GetChildAt(0).Tag;
            }

            var note = Notes[position];
            holder.Note = note;
            holder.Title.Text = note.NoteText;
            if (note.Status == (long)EItemStatus.Completed)
            {
                holder.Title.PaintFlags = holder.Title.PaintFlags | PaintFlags.StrikeThruText;
                holder.Title.SetTextColor(_context.Resources.GetColor(Resource.Color.OBVANEX_Gray));
            }
            else
            {
                holder.Title.PaintFlags = holder.Title.PaintFlags & ~PaintFlags.StrikeThruText;
                holder.Title.SetTextColor(Color.Black);
            }
            holder.Indicator.SetImageResource(note.FilePath != null ? Resource.Drawable.note_row_photo_icon : Resource.Drawable.note_row_default_icon);
            return view;
        }

        private void DeleteNote(OBVANEX_Note note)
        {
            if (Notes.Remove(note))
            {
                Sound_Utility.Delete();
                NotifyDataSetChanged();
            }
        }
    }
}
