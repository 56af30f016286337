/*
 * Checks that a first start shows the welcome and that a signed-in start shows three tabs, with
 * Dashboard selected.
 */
using System.Linq;
using Translation.Views.Pages.Auth;
using Xamarin.Forms;
using Xunit;

namespace Translation.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartShowsWelcomeAndSignedInStartShowsMainPage()
        {
            using var run = new AppRun();
            Assert.IsType<WelcomeScreen>(run.Start().ShownPage);

            run.StartSignedIn();
            var tabs = Assert.IsType<TabbedPage>(Application.Current.MainPage);
            Assert.Equal(new[] { "Dashboard", "Settings", "Help" }, tabs.Children.Select(page => page.Title));
            Assert.Contains("Tabs: <1 Dashboard>  2 Settings  3 Help", run.Screen);
        }
    }
}
