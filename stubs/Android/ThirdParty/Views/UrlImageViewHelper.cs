// Stand-in for the UrlImageViewHelper component: nothing is downloaded; the image view shows the default image and
// keeps the URL as its content description.
using Android.Widget;

namespace UrlImageViewHelper
{
    public static class UrlImageViewHelper
    {
        public static void SetUrlDrawable(this ImageView imageView, string url, int defaultResource)
        {
            imageView.SetImageResource(defaultResource);
            imageView.ContentDescription = url;
        }
    }
}
