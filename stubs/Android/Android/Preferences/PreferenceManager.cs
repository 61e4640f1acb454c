// Stand-in for Mono.Android's Android.Preferences.PreferenceManager: the default preferences file.
using Android.Content;
using Android.Runtime;

namespace Android.Preferences
{
    [Register("android/preference/PreferenceManager", DoNotGenerateAcw = true)]
    public class PreferenceManager : Java.Lang.Object
    {
        PreferenceManager()
        {
        }
    }
}
