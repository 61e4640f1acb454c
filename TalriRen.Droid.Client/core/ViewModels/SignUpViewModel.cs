using TalriRen.Utilities;

namespace TalriRen.ViewModels
{
    /// <summary>
    /// The e-mail sign-up form: what was typed and whether it may be sent.
    /// </summary>
    public class SignUpViewModel
    {
        public string Email { get; set; }

        public string Password { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public bool IsEmailValid()
        {
            return RegexUtilities.IsValidEmail(Email);
        }

        /// <summary>
        /// At least six characters.
        /// </summary>
        public bool isPasswordValid()
        {
            return Password != null && Password.Length >= LoginViewModel.MinimumPasswordLength;
        }

        public bool IsFirstNameValid()
        {
            return !string.IsNullOrWhiteSpace(FirstName);
        }

        public bool IsLastNameValid()
        {
            return !string.IsNullOrWhiteSpace(LastName);
        }
    }
}
