// Stand-in for Android's main looper: one thread runs every lifecycle call, click and posted action,
// with a SynchronizationContext so that `await` comes back to it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace StandIn
{
    public static class UiThread
    {
        sealed class Item
        {
            public Action Action;
            public long DueMillis;
            public long Order;
        }

        sealed class LooperContext : SynchronizationContext
        {
            // Counted per phone, so that an old phone's handler ending after Clear does not offset a new one's.
            internal int pendingAsync;

            public override void Post(SendOrPostCallback d, object state)
            {
                UiThread.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                UiThread.Run(() => d(state));
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }

            // async void methods started on the UI thread (click handlers, OnCreate...) report here.
            public override void OperationStarted()
            {
                Interlocked.Increment(ref this.pendingAsync);
            }

            public override void OperationCompleted()
            {
                Interlocked.Decrement(ref this.pendingAsync);
                lock (gate)
                {
                    lastActivity = Now;
                    Monitor.PulseAll(gate);
                }
            }
        }

        static readonly object gate = new object();
        static readonly List<Item> queue = new List<Item>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static Thread thread;
        static long order;
        static bool busy;
        static long lastActivity;
        static LooperContext context = new LooperContext();

        /// <summary>async void methods begun on the UI thread that have not finished yet.</summary>
        internal static int PendingAsync => Volatile.Read(ref context.pendingAsync);

        /// <summary>Milliseconds since the UI thread last ran or received work.</summary>
        internal static long MillisSinceActivity
        {
            get
            {
                lock (gate)
                    return Now - lastActivity;
            }
        }

        static long Now => clock.ElapsedMilliseconds;

        public static bool IsCurrent => thread != null && Thread.CurrentThread == thread;

        /// <summary>The SynchronizationContext of the UI thread.</summary>
        public static SynchronizationContext Context => context;

        static void EnsureStarted()
        {
            lock (gate)
            {
                if (thread != null)
                    return;
                thread = new Thread(Loop) { IsBackground = true, Name = "main" };
                thread.Start();
            }
        }

        public static void Post(Action action)
        {
            PostDelayed(action, 0);
        }

        public static void PostDelayed(Action action, long delayMillis)
        {
            if (action == null)
                return;
            EnsureStarted();
            lock (gate)
            {
                queue.Add(new Item { Action = action, DueMillis = Now + Math.Max(0, delayMillis), Order = order++ });
                lastActivity = Now;
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Drops every queued and delayed action (a new phone has no work left from another app).</summary>
        internal static void Clear()
        {
            lock (gate)
            {
                queue.Clear();
                context = new LooperContext();
            }
        }

        public static void RemoveCallbacks(Action action)
        {
            lock (gate)
                queue.RemoveAll(item => item.Action == action || Equals(item.Action, action));
        }

        /// <summary>Runs on the UI thread and waits; inline when already on it; rethrows the exception.</summary>
        public static void Run(Action action)
        {
            if (IsCurrent)
            {
                action();
                return;
            }
            Exception error = null;
            using (var done = new ManualResetEventSlim(false))
            {
                PostRaw(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        static void PostRaw(Action action)
        {
            EnsureStarted();
            lock (gate)
            {
                // Runs before other due items so that a device command is not overtaken.
                queue.Add(new Item { Action = action, DueMillis = -1, Order = order++ });
                lastActivity = Now;
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>
        /// Returns once the queue has been empty for a short settle time and no delayed action is due within 10 s
        /// (background work that posts back keeps it waiting); bounded to about 30 s.
        /// </summary>
        public static void WaitIdle()
        {
            TryWaitIdle();
        }

        /// <summary>WaitIdle that tells whether idle was reached (false: the bound ran out).</summary>
        internal static bool TryWaitIdle()
        {
            if (IsCurrent)
                return true;
            EnsureStarted();
            const long settle = 150;
            long deadline = Now + 30000;
            lock (gate)
            {
                while (Now < deadline)
                {
                    long now = Now;
                    bool pendingSoon = busy;
                    foreach (var item in queue)
                    {
                        if (item.DueMillis <= now + 10000)
                        {
                            pendingSoon = true;
                            break;
                        }
                    }
                    if (!pendingSoon && now - lastActivity >= settle)
                        return true;
                    Monitor.Wait(gate, 25);
                }
            }
            return false;
        }

        static void Loop()
        {
            while (true)
            {
                Item next = null;
                lock (gate)
                {
                    while (next == null)
                    {
                        long now = Now;
                        Item best = null;
                        foreach (var item in queue)
                        {
                            if (item.DueMillis <= now && (best == null || item.DueMillis < best.DueMillis || (item.DueMillis == best.DueMillis && item.Order < best.Order)))
                                best = item;
                        }
                        if (best != null)
                        {
                            queue.Remove(best);
                            next = best;
                            busy = true;
                            break;
                        }
                        long wait = 1000;
                        foreach (var item in queue)
                            wait = Math.Min(wait, item.DueMillis - now);
                        Monitor.Wait(gate, (int)Math.Max(1, wait));
                    }
                }
                try
                {
                    SynchronizationContext.SetSynchronizationContext(context);
                    next.Action();
                }
                catch (Exception e)
                {
                    ReportUnhandled(e);
                }
                finally
                {
                    lock (gate)
                    {
                        busy = false;
                        lastActivity = Now;
                        Monitor.PulseAll(gate);
                    }
                }
            }
        }

        /// <summary>An exception nothing caught: AndroidEnvironment.UnhandledExceptionRaiser, then printed.</summary>
        public static void ReportUnhandled(Exception e)
        {
            ReportUnhandled(e, null);
        }

        internal static void ReportUnhandled(Exception e, string where)
        {
            if (e is System.Reflection.TargetInvocationException tie && tie.InnerException != null)
                e = tie.InnerException;
            if (e is ProcessExitException)
                return;
            Android.Runtime.AndroidEnvironment.Raise(e);
            Console.Error.WriteLine("UNHANDLED" + (where == null ? "" : " in " + where) + ": " + e);
            AppHost.Output("CRASH" + (where == null ? "" : " in " + where) + ": " + e.GetType().FullName + ": " + e.Message);
        }
    }
}
