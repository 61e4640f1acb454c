// Stand-in for Mono.Android's Android.Accounts: an account (name and type) and AccountManager's keys.
using Android.Runtime;

namespace Android.Accounts
{
    [Register("android/accounts/Account", DoNotGenerateAcw = true)]
    public class Account : Java.Lang.Object, Android.OS.IParcelable
    {
        /// <summary>
        /// An empty or null name or type is accepted here, unlike Android, which throws
        /// IllegalArgumentException.
        /// </summary>
        public Account(string name, string type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; }

        public string Type { get; }

        public override bool Equals(object obj)
        {
            return obj is Account other && other.Name == Name && other.Type == Type;
        }

        public override int GetHashCode()
        {
            return (Name ?? "").GetHashCode() ^ (Type ?? "").GetHashCode();
        }

        public override string ToString()
        {
            return "Account {name=" + Name + ", type=" + Type + "}";
        }
    }

    [Register("android/accounts/AccountManager", DoNotGenerateAcw = true)]
    public class AccountManager : Java.Lang.Object
    {
        public const string KeyAccountName = "authAccount";
        public const string KeyAccountType = "accountType";
        public const string KeyAuthtoken = "authtoken";

        AccountManager()
        {
        }
    }
}
