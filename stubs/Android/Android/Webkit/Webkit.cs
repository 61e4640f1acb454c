// Stand-in for Mono.Android's Android.Webkit: a WebView keeps the pages it was told to load (a history for
// CanGoBack/GoBack) and tells its client each page finished; nothing is fetched or rendered.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace Android.Webkit
{
    /// <summary>
    /// Imitates Android's WebView only loosely: LoadUrl adds the address to a list and posts
    /// OnPageStarted and OnPageFinished to the client, and no page is ever fetched or drawn.
    /// </summary>
    [Register("android/webkit/ConsoleMessage", DoNotGenerateAcw = true)]
    public class ConsoleMessage : Java.Lang.Object
    {
        readonly string message;
        readonly string sourceId;
        readonly int lineNumber;

        /// <summary>
        /// The message level is dropped here, unlike Android's ConsoleMessage, which returns it
        /// from messageLevel().
        /// </summary>
        public ConsoleMessage(string message, string sourceId, int lineNumber, MessageLevel messageLevel)
        {
            this.message = message;
            this.sourceId = sourceId;
            this.lineNumber = lineNumber;
        }

        public string Message() => message;

        public enum MessageLevel
        {
            Tip = 0,
            Log = 1,
            Warning = 2,
            Error = 3,
            Debug = 4,
        }
    }

    [Register("android/webkit/WebChromeClient", DoNotGenerateAcw = true)]
    public class WebChromeClient : Java.Lang.Object
    {
        public WebChromeClient()
        {
        }

        public virtual bool OnConsoleMessage(ConsoleMessage consoleMessage) => false;

        public virtual void OnProgressChanged(WebView view, int newProgress)
        {
        }
    }

    [Register("android/webkit/WebViewClient", DoNotGenerateAcw = true)]
    public class WebViewClient : Java.Lang.Object
    {
        public WebViewClient()
        {
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }

        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
        }
    }

    [Register("android/webkit/WebSettings", DoNotGenerateAcw = true)]
    public class WebSettings : Java.Lang.Object
    {
        internal WebSettings()
        {
        }

        public bool JavaScriptEnabled { get; set; }
    }

    [Register("android/webkit/WebView", DoNotGenerateAcw = true)]
    public class WebView : Android.Widget.AbsoluteLayout
    {
        readonly List<string> history = new List<string>();
        WebViewClient client;

        public WebView(Context context) : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();
        public string Url => history.Count == 0 ? null : history[history.Count - 1];
        /// <summary>
        /// Title gives the current address here, where Android's WebView gives the title of the
        /// loaded page.
        /// </summary>
        public string Title => Url;

        public void SetWebViewClient(WebViewClient client)
        {
            this.client = client;
        }

        public WebChromeClient WebChromeClient { get; private set; }

        public void SetWebChromeClient(WebChromeClient client)
        {
            WebChromeClient = client;
        }

        public void LoadUrl(string url)
        {
            history.Add(url);
            StandIn.DeviceLog.Print("WebView", "load " + url);
            Finished(url);
        }

        void Finished(string url)
        {
            var current = client;
            if (current != null)
            {
                StandIn.UiThread.Post(() =>
                {
                    current.OnPageStarted(this, url, null);
                    current.OnPageFinished(this, url);
                });
            }
        }

        public bool CanGoBack() => history.Count > 1;

        public void GoBack()
        {
            if (history.Count > 1)
            {
                history.RemoveAt(history.Count - 1);
                Finished(Url);
            }
        }
    }
}
