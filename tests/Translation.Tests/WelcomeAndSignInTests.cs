using Translation.Views.Pages.Auth;
using Xamarin.Forms;
using Xunit;

namespace Translation.Tests
{
    public class WelcomeAndSignInTests
    {
        [Fact]
        public void NextThroughTheSlidesReachesLoginAndTheWelcomeIsNotShownAgain()
        {
            using var run = new AppRun();
            run.Start();
            run.Phone.Do("wait 1.5");
            Assert.Contains("(slide 2 of 3)", run.Screen);
            run.Phone.Do("wait 1.5");
            Assert.Contains("(slide 1 of 3)", run.Screen);

            run.Tap("Next");
            run.Tap("Next");
            Assert.Contains("(slide 3 of 3)", run.Screen);
            Assert.DoesNotContain("Skip", run.Screen);
            run.Tap("Get Started");
            Assert.IsType<LoginPage>(run.Phone.ShownPage);

            Assert.IsType<LoginPage>(run.Start().ShownPage);
        }

        [Fact]
        public void SkipAlsoRemembersTheWelcome()
        {
            using var run = new AppRun();
            run.Start();
            run.Tap("Skip");
            Assert.IsType<LoginPage>(run.Phone.ShownPage);
            Assert.True(run.Store.Data.WelcomeSeen);
        }

        [Fact]
        public void SignInOpensTheMainPageAndCancellingKeepsTheLoginPage()
        {
            using var run = new AppRun();
            run.Start();
            run.Tap("Skip");

            run.Tap("Login");
            Assert.Contains("Sign in was cancelled.", run.Screen);
            run.Tap("OK");
            Assert.IsType<LoginPage>(run.Phone.ShownPage);
            Assert.Null(run.Store.Data.Account);

            run.Phone.Input.Add("Alice");
            run.Tap("Login");
            Assert.IsType<TabbedPage>(Application.Current.MainPage);
            Assert.Equal("Alice", run.Store.Data.Account.Name);
        }
    }
}
