/*
 * Plays Owl's second episode by tapping button 5 (after the two contact buttons and two other
 * characters) and then episode 2. The tests check the intent extras given to playerPage and the
 * player address, which carries the escaped video URL, the ad switch and the screen size. They
 * also check that back blanks the page, clears turnOfAds and returns to App, and that links are
 * handed to the browser.
 */
using System;
using System.Linq;
using Android;
using Android.Content;
using Android.Webkit;
using Xunit;

namespace content.Tests
{
    public class PlayerTests
    {
        /// <summary>
        /// Owl's folder is built by setGeneralAppInfo, with the episode number as the file name.
        /// </summary>
        private const string Owl2 = "https://www.mediahost.example/videos/AnimalTales/Owl/2.mp4";

        private static WebView PlayOwl2()
        {
            Launcher.Launch();
            Launcher.Command("5");
            Launcher.Command("2");
            return Launcher.ShownWebView();
        }

        [Fact]
        public void EpisodePlaysInTheLordatoPlayerAtTheLandscapeSize()
        {
            WebView player = PlayOwl2();

            Assert.IsType<playerPage>(Launcher.Top);
            Assert.Equal(Owl2, Launcher.Top.Intent.Extras.GetString("videoUrl"));
            Assert.Equal("2", Launcher.Top.Intent.Extras.GetString("Episode"));
            // The height is 1080 and the width 2340 because the stub's Resources swaps the sides
            // for an activity held in landscape.
            Assert.Equal("https://www.lordato.example/android/videoplayer_Android.aspx?VideoUrl=" + Uri.EscapeDataString(Owl2)
                + "&ShowAd=Yes&ScreenHeight=1080&ScreenWidth=2340", player.Url);
        }

        [Fact]
        public void AdsTurnedOffShowNoAdsUntilThePlayerIsLeft()
        {
            App.turnOfAds = true;
            WebView player = PlayOwl2();
            Assert.Contains("&ShowAd=No&", player.Url);

            Launcher.Command("back");

            Assert.Equal("https://www.lordato.example/windows/blackPage.html", player.Url);
            Assert.False(App.turnOfAds);
            Assert.IsType<App>(Launcher.Top);
        }

        [Fact]
        public void LinksOpenInTheBrowserAndThePlayerStays()
        {
            WebView player = PlayOwl2();
            string page = player.Url;

            Launcher.Command("link https://www.lordato.example/more");
#pragma warning disable 612, 618
            Assert.True(player.Client.ShouldOverrideUrlLoading(player, "https://other.example/page"));
#pragma warning restore 612, 618

            // The tapped link is handed on as the site's root address, while the URL given to the
            // string overload is handed on unchanged.
            Assert.Equal(new[] { "https://www.lordato.example", "https://other.example/page" },
                Launcher.HandedOn.Select(i => i.Data.ToString()));
            Assert.All(Launcher.HandedOn, i => Assert.Equal(Intent.ActionView, i.Action));
            // The page is unchanged because the client returned true, so Launcher never called
            // LoadUrl.
            Assert.Equal(page, player.Url);
            Assert.IsType<playerPage>(Launcher.Top);
        }
    }
}
