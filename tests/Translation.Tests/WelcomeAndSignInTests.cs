/*
 * Covers the welcome slides, skipping them and signing in from the login page. After Get Started
 * or Skip the welcome is marked seen in the store, so a restart opens the login page. Sign-in
 * takes the name queued in run.Phone.Input, and with nothing queued it is cancelled.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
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
            var slides = new List<string>();
            // The slides turn on their own: fifteen samples 0.2 s apart must see slide 2 and end
            // back on slide 1, so they wrap around.
            for (var i = 0; i < 15; i++)
            {
                run.Phone.Do("wait 0.2");
                slides.Add(Regex.Match(run.Screen, @"slide \d").Value);
            }
            Assert.Contains("slide 2", slides);
            Assert.Equal("slide 1", slides.Last());

            // Two Next taps reach the last slide, where Skip is gone and Get Started leads to the
            // login page.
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
            // With no name queued, sign-in is cancelled, OK keeps the login page, and no account
            // is stored.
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
