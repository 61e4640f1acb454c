// Stand-in for Mono.Android's Android.App.Activity: a screen whose lifecycle the stand-in host
// (StandIn.AppHost) drives on the UI thread, with its window, fragments and results.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1,
    }

    [Register("android/app/Activity", DoNotGenerateAcw = true)]
    public class Activity : ContextThemeWrapper
    {
        Window window;
        FragmentManager fragmentManager;
        Intent intent;

        public Activity()
        {
        }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        /// <summary>Lifecycle state, as the host moved it.</summary>
        internal enum State
        {
            New,
            Created,
            Started,
            Resumed,
            Paused,
            Stopped,
            Destroyed,
        }

        internal State LifeState { get; set; }
        internal Activity Caller { get; set; }
        internal Fragment CallerFragment { get; set; }
        internal int RequestCode { get; set; } = -1;
        internal Result ResultCode { get; set; } = Result.Canceled;
        internal Intent ResultData { get; set; }
        internal bool FinishRequested { get; set; }
        internal readonly List<Action> PendingResults = new List<Action>();

        public Application Application => Application.Context as Application;

        public FragmentManager FragmentManager => fragmentManager ?? (fragmentManager = new StandIn.HostFragmentManager(this));

        public Intent Intent
        {
            get => intent;
            set => intent = value;
        }

        public bool IsFinishing => FinishRequested;

        public Window Window => window ?? (window = new Window(this));

        public IWindowManager WindowManager => GetSystemService(WindowService) as IWindowManager;

        public LayoutInflater LayoutInflater => LayoutInflater.From(this);

        public string Title { get; set; }

        public Activity Parent => null;

        public ComponentName ComponentName => new ComponentName(PackageName, GetType().FullName);

        /// <summary>
        /// Always null in this stub, unlike Android, where it gives the view that holds focus in
        /// the activity's window.
        /// </summary>
        public View CurrentFocus => null;

        public View FindViewById(int id)
        {
            return Window.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return Window.FindViewById(id) as T;
        }

        public virtual void Finish()
        {
            if (FinishRequested)
                return;
            FinishRequested = true;
            StandIn.AppHost.FinishActivity(this);
        }

        public ISharedPreferences GetPreferences(FileCreationMode mode)
        {
            return GetSharedPreferences(GetType().Name, mode);
        }

        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
        }

        public virtual void OnBackPressed()
        {
            if (FragmentManager.PopBackStackImmediateInternal())
                return;
            Finish();
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        protected virtual void OnPostCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>
        /// Does nothing in this stub; on Android it sets the enter and exit animations for the
        /// transition just started or finished.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        public void RunOnUiThread(Action action)
        {
            if (action == null)
                return;
            if (StandIn.UiThread.IsCurrent)
                action();
            else
                StandIn.UiThread.Post(action);
        }

        public void RunOnUiThread(Java.Lang.IRunnable action)
        {
            if (action != null)
                RunOnUiThread(action.Run);
        }

        public virtual void SetContentView(int layoutResID)
        {
            Window.SetContentView(layoutResID);
        }

        public virtual void SetContentView(View view)
        {
            Window.SetContentView(view);
        }

        public void SetResult(Result resultCode)
        {
            ResultCode = resultCode;
            ResultData = null;
        }

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public void SetTitle(int titleId)
        {
            Title = GetString(titleId);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            StandIn.AppHost.StartActivity(this, intent, requestCode, null);
        }

        public void StartActivityForResult(Intent intent, int requestCode, Bundle options)
        {
            // The options bundle is dropped in this stub, unlike Android, which applies it to the
            // launch, for example as custom animations.
            StartActivityForResult(intent, requestCode);
        }

        public void StartActivityForResult(Type activityType, int requestCode)
        {
            StartActivityForResult(new Intent(this, activityType), requestCode);
        }

        public override void StartActivity(Intent intent)
        {
            StandIn.AppHost.StartActivity(this, intent, -1, null);
        }

        // Host entries: the protected lifecycle methods are called from here, with the fragments following.
        internal void PerformCreate(Bundle state)
        {
            LifeState = State.Created;
            OnCreate(state);
            OnPostCreate(state);
            if (fragmentManager != null)
                fragmentManager.DispatchActivityCreated();
        }

        internal void PerformStart()
        {
            LifeState = State.Started;
            OnStart();
            if (fragmentManager != null)
                fragmentManager.DispatchStart();
        }

        internal void PerformRestart()
        {
            OnRestart();
        }

        /// <summary>As ActivityThread.performResumeActivity: a finished activity is not resumed; waiting results come first.</summary>
        internal void PerformResume()
        {
            if (FinishRequested)
                return;
            var results = PendingResults.ToList();
            PendingResults.Clear();
            results.ForEach(result => result());
            LifeState = State.Resumed;
            OnResume();
            if (fragmentManager != null)
                fragmentManager.DispatchResume();
        }

        internal void PerformPause()
        {
            LifeState = State.Paused;
            if (fragmentManager != null)
                fragmentManager.DispatchPause();
            OnPause();
        }

        internal void PerformStop()
        {
            LifeState = State.Stopped;
            if (fragmentManager != null)
                fragmentManager.DispatchStop();
            OnStop();
        }

        internal void PerformDestroy()
        {
            LifeState = State.Destroyed;
            if (fragmentManager != null)
                fragmentManager.DispatchDestroy();
            OnDestroy();
        }

        internal void PerformNewIntent(Intent newIntent)
        {
            OnNewIntent(newIntent);
        }

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data)
        {
            OnActivityResult(requestCode, resultCode, data);
        }

        internal bool HasWindow => window != null;
    }

    [Register("android/app/ActivityOptions", DoNotGenerateAcw = true)]
    public class ActivityOptions : Java.Lang.Object
    {
        ActivityOptions()
        {
        }

        public static ActivityOptions MakeCustomAnimation(Context context, int enterResId, int exitResId)
        {
            // The context and both animation ids are ignored, and ToBundle below gives an empty
            // Bundle, so no custom animation reaches a launch, unlike Android.
            return new ActivityOptions();
        }

        public Bundle ToBundle()
        {
            return new Bundle();
        }
    }
}
