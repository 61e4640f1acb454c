using System.ComponentModel;

namespace TalriRen.Droid.Client.Fragments
{
    public partial class NotesFragment
    {
        /// <summary>
        /// The notes view model reports "Notes" when it added a note to the selected task (a typed
        /// one or a photo from the camera): the list shows it, and a NotePasser gets the new count.
        /// </summary>
        void HandlePropertyChanges(PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Notes" || _adapter == null || Activity == null)
            {
                return;
            }
            Activity.RunOnUiThread(() =>
            {
                _adapter.NotifyDataSetChanged();
                if (NotePasser != null)
                {
                    PassNoteCount(_adapter.Notes.Count.ToString());
                }
            });
        }
    }
}
