/*
 * Starts an HttpListener on a free loopback port and points myClass.mediaHost at it before
 * launching, so the app's fetches get the test's own texts. Each path in the served dictionary
 * answers 200 with its text, and any other path answers 404. The tests cover the YouTube episode
 * list, a host that does not answer, and the update list, which is compared with the versionCode
 * in the manifest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Android;
using Android.Content;
using Xunit;

namespace content.Tests
{
    // Jobs that fetch from the media host, served here on 127.0.0.1 by the test itself.
    public class MediaHostTests : IDisposable
    {
        /// <summary>
        /// Captured when each test's instance is built, so Dispose can put back the static host
        /// that other tests read.
        /// </summary>
        private readonly string savedHost = myClass.mediaHost;
        private readonly int port = FreePort();
        private HttpListener listener;

        /// <summary>
        /// xUnit builds a new instance for each test and disposes it after that test. The static
        /// settings therefore return to their defaults (normal app, three characters) before the
        /// next test.
        /// </summary>
        public void Dispose()
        {
            listener?.Close();
            myClass.mediaHost = savedHost;
            myClass.youTube_Type_App = false;
            myClass.characterCount = 3;
        }

        /// <summary>
        /// Binding to port 0 lets the system choose a free port; the probe reads that port and
        /// releases it for the HttpListener.
        /// </summary>
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int free = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return free;
        }

        // Serves each path's text until the test ends; the app is pointed at it.
        private void Serve(Dictionary<string, string> files)
        {
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // GetContext blocks until a request arrives; the thread is marked background so it
            // does not keep the test process alive.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        // For an unlisted path, text stays null, which gives a 404 with an empty
                        // body.
                        files.TryGetValue(context.Request.Url.AbsolutePath, out string text);
                        context.Response.StatusCode = text == null ? 404 : 200;
                        byte[] body = Encoding.UTF8.GetBytes(text ?? "");
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                    // the listener was closed
                }
            }) { IsBackground = true }.Start();
        }

        private void StartYouTubeApp()
        {
            // Set before Launch because the app reads the host and the app type when it starts.
            myClass.mediaHost = "http://127.0.0.1:" + port;
            myClass.youTube_Type_App = true;
            myClass.characterCount = 1;
            Launcher.Launch();
        }

        [Fact]
        public void YouTubeListShowsTheServedNamesOldestFirst()
        {
            // The served names are newest first and should appear reversed and numbered from 1;
            // Skip(2) passes over the two contact buttons.
            Serve(new Dictionary<string, string> { ["/windows/YouTubeVideoList/AnimalTales/AnimalTales.txt"] = "Third\nSecond\nFirst" });

            StartYouTubeApp();

            Assert.Equal(new[] { "1. First", "2. Second", "3. Third" }, Launcher.Buttons().Skip(2).Select(b => b.Text));
        }

        [Fact]
        public void YouTubeListWithTheHostUnreachableAsksToConnect()
        {
            // Serve is not called, so nothing listens on the port and the fetch fails.
            StartYouTubeApp();

            Assert.Equal(new[] { "1. Error, Please conect to the internet, restart application." },
                Launcher.Buttons().Skip(2).Select(b => b.Text));
        }

        /// <summary>
        /// Writes this app's line with the manifest's versionCode plus versionOffset after an
        /// unrelated app's line, so the app must pick the line with its own name. For example, a
        /// versionCode of 5 and an offset of 1 serve 6.
        /// </summary>
        private void StartWithUpdateList(int versionOffset)
        {
            var device = new Context();
            int version = device.PackageManager.GetPackageInfo(device.PackageName, 0).VersionCode;
            Serve(new Dictionary<string, string>
            {
                ["/android/APK_SingleApps_Updates.txt"] = "OtherApp=999\n" + myClass.appName + "=" + (version + versionOffset) + "\n",
            });
            myClass.mediaHost = "http://127.0.0.1:" + port;
            Launcher.Launch();
        }

        [Fact]
        public void HigherVersionOffersTheUpdateAndDownloadHandsTheApkToTheBrowser()
        {
            // An offset of 1 makes the served version higher, so the update dialog opens; "yes"
            // leads to the instructions, and "no" there hands on the APK address.
            StartWithUpdateList(1);
            Assert.Equal(langClass.updateAvail, Launcher.Dialog.Title);

            Launcher.Command("yes");
            Assert.Equal(langClass.instructions, Launcher.Dialog.Title);
            Assert.Equal(langClass.instructionsBody, Launcher.Dialog.Message);

            Launcher.Command("no");
            Intent download = Assert.Single(Launcher.HandedOn);
            Assert.Equal(Intent.ActionView, download.Action);
            Assert.Equal(myClass.mediaHost + "/Android/SingleApps/" + myClass.apkLocation, download.Data.ToString());
        }

        [Fact]
        public void SameVersionOffersNothing()
        {
            // An offset of 0 gives the same version, so no dialog opens.
            StartWithUpdateList(0);

            Assert.Null(Launcher.Dialog);
        }
    }
}
