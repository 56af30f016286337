using System.Linq;
using Translation.Data.Service.ServiceLayer.Interfaces;
using Translation.Models;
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

            var data = DependencyService.Get<IDataService>();
            data.Data.WelcomeSeen = true;
            data.Data.Account = new Account { Name = "Alice" };
            data.Data.RememberSetup = true;
            data.Save();

            run.Start();
            var tabs = Assert.IsType<TabbedPage>(Application.Current.MainPage);
            Assert.Equal(new[] { "Dashboard", "Settings", "Help" }, tabs.Children.Select(page => page.Title));
            Assert.Contains("Tabs: <1 Dashboard>  2 Settings  3 Help", run.Screen);
        }
    }
}
