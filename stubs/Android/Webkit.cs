// Stand-in for the Android system (Android.Webkit): a WebView records and prints the address it
// is given and renders no page.
using System;
using Android.Content;
using Android.Views;

namespace Android.Webkit
{
    public enum MixedContentHandling
    {
        CompatibilityMode = 2,
    }

    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
    }

    public class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }
        public bool MediaPlaybackRequiresUserGesture { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool SupportZoom { get; private set; }
        public bool BuiltInZoomControls { get; set; }
        public bool DisplayZoomControls { get; set; }
        public MixedContentHandling MixedContentMode { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool AllowContentAccess { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
        public bool DatabaseEnabled { get; set; }

        public void SetSupportZoom(bool support) => SupportZoom = support;
    }

    public class WebViewClient
    {
        [Obsolete]
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;

        /// <summary>
        /// Returns false without calling the string overload, unlike Android, whose default passes
        /// the request's URL to it; a client that overrides only that overload is not asked here.
        /// </summary>
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;
    }

    public class WebView : View
    {
        public WebView(Context context) : base(context) { }

        public WebSettings Settings { get; } = new WebSettings();
        public WebViewClient Client { get; private set; } = new WebViewClient();
        public ScrollbarStyles ScrollBarStyle { get; set; }
        public bool ScrollbarFadingEnabled { get; set; }
        public string Url { get; private set; }

        public void SetWebViewClient(WebViewClient client) => Client = client;

        public void LoadUrl(string url)
        {
            Url = url;
            Console.WriteLine("WebView loads " + url);
        }
    }
}
