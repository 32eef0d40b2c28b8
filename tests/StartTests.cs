/*
 * Checks the program's start-up in two ways: in this process through Launcher, reading the
 * buttons, the layout colour and the AppCenter state, and in a separate mono process per language,
 * reading its printed screen. Parallel test runs are turned off, so the in-process launch is not
 * run alongside other tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Android;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace content.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsEmailWebsiteAndCharactersAndStartsAppCenter()
        {
            Launcher.Launch();

            // Sequence equality also checks the order: the two link buttons come before the
            // characters.
            Assert.Equal(new[] { langClass.emailSupport, langClass.webSiteMoreApps, "Bunny", "Fox", "Owl" },
                Launcher.Buttons().Select(b => b.Text));
            Assert.Equal(Android.Graphics.Color.Gray, Launcher.Top.FindViewById<Android.Widget.RelativeLayout>(Resource.Id.buttonLayout).BackgroundColor);
            Assert.Equal(myClass.appCenterId, AppCenter.AppSecret);
            // The services must appear in this order.
            Assert.Equal(new[] { "Analytics", "Crashes" }, AppCenter.Services.Select(s => s.Name));
            Assert.Equal("SDK: 30", Analytics.Events.Last());
        }

        // The device's language is read once a process, so each runs the program on its own.
        [Theory]
        [InlineData("ru_RU.UTF-8", "[1] Поддержка по электронной почте")]
        [InlineData("is_IS.UTF-8", "[1] Email Support")]
        [InlineData("ta_LK.UTF-8", "[1] மின்னஞ்சல் ஆதரவு")]  // the language, not Sri Lanka's Sinhala
        [InlineData("en_NZ.UTF-8", "[1] Email Support")]  // English, not New Zealand's Maori
        public void TextsComeInTheDevicesLanguageElseEnglish(string lang, string firstButton)
        {
            var start = new ProcessStartInfo("mono", "content.exe")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            // Only the child process sees this LANG.
            start.EnvironmentVariables["LANG"] = lang;
            using (Process program = Process.Start(start))
            {
                // Closing input means any read by the program meets end-of-input instead of
                // waiting.
                program.StandardInput.Close();
                // Reading all output before waiting keeps a full output pipe from blocking the
                // child.
                string screen = program.StandardOutput.ReadToEnd();
                program.WaitForExit();

                // The newline makes the match stop at the end of the line.
                Assert.Contains(firstButton + "\n", screen);
            }
        }
    }
}
