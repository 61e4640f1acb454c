/*
 * Tapping the span launches the web view screen with the Privacy page type, which that screen
 * loads as the "/privacy" path on the server address; when offline, only the no-internet popup
 * appears.
 */
using Android.Views;
using Android.Content;
using TalriRen.Droid.Client.Utilities.WebRequests;
using TalriRen.Droid.Client.Utilities.CustomViews;
using TalriRen.Droid.Client.wvActivities;
using Android.Text.Style;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// Opens the privacy page in the web view screen, or shows the no-internet popup when offline.
    /// </summary>
    public class OBVANEXClickableSpanPrivacy : ClickableSpan
    {
        public override void OnClick(View widget)
        {
            if (ConnectionManager.IsConnection(widget.Context))
            {
                Intent intent = new Intent(widget.Context, typeof(OBVANEX_WebViewActivity));
                // The activity reads this key with GetIntExtra and falls back to Terms when it is
                // missing, so the key must match exactly.
                intent.PutExtra("wvType", (int)TalriRen.Utilities.EWebViewType.Privacy);
                intent.PutExtra("task_name", "Privacy Policy");
                widget.Context.StartActivity(intent);
            }
            else
            {
                ScreenServices.ShowNoInternetPopup(widget.Context);
            }
        }
    }
}
