// Stand-in for Android Support V4 Content: the namespaces are only imported by the app (ContextCompat is
// ActivityCompat's base; ResourcesCompat keeps V4.Content.Res existing).
using Android.Runtime;

namespace Android.Support.V4.Content
{
    [Register("android/support/v4/content/ContextCompat", DoNotGenerateAcw = true)]
    public class ContextCompat : Java.Lang.Object
    {
    }
}

namespace Android.Support.V4.Content.Res
{
    [Register("android/support/v4/content/res/ResourcesCompat", DoNotGenerateAcw = true)]
    public sealed class ResourcesCompat : Java.Lang.Object
    {
    }
}
