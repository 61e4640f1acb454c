// Stand-in: namespaces that the projects import with `using` but take no type from. Each holds one
// real Mono.Android type so that the namespace exists.
namespace Java.Util.Concurrent.Atomic
{
    [Android.Runtime.Register("java/util/concurrent/atomic/AtomicBoolean", DoNotGenerateAcw = true)]
    public class AtomicBoolean : Java.Lang.Object
    {
    }
}
