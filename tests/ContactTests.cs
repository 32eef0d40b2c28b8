/*
 * Tests the two contact buttons of the start screen through Launcher commands. Button 1 opens a
 * confirm dialog, and only "yes" hands an email intent to another app. Button 2 hands on a view
 * intent for the media host.
 */
using Android;
using Android.Content;
using Xunit;

namespace content.Tests
{
    public class ContactTests
    {
        [Fact]
        public void EmailSupportAsksAndYesSendsToTheDeveloper()
        {
            // Launch clears the activities, the handed-on intents and the dialog, so earlier tests
            // leave nothing behind.
            Launcher.Launch();
            Launcher.Command("1");
            Assert.Equal(langClass.sendEmail, Launcher.Dialog.Title);
            Assert.Equal(langClass.areYouSureSendEmail, Launcher.Dialog.Message);

            Launcher.Command("yes");

            Intent email = Assert.Single(Launcher.HandedOn);
            Assert.Equal(Intent.ActionSend, email.Action);
            // The recipient is stored as a string array, so it is compared with a one-element
            // array rather than a string.
            Assert.Equal(new[] { App.devEmailAddress }, email.Extras.Get(Intent.ExtraEmail));
            Assert.Equal("Android: " + myClass.appName, email.Extras.GetString(Intent.ExtraSubject));
            Assert.Equal("message/rfc822", email.Type);
            Assert.Null(Launcher.Dialog);
        }

        [Fact]
        public void EmailSupportNoSendsNothing()
        {
            Launcher.Launch();
            Launcher.Command("1");

            Launcher.Command("no");

            Assert.Empty(Launcher.HandedOn);
            Assert.Null(Launcher.Dialog);
        }

        [Fact]
        public void WebsiteOpensTheMediaHost()
        {
            Launcher.Launch();

            Launcher.Command("2");

            Intent site = Assert.Single(Launcher.HandedOn);
            Assert.Equal(Intent.ActionView, site.Action);
            Assert.Equal("https://www.mediahost.example", site.Data.ToString());
        }
    }
}
