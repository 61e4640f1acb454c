using System;

namespace TalriRen.Utilities
{
    /// <summary>
    /// Registers the app's shared services and view models in the ServiceContainer at start.
    /// </summary>
    public static class ServiceRegistrar
    {
        /// <summary>
        /// The types resolved through ServiceContainer, each made once on first use with its
        /// parameterless constructor. Add one line per service or view model, e.g.
        /// typeof(TalriRen.ViewModels.TasksViewModel),
        /// </summary>
        static readonly Type[] ServiceTypes =
        {
            typeof(TalriRen.ViewModels.SignInViewModel),
            typeof(TalriRen.ViewModels.SignUpViewModel),
            typeof(TalriRen.ViewModels.LoginViewModel),
            typeof(TalriRen.ViewModels.PreAppViewModel),
            typeof(TalriRen.ViewModels.MainViewModel),
            typeof(TalriRen.ViewModels.SettingsViewModel),
            typeof(TalriRen.ViewModels.MenuViewModel),
            typeof(TalriRen.ViewModels.TopBarViewModel),
            typeof(TalriRen.ViewModels.PostOnWallViewModel),
            typeof(TalriRen.ViewModels.TasksViewModel),
            typeof(TalriRen.ViewModels.TimeViewModel),
            typeof(TalriRen.ViewModels.NotesViewModel),
            typeof(TalriRen.ViewModels.LabelsViewModel),
            typeof(TalriRen.ViewModels.SharedViewModel),
            typeof(TalriRen.ViewModels.AttributesViewModel),
            typeof(TalriRen.ViewModels.MyLinksViewModel),
            typeof(TalriRen.ViewModels.MyLinksListViewModel),
            // The app part's ApplicationServices (src/), found by name so that core builds alone.
            Type.GetType("TalriRen.Droid.Client.ApplicationServices"),
        };

        static readonly object Gate = new object();
        static bool started;

        /// <summary>
        /// Registers every type of ServiceTypes; later calls do nothing, so instances already made
        /// are kept.
        /// </summary>
        public static void StartUp()
        {
            lock (Gate)
            {
                if (started)
                {
                    return;
                }
                foreach (var type in ServiceTypes)
                {
                    if (type != null)
                    {
                        ServiceContainer.Register(type);
                    }
                }
                started = true;
            }
        }
    }
}
