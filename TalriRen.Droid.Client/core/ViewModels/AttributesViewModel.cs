/*
 * Supplies the counts shown under the attribute bar for a task id, reading the task through a
 * one-entry cache that ReloadData can fill and ClearBottomData empties. ClearBottomData also
 * raises PropertyChanged with the name "Reset" so that bindings refresh.
 */
using System.ComponentModel;
using System.Linq;
using TalriRen.Data;

namespace TalriRen.ViewModels
{
    /// <summary>
    /// The short texts under the attribute bar of the task being edited: how many notes and
    /// participants, its label (or how many).
    /// </summary>
    public class AttributesViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Last task looked up or passed to ReloadData; Task(int) reuses it while the id matches.
        /// </summary>
        OBVANEX_Task task;

        public event PropertyChangedEventHandler PropertyChanged;

        public string BlankString
        {
            get { return string.Empty; }
        }

        public void ReloadData(OBVANEX_Task task)
        {
            this.task = task;
        }

        public void ClearBottomData()
        {
            task = null;
            var handler = PropertyChanged;
            if (handler != null)
            {
                // "Reset" is not a property of this class; it only tells listeners to refresh
                // everything.
                handler(this, new PropertyChangedEventArgs("Reset"));
            }
        }

        public string GetNoteBottomText(int taskId)
        {
            return Count(Task(taskId) == null ? 0 : Task(taskId).Notes.Count);
        }

        public string GetSharedBottomText(int taskId)
        {
            return Count(Task(taskId) == null ? 0 : Task(taskId).ShareParticipants.Count);
        }

        public string GetLabelBottomText(int taskId)
        {
            var labels = Task(taskId) == null ? null : Task(taskId).Labels;
            // Zero labels show blank and two or more show the count, for example "2". Exactly one
            // label shows that label's text from the stored label list, or blank when the label is
            // not found.
            if (labels == null || labels.Count != 1)
            {
                return Count(labels == null ? 0 : labels.Count);
            }
            var label = TFMDBManager.GetLabels().FirstOrDefault(l => l.ID == labels[0].MasterLabelID);
            return label == null ? BlankString : label.LabelText;
        }

        OBVANEX_Task Task(int taskId)
        {
            // A matching id returns the cache; otherwise the task is loaded and cached. Each
            // getter calls this twice, and the second call hits the cache.
            return task != null && task.ID == taskId ? task : (task = TFMDBManager.GetTask(taskId));
        }

        string Count(int count)
        {
            // Zero shows nothing instead of "0"; 3 shows "3".
            return count == 0 ? BlankString : count.ToString();
        }
    }
}
