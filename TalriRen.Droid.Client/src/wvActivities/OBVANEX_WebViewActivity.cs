/*
 * Loads a server page chosen by the "wvType" extra into a JavaScript-enabled WebView. The page
 * reports back through JSON console messages. MonkeyWebChromeClient parses messages that begin
 * with {"oc": and updates the shared MyLinksViewModel: it records linked providers and sets
 * PageLoaded. The activity listens for the view model's "page_loaded" property change to show or
 * hide its progress layout, and it unsubscribes in OnDestroy. Back navigates the WebView history
 * before it closes the activity.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Widget;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.Utilities.WebRequests;
using TalriRen.Utilities;
using Android.Graphics;
using Android.Content.PM;
using Android.Webkit;
using System.Net;
using TalriRen.ViewModels;
using System.ComponentModel;
using TalriRen.Data.CommonDataObjects;

namespace TalriRen.Droid.Client.wvActivities
{
    [Activity(Label = "OBVANEX Webview", Theme = "@style/AppTheme.Splash", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    public class OBVANEX_WebViewActivity : BaseActivity
    {
        const string relURLFiniancials = "/mobile/LinkLife/ListFinancials";
        const string relURLProviders = "/mobile/LinkLife/ListPopServices";
        const string relURLTaskRabbit = "/taskrabbit/";
        const string relURLGiftGive = "/mobile/Gifts/";
        const string _trHeader = "Errand :";
        public static Cookie Cookie;
        string relURL;
        string _taskRabbitTaskName = null;
        LinearLayout _llProgressBar;
        ImageView _pb;
        TextView _llProgressBarTopText;
        TextView _llProgressBarBottomText;
        WebView wv;
        ImageView _btnBack;
        readonly MyLinksViewModel _vmMyLinks;
        EWebViewType _wvType;
        string _taskID;

        public OBVANEX_WebViewActivity()
        {
            _vmMyLinks = ServiceContainer.Resolve<MyLinksViewModel>();
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Layout_OBVANEX_WV);
            // When the extra is missing, the type defaults to Terms.
            _wvType = (EWebViewType)Intent.GetIntExtra("wvType", (int)EWebViewType.Terms);
            _taskRabbitTaskName = Intent.GetStringExtra("task_name");
            InitView();
            SetClicks();
            // The view model comes from the service container and outlives this activity, so
            // OnDestroy removes the handler.
            _vmMyLinks.PropertyChanged += _vmMyLinks_PropertyChanged;
            wv.Settings.JavaScriptEnabled = true;
            wv.SetWebViewClient(new MonkeyWebViewClient(this));
            wv.SetWebChromeClient(new MonkeyWebChromeClient());
            // TaskRabbit maps to "/taskrabbit/", and every other type maps to its lowercased enum
            // name, so Terms becomes "/terms".
            relURL = _wvType == EWebViewType.TaskRabbit ? relURLTaskRabbit : "/" + _wvType.ToString().ToLowerInvariant();
            // Trimming the trailing slash avoids a double slash; a server address ending in "/"
            // plus "/terms" gives one "/terms".
            wv.LoadUrl(TFMAPI.ServerAddress.TrimEnd('/') + relURL);
        }

        protected override void OnDestroy()
        {
            _vmMyLinks.PropertyChanged -= _vmMyLinks_PropertyChanged;
            base.OnDestroy();
        }

        void HandleTaskRabbitWV()
        {
            FindViewById<OBVANEX_VW_BOLD_TV>(Resource.Id.tvTask).Text = _taskRabbitTaskName;
        }

        void _vmMyLinks_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the "page_loaded" change matters here. A true PageLoaded hides the progress
            // layout and a false one shows it.
            if (e.PropertyName == "page_loaded")
            {
                if (_vmMyLinks.PageLoaded)
                    ClosePopup();
                else
                    ShowPopup();
            }
        }

        void SetClicks()
        {
            _btnBack.Click += (param0, param1) =>
            {
                this.Finish();
                return;
            };
        }

        void InitView()
        {
            wv = FindViewById<WebView>(Resource.Id.wv);
            _llProgressBar = FindViewById<LinearLayout>(Resource.Id.llProgressBar);
            _pb = FindViewById<ImageView>(Resource.Id.pb);
            _llProgressBarTopText = FindViewById<TextView>(Resource.Id.text_one);
            _llProgressBarBottomText = FindViewById<TextView>(Resource.Id.text_two);
            _btnBack = FindViewById<ImageView>(Resource.Id.btnLvLifeAdd);

            // Privacy, Terms and TaskRabbit pages start with the progress layout hidden. Other
            // types keep it until a "page_loaded" change hides it.
            if (_wvType == EWebViewType.Privacy || _wvType == EWebViewType.Terms)
            {
                _llProgressBar.Visibility = Android.Views.ViewStates.Gone;
            }
            else if(_wvType == EWebViewType.TaskRabbit)
            {
                _llProgressBar.Visibility = Android.Views.ViewStates.Gone;
                FindViewById<OBVANEX_VW_BOLD_TV>(Resource.Id.tvTask).Text = _taskRabbitTaskName;
            }
        }

        void ClosePopup()
        {
            this._llProgressBar.Visibility = Android.Views.ViewStates.Gone;
        }

        void ShowPopup()
        {
            this._llProgressBar.Visibility = Android.Views.ViewStates.Visible;
        }

        void SaveProvider()
        {
        }

        void CloseWV()
        {
            this.Finish();
        }

        public override void OnBackPressed()
        {
            // Back first walks the WebView history and closes the activity only when there is no
            // earlier page.
            if (wv.CanGoBack())
                wv.GoBack();
            else
            {
                base.OnBackPressed();
            }
        }

        private class MonkeyWebViewClient : WebViewClient
        {
            private readonly Activity context;
            private Action oneTimeCallback;

            public MonkeyWebViewClient(Activity context, Action oneTimeCallback = null)
            {
                this.context = context;
                this.oneTimeCallback = oneTimeCallback;
            }

            /// <summary>
            /// After each finished page, a supplied callback runs 5000 ms later on a thread-pool
            /// thread. The activity constructs this client without one.
            /// </summary>
            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);

                if (oneTimeCallback != null)
                {
                    Task.Run(async () =>
                    {
                        await Task.Delay(5000);
                        oneTimeCallback();
                    });
                }
            }
        }

        public class MonkeyWebChromeClient : WebChromeClient
        {
            private readonly MyLinksViewModel _vmMyLinks;

            public MonkeyWebChromeClient()
            {
                _vmMyLinks = ServiceContainer.Resolve<MyLinksViewModel>();
            }

            public override bool OnConsoleMessage(ConsoleMessage consoleMessage)
            {
                // if message start with { , then its considered a json for us
                if (consoleMessage.Message().StartsWith("{\"oc\":", StringComparison.OrdinalIgnoreCase))
                {
                    var jsonObj = Newtonsoft.Json.Linq.JObject.Parse(consoleMessage.Message());
                    // The payload object under "oc" carries either an "Action" or a "Status"
                    // field. Status is checked only when Action is absent.
                    var message = jsonObj["oc"] as Newtonsoft.Json.Linq.JObject;

                    // A providers-success action reaches AddSubAccount here and again in the
                    // switch below; the second call finds the provider stored and adds nothing.
                    if (message["Action"] != null && (string)message["Action"] == "Page_Load_Link_Providers_Success")
                        _vmMyLinks.AddSubAccount(message);

                    if (message["Action"] != null)
                    {
                        string value = (string)message["Action"];
                        switch (value)
                        {
                            case "Page_Load_Link_Providers_Success":
                                _vmMyLinks.AddSubAccount(message);
                                break;
                        }

                        // Any action whose name starts with one of these prefixes marks the page
                        // as loaded, including the providers-success action handled above.
                        if (value.StartsWith("Page_Load_Gifts_Items", StringComparison.OrdinalIgnoreCase)
                            || value.StartsWith("Page_Load_Link_Financial", StringComparison.OrdinalIgnoreCase)
                            || value.StartsWith("Page_Load_Link_Providers", StringComparison.OrdinalIgnoreCase))
                            _vmMyLinks.PageLoaded = true;
                    }
                    else if (message["Status"] != null)
                    {
                        string status = (string)message["Status"];
                        switch (status)
                        {
                            // Status "11" marks the page loaded and "10" marks it not loaded; any
                            // other status changes nothing.
                            case "11":
                                _vmMyLinks.PageLoaded = true;
                                break;
                            case "10":
                                _vmMyLinks.PageLoaded = false;
                                break;
                            default:
                                break;
                        }
                    }
                }
                // Returning true marks every console message as handled.
                return true;
            }
        }
    }
}
