using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects.CommonAccountModules;

namespace TalriRen.ViewModels
{
    /// <summary>
    /// The user's labels (master labels) and the labels of a task. A task's labels are stored
    /// with the task; master labels are stored at once and stay on the device.
    /// </summary>
    public class LabelsViewModel : INotifyPropertyChanged
    {
        List<OBVANEX_MasterLabel> masterLabels;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The master labels in the order the user left them.
        /// </summary>
        public List<OBVANEX_MasterLabel> MasterLabels
        {
            get { return masterLabels ?? (masterLabels = TFMDBManager.GetLabels()); }
        }

        public bool IsLabelForTask(OBVANEX_MasterLabel label, OBVANEX_Task task)
        {
            return task.Labels.Any(l => l.MasterLabelID == label.ID);
        }

        public void AddLabelForTask(OBVANEX_MasterLabel label, OBVANEX_Task task)
        {
            if (!IsLabelForTask(label, task))
            {
                task.Labels.Add(new OBVANEX_Label { MasterLabelID = label.ID });
            }
            Raise("LabelsOfTask");
        }

        public void RemoveLabelForTask(OBVANEX_MasterLabel label, OBVANEX_Task task)
        {
            task.Labels.RemoveAll(l => l.MasterLabelID == label.ID);
            Raise("LabelsOfTask");
        }

        /// <summary>
        /// The label with this text (any case), made when there is none.
        /// </summary>
        public OBVANEX_MasterLabel AddMasterLabel(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                throw new ArgumentException("A label needs a text.", "text");
            }
            text = text.Trim();
            var label = MasterLabels.FirstOrDefault(l => string.Equals(l.LabelText, text, StringComparison.CurrentCultureIgnoreCase));
            if (label == null)
            {
                label = TFMDBManager.AddMasterLabel(text);
                MasterLabels.Add(label);
                TasksViewModel.ShouldUpdateTasksList = true;
                Raise("MasterLabels");
            }
            return label;
        }

        /// <summary>
        /// Removes a label and takes it off every stored task.
        /// </summary>
        public void DeleteMasterLabel(OBVANEX_MasterLabel label)
        {
            TFMDBManager.DeleteMasterLabel(label);
            MasterLabels.RemoveAll(l => l.ID == label.ID);
            TasksViewModel.ShouldUpdateTasksList = true;
            Raise("MasterLabels");
        }

        /// <summary>
        /// Stores the labels' texts and their order for the lists.
        /// </summary>
        public void EditMasterLabels(List<OBVANEX_MasterLabel> labels)
        {
            for (var i = 0; i < labels.Count; i++)
            {
                labels[i].Position = i;
                TFMDBManager.UpdateObject(labels[i]);
            }
            masterLabels = new List<OBVANEX_MasterLabel>(labels);
            TasksViewModel.ShouldUpdateTasksList = true;
            Raise("MasterLabels");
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
