using System;
using System.Threading.Tasks;

namespace TalriRen.Utilities
{
    /// <summary>
    /// The app's background job queue: server jobs (uploads, sync) run one at a time, in the order
    /// they were queued, so that two of them never send the same task twice. Jobs queued before
    /// Start wait for it; the app starts the queue at the end of its start-up.
    /// </summary>
    public static class OBVANEX_JobQueue
    {
        static readonly object Gate = new object();
        static readonly TaskCompletionSource<bool> started = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        static Task last = started.Task;

        public static void Start()
        {
            started.TrySetResult(true);
        }

        /// <summary>
        /// Queues a job; the returned task completes when the job has run (with its exception, if
        /// it failed). A failed job does not stop the jobs after it.
        /// </summary>
        public static Task Enqueue(Func<Task> job)
        {
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }
            lock (Gate)
            {
                var run = last.ContinueWith(previous => job(), TaskScheduler.Default).Unwrap();
                last = run.ContinueWith(done => { }, TaskScheduler.Default);
                return run;
            }
        }
    }
}
