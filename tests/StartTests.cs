using System.Linq;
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

            Assert.Equal(new[] { langClass.emailSupport, langClass.webSiteMoreApps, "Bunny", "Fox", "Owl" },
                Launcher.Buttons().Select(b => b.Text));
            Assert.Equal(myClass.appCenterId, AppCenter.AppSecret);
            Assert.Equal(new[] { "Analytics", "Crashes" }, AppCenter.Services.Select(s => s.Name));
            Assert.Equal("SDK: 30", Analytics.Events.Last());
        }
    }
}
