/*
 * Adds a share participant to the task selected in TasksViewModel and raises "Shared". When the
 * task already has a server id and an account exists, it also queues a job that sends the share to
 * the server. The job runs later on OBVANEX_JobQueue, so the local list changes before the server
 * answers and keeps the participant even if the request fails.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using TalriRen.Data;
using TalriRen.Utilities;

namespace TalriRen.ViewModels
{
    /// <summary>
    /// Sharing the task being edited. A participant is sent to the server at once when the task
    /// is on the server; otherwise with the task when it is saved.
    /// </summary>
    public class SharedViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void ShareWith(string name, string email)
        {
            // A blank e-mail throws instead of being ignored; no task is touched.
            if (string.IsNullOrWhiteSpace(email))
            {
                throw new ArgumentException("Sharing needs an e-mail address.", "email");
            }
            email = email.Trim();
            var task = ServiceContainer.Resolve<TasksViewModel>().SelectedItem;
            if (task == null)
            {
                throw new InvalidOperationException("No task is being edited.");
            }
            // The same e-mail, ignoring case, is not added twice; the duplicate raises no event
            // and sends no request.
            if (task.ShareParticipants.Any(s => string.Equals(s.Email, email, StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }
            // The display name falls back to the e-mail. The status is stored as the number text
            // of NotStartedYet, as ParseTask reads status with Read.
            task.ShareParticipants.Add(new OBVANEX_Shared
            {
                Name = string.IsNullOrWhiteSpace(name) ? email : name.Trim(),
                Email = email,
                ShareID = email,
                Status = ((int)ETaskSharedStatus.NotStartedYet).ToString()
            });
            Raise("Shared");
            if (!string.IsNullOrEmpty(task._Id) && TasksViewModel.IsAccountExists())
            {
                // The server id is copied so the job uses the id the task had when it was shared.
                // Name is sent as passed, without trimming or the e-mail fallback.
                var serverId = task._Id;
                OBVANEX_JobQueue.Enqueue(async () =>
                {
                    try
                    {
                        TFMAPI.EnsureSuccess(await TFMAPI.ShareTaskAsync(serverId, name, email));
                    }
                    catch (WebException ex)
                    {
                        ExceptionReportingHelper.Report(ex);
                    }
                });
            }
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
