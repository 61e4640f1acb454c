/*
 * Tapping the span launches the web view screen with the Terms page type, which that screen loads
 * as the "/terms" path on the server address; when offline, only the no-internet popup appears.
 */
using Android.Views;
using Android.Content;
using TalriRen.Droid.Client.wvActivities;
using Android.Text.Style;
using TalriRen.Droid.Client.Utilities.CustomViews;
using TalriRen.Droid.Client.Utilities.WebRequests;

namespace TalriRen.Droid.Client
{

    /// <summary>
    /// Opens the terms page in the web view screen, or shows the no-internet popup when offline.
    /// </summary>
    public class OBVANEXClickableSpanTerms : ClickableSpan
    {
        public override void OnClick(View widget)
        {
            if (ConnectionManager.IsConnection(widget.Context))
            {
                Intent intent = new Intent(widget.Context, typeof(OBVANEX_WebViewActivity));
                // The type is passed as an int because the activity reads it with GetIntExtra,
                // where Terms is also the default.
                intent.PutExtra("wvType", (int)TalriRen.Utilities.EWebViewType.Terms);
                intent.PutExtra("task_name", "Terms Of Use");
                widget.Context.StartActivity(intent);
            }
            else
            {
                ScreenServices.ShowNoInternetPopup(widget.Context);
            }
        }
    }
}
