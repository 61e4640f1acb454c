// Stand-in: Android.Transitions is only imported by the app (CalendarListAdapter.cs); this real
// Mono.Android type makes the namespace exist.
namespace Android.Transitions
{
    [Android.Runtime.Register("android/transition/Transition", DoNotGenerateAcw = true)]
    public abstract class Transition : Java.Lang.Object
    {
    }
}
