// Stand-in for Mono.Android's Android.App fragments: a FragmentManager per activity whose transactions
// add, replace, remove, show and hide fragments in container views and run their lifecycle.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public enum FragmentTransit
    {
        None = 0,
        EnterMask = 4096,
        ExitMask = 8192,
        FragmentOpen = 4097,
        FragmentClose = 8194,
        FragmentFade = 4099,
    }

    [Register("android/app/Fragment", DoNotGenerateAcw = true)]
    public class Fragment : Java.Lang.Object
    {
        public Fragment()
        {
        }

        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        internal enum State
        {
            New,
            Created,
            ActivityCreated,
            Started,
            Resumed,
            Detached,
        }

        internal State LifeState { get; set; }
        internal int ContainerId { get; set; }
        internal bool FromLayout { get; set; }
        internal FragmentManager Manager { get; set; }
        internal bool HiddenState { get; set; }
        internal View ViewState { get; set; }

        public Activity Activity { get; internal set; }

        public FragmentManager FragmentManager => Manager;

        public Bundle Arguments { get; set; }

        public int Id { get; internal set; }

        public string Tag { get; internal set; }

        public bool IsAdded => Activity != null && LifeState != State.Detached;

        public bool IsVisible => IsAdded && !HiddenState && ViewState != null && ViewState.Visibility == ViewStates.Visible;

        /// <summary>
        /// This stub returns one shared Resources instance even when the fragment is not attached.
        /// Android's Fragment throws IllegalStateException in that case.
        /// </summary>
        public Android.Content.Res.Resources Resources => Android.Content.Res.Resources.Instance;

        public View View => ViewState;

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public string GetString(int resId, params Java.Lang.Object[] formatArgs)
        {
            return Resources.GetString(resId, formatArgs);
        }

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }

        public virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
        }

        public virtual void OnAttach(Activity activity)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnHiddenChanged(bool hidden)
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnStop()
        {
        }

        /// <summary>
        /// This stub falls back to the application context when the fragment has no activity.
        /// Android throws IllegalStateException for a fragment that is not attached.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            (Activity ?? Application.Context).StartActivity(intent);
        }

        /// <summary>
        /// As with StartActivity, this stub falls back to the application context when no activity
        /// is set. Android throws for a fragment that is not attached.
        /// </summary>
        public void StartActivityForResult(Intent intent, int requestCode)
        {
            StandIn.AppHost.StartActivity(Activity ?? Application.Context, intent, requestCode, this);
        }
    }

    [Register("android/app/FragmentManager", DoNotGenerateAcw = true)]
    public abstract class FragmentManager : Java.Lang.Object
    {
        internal sealed class Op
        {
            public string Kind;
            public int ContainerId;
            public Fragment Fragment;
            public string Tag;
            public List<Fragment> Removed = new List<Fragment>();
        }

        readonly List<Fragment> added = new List<Fragment>();
        readonly List<List<Op>> backStack = new List<List<Op>>();

        internal FragmentManager(Activity activity)
        {
            Activity = activity;
        }

        internal Activity Activity { get; }

        internal IReadOnlyList<Fragment> Fragments => added;

        public int BackStackEntryCount => backStack.Count;

        public FragmentTransaction BeginTransaction()
        {
            return new StandIn.HostFragmentTransaction(this);
        }

        public Fragment FindFragmentById(int id)
        {
            for (int i = added.Count - 1; i >= 0; i--)
            {
                if (added[i].Id == id || added[i].ContainerId == id)
                    return added[i];
            }
            return null;
        }

        public T FindFragmentById<T>(int id) where T : Fragment
        {
            return FindFragmentById(id) as T;
        }

        public Fragment FindFragmentByTag(string tag)
        {
            if (tag == null)
                return null;
            for (int i = added.Count - 1; i >= 0; i--)
            {
                if (added[i].Tag == tag)
                    return added[i];
            }
            return null;
        }

        public T FindFragmentByTag<T>(string tag) where T : Fragment
        {
            return FindFragmentByTag(tag) as T;
        }

        public bool ExecutePendingTransactions()
        {
            bool any = pending.Count > 0;
            ExecutePending();
            return any;
        }

        public void PopBackStack()
        {
            StandIn.UiThread.Post(() => PopBackStackImmediateInternal());
        }

        internal bool PopBackStackImmediateInternal()
        {
            if (backStack.Count == 0)
                return false;
            var ops = backStack[backStack.Count - 1];
            backStack.RemoveAt(backStack.Count - 1);
            for (int i = ops.Count - 1; i >= 0; i--)
            {
                var op = ops[i];
                switch (op.Kind)
                {
                    case "add":
                    case "replace":
                        RemoveFragment(op.Fragment);
                        foreach (var old in op.Removed)
                            AddFragment(old, old.ContainerId, old.Tag);
                        break;
                    case "remove":
                        AddFragment(op.Fragment, op.ContainerId, op.Tag);
                        break;
                    case "show":
                        SetHidden(op.Fragment, true);
                        break;
                    case "hide":
                        SetHidden(op.Fragment, false);
                        break;
                }
            }
            return true;
        }

        /// <summary>Called by the layout inflater for &lt;fragment android:name=...&gt;: returns the fragment's view.</summary>
        internal View AddFromLayout(Fragment fragment, int id, string tag, ViewGroup parent)
        {
            var existing = (id != 0 ? added.FirstOrDefault(f => f.FromLayout && f.Id == id) : null)
                ?? (tag != null ? added.FirstOrDefault(f => f.FromLayout && f.Tag == tag) : null);
            if (existing != null)
                RemoveFragment(existing);
            fragment.FromLayout = true;
            fragment.Id = id;
            fragment.Tag = tag;
            fragment.Manager = this;
            fragment.Activity = Activity;
            added.Add(fragment);
            fragment.OnAttach(Activity);
            fragment.LifeState = Fragment.State.Created;
            fragment.OnCreate(null);
            var view = fragment.OnCreateView(LayoutInflater.From(Activity), parent, null);
            fragment.ViewState = view;
            if (view != null)
                fragment.OnViewCreated(view, null);
            // The rest follows the activity (its OnCreate is still running).
            if (Activity.LifeState >= Activity.State.Started && Activity.LifeState <= Activity.State.Resumed)
                CatchUp(fragment);
            return view;
        }

        internal void Execute(List<Op> ops, bool addToBackStack)
        {
            foreach (var op in ops)
            {
                switch (op.Kind)
                {
                    case "add":
                        AddFragment(op.Fragment, op.ContainerId, op.Tag);
                        break;
                    case "replace":
                        foreach (var old in added.Where(f => f.ContainerId == op.ContainerId && f != op.Fragment && !f.FromLayout).ToList())
                        {
                            op.Removed.Add(old);
                            RemoveFragment(old);
                        }
                        AddFragment(op.Fragment, op.ContainerId, op.Tag);
                        break;
                    case "remove":
                        op.ContainerId = op.Fragment.ContainerId;
                        op.Tag = op.Fragment.Tag;
                        RemoveFragment(op.Fragment);
                        break;
                    case "show":
                        SetHidden(op.Fragment, false);
                        break;
                    case "hide":
                        SetHidden(op.Fragment, true);
                        break;
                }
            }
            if (addToBackStack)
                backStack.Add(ops);
        }

        internal static List<Op> NewOps() => new List<Op>();

        readonly List<(List<Op> Ops, bool Back)> pending = new List<(List<Op>, bool)>();

        internal void Enqueue(List<Op> ops, bool addToBackStack)
        {
            pending.Add((ops, addToBackStack));
            StandIn.UiThread.Post(ExecutePending);
        }

        internal void ExecutePending()
        {
            while (pending.Count > 0)
            {
                var next = pending[0];
                pending.RemoveAt(0);
                Execute(next.Ops, next.Back);
            }
        }

        internal static void AddOp(List<Op> ops, string kind, int containerId, Fragment fragment, string tag)
        {
            ops.Add(new Op { Kind = kind, ContainerId = containerId, Fragment = fragment, Tag = tag });
        }

        void AddFragment(Fragment fragment, int containerId, string tag)
        {
            if (fragment == null || added.Contains(fragment))
                return;
            fragment.ContainerId = containerId;
            fragment.Id = containerId;
            if (tag != null)
                fragment.Tag = tag;
            fragment.Manager = this;
            fragment.Activity = Activity;
            added.Add(fragment);
            fragment.OnAttach(Activity);
            fragment.LifeState = Fragment.State.Created;
            fragment.OnCreate(null);
            ViewGroup container = containerId == 0 ? null : Activity.FindViewById(containerId) as ViewGroup;
            var view = fragment.OnCreateView(LayoutInflater.From(Activity), container, null);
            fragment.ViewState = view;
            if (view != null)
            {
                fragment.OnViewCreated(view, null);
                if (container != null && view.Parent == null)
                    container.AddView(view);
                if (fragment.HiddenState)
                    view.Visibility = ViewStates.Gone;
            }
            CatchUp(fragment);
        }

        // Brings a fragment up to its activity's state.
        void CatchUp(Fragment fragment)
        {
            var state = Activity.LifeState;
            if (state >= Activity.State.Created && state < Activity.State.Destroyed && fragment.LifeState == Fragment.State.Created && !Creating)
            {
                fragment.LifeState = Fragment.State.ActivityCreated;
                fragment.OnActivityCreated(null);
            }
            if ((state == Activity.State.Started || state == Activity.State.Resumed || state == Activity.State.Paused) && fragment.LifeState == Fragment.State.ActivityCreated)
            {
                fragment.LifeState = Fragment.State.Started;
                fragment.OnStart();
            }
            if (state == Activity.State.Resumed && fragment.LifeState == Fragment.State.Started)
            {
                fragment.LifeState = Fragment.State.Resumed;
                fragment.OnResume();
            }
        }

        // True while the activity's OnCreate runs: OnActivityCreated waits for its end.
        internal bool Creating => Activity.LifeState == Activity.State.Created && !activityCreatedDispatched;

        bool activityCreatedDispatched;

        void RemoveFragment(Fragment fragment)
        {
            if (fragment == null || !added.Contains(fragment))
                return;
            if (fragment.LifeState == Fragment.State.Resumed)
            {
                fragment.OnPause();
                fragment.LifeState = Fragment.State.Started;
            }
            if (fragment.LifeState == Fragment.State.Started)
            {
                fragment.OnStop();
                fragment.LifeState = Fragment.State.ActivityCreated;
            }
            var view = fragment.ViewState;
            if (view != null)
            {
                fragment.OnDestroyView();
                (view.Parent as ViewGroup)?.RemoveView(view);
                fragment.ViewState = null;
            }
            fragment.OnDestroy();
            fragment.OnDetach();
            fragment.LifeState = Fragment.State.Detached;
            added.Remove(fragment);
        }

        void SetHidden(Fragment fragment, bool hidden)
        {
            if (fragment == null || fragment.HiddenState == hidden)
                return;
            fragment.HiddenState = hidden;
            if (fragment.ViewState != null)
                fragment.ViewState.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            fragment.OnHiddenChanged(hidden);
        }

        internal void DispatchActivityCreated()
        {
            activityCreatedDispatched = true;
            ExecutePending();
            foreach (var fragment in added.ToList())
                CatchUp(fragment);
        }

        internal void DispatchStart()
        {
            foreach (var fragment in added.ToList())
                CatchUp(fragment);
        }

        internal void DispatchResume()
        {
            foreach (var fragment in added.ToList())
                CatchUp(fragment);
        }

        internal void DispatchPause()
        {
            foreach (var fragment in added.ToList())
            {
                if (fragment.LifeState == Fragment.State.Resumed)
                {
                    fragment.LifeState = Fragment.State.Started;
                    fragment.OnPause();
                }
            }
        }

        internal void DispatchStop()
        {
            foreach (var fragment in added.ToList())
            {
                if (fragment.LifeState == Fragment.State.Started)
                {
                    fragment.LifeState = Fragment.State.ActivityCreated;
                    fragment.OnStop();
                }
            }
        }

        internal void DispatchDestroy()
        {
            foreach (var fragment in added.ToList())
            {
                if (fragment.ViewState != null)
                    fragment.OnDestroyView();
                fragment.OnDestroy();
                fragment.OnDetach();
                fragment.LifeState = Fragment.State.Detached;
            }
            added.Clear();
        }
    }

    [Register("android/app/FragmentTransaction", DoNotGenerateAcw = true)]
    public abstract class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        bool toBackStack;
        bool committed;

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        readonly List<(string Kind, int ContainerId, Fragment Fragment, string Tag)> pending = new List<(string, int, Fragment, string)>();

        FragmentTransaction Op(string kind, int containerId, Fragment fragment, string tag)
        {
            pending.Add((kind, containerId, fragment, tag));
            return this;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Op("add", containerViewId, fragment, null);

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Op("add", containerViewId, fragment, tag);

        public FragmentTransaction Add(Fragment fragment, string tag) => Op("add", 0, fragment, tag);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Op("replace", containerViewId, fragment, null);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Op("replace", containerViewId, fragment, tag);

        public FragmentTransaction Remove(Fragment fragment) => Op("remove", 0, fragment, null);

        public FragmentTransaction Show(Fragment fragment) => Op("show", 0, fragment, null);

        public FragmentTransaction Hide(Fragment fragment) => Op("hide", 0, fragment, null);

        /// <summary>
        /// The name is dropped in this stub, so entries cannot be found or popped by name. Android
        /// stores the name with the back stack entry.
        /// </summary>
        public FragmentTransaction AddToBackStack(string name)
        {
            toBackStack = true;
            return this;
        }

        /// <summary>
        /// This stub ignores the transit and never plays a transition animation. Android animates
        /// the fragments with it when the transaction runs.
        /// </summary>
        public FragmentTransaction SetTransition(FragmentTransit transit)
        {
            return this;
        }

        public int Commit()
        {
            return CommitCore(false);
        }

        /// <summary>
        /// Identical to Commit in this stub, and neither one checks whether the activity has saved
        /// its state. Android's Commit throws IllegalStateException after OnSaveInstanceState, and
        /// only CommitAllowingStateLoss skips that check.
        /// </summary>
        public int CommitAllowingStateLoss()
        {
            return CommitCore(false);
        }

        int CommitCore(bool now)
        {
            if (committed)
                throw new InvalidOperationException("commit already called");
            committed = true;
            var list = FragmentManager.NewOps();
            foreach (var op in pending)
                FragmentManager.AddOp(list, op.Kind, op.ContainerId, op.Fragment, op.Tag);
            bool back = toBackStack;
            // Commit is asynchronous on Android: it runs once the current UI work is done (or when the
            // activity's OnCreate has returned, for a commit made in it).
            manager.Enqueue(list, back);
            return back ? manager.BackStackEntryCount : -1;
        }
    }
}

namespace StandIn
{
    internal sealed class HostFragmentManager : Android.App.FragmentManager
    {
        internal HostFragmentManager(Android.App.Activity activity) : base(activity)
        {
        }
    }

    internal sealed class HostFragmentTransaction : Android.App.FragmentTransaction
    {
        internal HostFragmentTransaction(Android.App.FragmentManager manager) : base(manager)
        {
        }
    }
}
