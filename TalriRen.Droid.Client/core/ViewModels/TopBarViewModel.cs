using TalriRen.Data;

namespace TalriRen.ViewModels
{
    /// <summary>
    /// The top bar: the prompt of the voice input.
    /// </summary>
    public class TopBarViewModel
    {
        /// <summary>
        /// The prompt shown while dictating a task, with the user's first name when signed in.
        /// </summary>
        public string VoiceYourselfLabel
        {
            get
            {
                var account = TFMDBManager.TryGetAccount();
                var name = account == null ? null : account.FirstName;
                return string.IsNullOrWhiteSpace(name)
                    ? "What do you need to do?"
                    : string.Format("What do you need to do, {0}?", name.Trim());
            }
        }
    }
}
