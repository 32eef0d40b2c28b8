/*
 * Checks the buttons the start screen builds from myClass. With three characters, the screen shows
 * the two contact buttons and then the character names. With characterCount set to 1, the episodes
 * appear directly.
 */
using System.Linq;
using Android;
using Xunit;

namespace content.Tests
{
    public class ListTests
    {
        private static string[] Screen() => Launcher.Buttons().Select(b => b.Text).ToArray();

        [Fact]
        public void CharactersEpisodesFollowTheEarlierCharactersAndBackReturns()
        {
            Launcher.Launch();

            // Button 4 is Fox. Its episodes come after Bunny's three, so they are names 4 and 5,
            // shown as 1 and 2.
            Launcher.Command("4");
            Assert.Equal(new[] { "1. The Long Walk", "2. A New Friend" }, Screen());

            Launcher.Command("back");
            Assert.Equal(new[] { langClass.emailSupport, langClass.webSiteMoreApps, "Bunny", "Fox", "Owl" }, Screen());
        }

        [Fact]
        public void BlankEpisodeNameIsLeftOut()
        {
            Launcher.Launch();
            // Name 4 is Fox's first episode. Blanking it drops its button, but the next episode
            // keeps number 2.
            App.appEpisodesNames[4] = "";

            Launcher.Command("4");

            Assert.Equal(new[] { "2. A New Friend" }, Screen());
        }

        [Fact]
        public void OneListShowsEmailWebsiteAndTheEpisodes()
        {
            myClass.characterCount = 1;
            try
            {
                Launcher.Launch();

                Assert.Equal(new[] { langClass.emailSupport, langClass.webSiteMoreApps, "1. The Carrot Patch", "2. Hide and Seek", "3. Rainy Day" },
                    Screen());
            }
            finally
            {
                // characterCount is static, so it is put back for the tests that expect three
                // characters.
                myClass.characterCount = 3;
            }
        }
    }
}
