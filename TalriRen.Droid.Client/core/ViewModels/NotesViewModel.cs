using System;
using System.Collections.Generic;
using System.ComponentModel;
using TalriRen.Data;
using TalriRen.Utilities;

namespace TalriRen.ViewModels
{
    /// <summary>
    /// Notes of the task being edited (TasksViewModel.SelectedItem): typed or dictated text and
    /// photos; they are stored when the task is saved.
    /// </summary>
    public class NotesViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// InitNewNoteWithData's type of a photo note (FilePath is the photo).
        /// </summary>
        const int PhotoNote = 1;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Adds an open text note to a task's notes; blank text adds nothing.
        /// </summary>
        public void SetNewNote(List<OBVANEX_Note> notes, string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }
            notes.Add(new OBVANEX_Note { NoteText = text.Trim(), Status = (long)EItemStatus.Active });
            Raise("Notes");
        }

        /// <summary>
        /// Adds a photo note (the photo at filePath, titled title) to the task being edited.
        /// </summary>
        public void InitNewNoteWithData(string filePath, int type, string title)
        {
            if (type != PhotoNote)
            {
                throw new ArgumentOutOfRangeException("type", type, "only photo notes carry a file");
            }
            var task = ServiceContainer.Resolve<TasksViewModel>().SelectedItem;
            if (task == null)
            {
                throw new InvalidOperationException("No task is being edited.");
            }
            task.Notes.Add(new OBVANEX_Note { NoteText = title, FilePath = filePath, Status = (long)EItemStatus.Active });
            Raise("Notes");
        }

        void Raise(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
