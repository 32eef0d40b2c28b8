/*
 * Plays a video inside a full-screen, landscape WebView that the activity builds in code. The
 * video address comes from the launch extras and is wrapped in a query to a remote player page,
 * along with an ad flag and the screen size. The static App.turnOfAds flag chooses the ad value
 * and is reset to false when the user backs out. A nested WebViewClient sends navigations the page
 * starts to an external viewer instead of loading them in place.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;

namespace content
{
    [Android.App.Activity(MainLauncher = false, NoHistory = false, LaunchMode = Android.Content.PM.LaunchMode.SingleTask, Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape)]
    public class playerPage : Android.App.Activity
    {

        WebView video_webView;
        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
            //full screen.
            Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);

            // The WebView must exist before mainPlayAlgorithum runs, because that method calls
            // LoadUrl on it.
            video_webView = new WebView(this);
            video_webView.SetWebViewClient(new MyWebViewClient(this));
            video_webView.SetBackgroundColor(Color.Black);

            video_webView.Settings.JavaScriptEnabled = true;
            // Lets the player page start playback without the user tapping it first.
            video_webView.Settings.MediaPlaybackRequiresUserGesture = false;
            video_webView.Settings.LoadWithOverviewMode = true;
            video_webView.Settings.UseWideViewPort = true;
            video_webView.Settings.SetSupportZoom(true);
            video_webView.Settings.BuiltInZoomControls = true;
            video_webView.Settings.DisplayZoomControls = false;
            video_webView.ScrollBarStyle = ScrollbarStyles.OutsideOverlay;
            video_webView.ScrollbarFadingEnabled = true;
            // Compatibility mode lets the page load some insecure subresources alongside its
            // secure ones.
            video_webView.Settings.MixedContentMode = MixedContentHandling.CompatibilityMode;
            video_webView.Settings.DomStorageEnabled = true;
            video_webView.Settings.AllowContentAccess=true;
            video_webView.Settings.AllowUniversalAccessFromFileURLs=false;
            video_webView.Settings.DatabaseEnabled=true;

            mainPlayAlgorithum();
            SetContentView(video_webView);
        }

       
        private void mainPlayAlgorithum() {
            // These are the pixel sizes for the current orientation. For a 1920x1080 landscape
            // screen the query ends "&ScreenHeight=1080&ScreenWidth=1920".
            Android.Util.DisplayMetrics dm = Resources.DisplayMetrics;
            float screenHeight = dm.HeightPixels;
            float screenWidth = dm.WidthPixels;

            Bundle data = Intent.Extras;

            // EscapeDataString percent-encodes the video address, so its own '?' and '&' cannot
            // split the outer query. A missing "videoUrl" extra sends an empty value.
            string url = "https://www.lordato.example/android/videoplayer_Android.aspx?" +
                   "VideoUrl=" + System.Uri.EscapeDataString(data.GetString("videoUrl") ?? string.Empty);

            // Exactly one of ShowAd=No or ShowAd=Yes is appended, depending on the shared flag.
            if (App.turnOfAds)
            {
                url = url + "&ShowAd=No";
            }
            else
            {
                url = url + "&ShowAd=Yes";
            }

            url = url + "&ScreenHeight=" + screenHeight.ToString();
            url = url + "&ScreenWidth=" + screenWidth.ToString();
            video_webView.LoadUrl(url);
        }

        public override void OnBackPressed()
        {
            // Swaps out the player page before the activity closes. Clearing turnOfAds makes the
            // next playback request ads unless something sets the flag again.
            video_webView.LoadUrl("https://www.lordato.example/windows/blackPage.html");
            App.turnOfAds = false;

            Finish();
        }

        public class MyWebViewClient : WebViewClient
        {
            /// <summary>
            /// Used only to start the external viewer activity.
            /// </summary>
            private Context context;

            public MyWebViewClient(Context context)
            {
                this.context = context;
            }

            [Obsolete]
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {

                // Every tapped link leaves the app: addresses containing "lordato" open the
                // site's home page in the browser, all others open as tapped. Returning true keeps
                // the player page itself from ever navigating away.
                var intent = new Intent(Intent.ActionView);
                if (url.Contains("lordato"))
                {
                    intent.SetData(Android.Net.Uri.Parse("https://www.lordato.example"));
                }
                else
                {
                    intent.SetData(Android.Net.Uri.Parse(url));
                }

                // StartActivity throws when no app handles the intent. The empty catch then drops
                // the link without any message.
                try
                {
                    context.StartActivity(intent);
                }
                catch
                {
                }
                return true;
            }

            /// <summary>
            /// This is the request-based overload used on newer Android versions. Its logic mirrors
            /// the string overload, so a change to one should be made in both.
            /// </summary>
            public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
            {
                var url = request.Url.ToString();

                var intent = new Intent(Intent.ActionView);
                if (url.Contains("lordato"))
                {
                    intent.SetData(Android.Net.Uri.Parse("https://www.lordato.example"));
                }
                else
                {
                    intent.SetData(Android.Net.Uri.Parse(url));
                }

                try
                {
                    context.StartActivity(intent);
                }
                catch
                {
                }
                return true;
            }

        }
    }
}
