/*
 * Tests the update check at start, the Help tab's entries, sign-out and the dark theme switch.
 * Publish writes an update file into the run's folder and points AppRun at it, so the next Start
 * reads those versions; the installed version is 1.0.0, as the About test shows. Links and e-mails
 * are seen only as lines the app prints, so two tests redirect the console into a StringWriter and
 * restore it in finally, keeping later tests' output on the real console.
 */
using System;
using System.IO;
using Translation.ViewModels;
using Translation.Views.Components.Popups;
using Translation.Views.Pages.Auth;
using Xamarin.Forms;
using Xunit;

namespace Translation.Tests
{
    public class HelpSettingsUpdateTests
    {
        /// <summary>
        /// The file gives the latest and minimum versions, a release date and one release note; the
        /// date and note are what What's New shows.
        /// </summary>
        private static void Publish(AppRun run, string latest, string minimum)
        {
            run.UpdateFile = Path.Combine(run.Folder, "update.json");
            File.WriteAllText(run.UpdateFile, $"{{ \"LatestVersion\": \"{latest}\", \"MinimumVersion\": \"{minimum}\", \"ReleaseDate\": \"2026-11-02\", \"ReleaseNotes\": [ \"Faster translation\" ] }}");
        }

        [Fact]
        public void StartChecksTheInstalledVersionAgainstTheUpdateInformation()
        {
            using var run = new AppRun();
            var printed = new StringWriter();
            var console = Console.Out;
            Console.SetOut(printed);
            try
            {
                // A latest version equal to the installed one shows no popup, only the welcome.
                Publish(run, "1.0.0", "1.0.0");
                Assert.IsType<WelcomeScreen>(run.Start().ShownPage);

                // A newer latest version with the minimum still met gives a popup that Dismiss
                // closes.
                Publish(run, "1.1.0", "1.0.0");
                Assert.IsType<UpdatePopup>(run.Start().ShownPage);
                Assert.Contains("Update Available", run.Screen);
                run.Tap("Dismiss");
                Assert.IsType<WelcomeScreen>(run.Phone.ShownPage);

                // A minimum above the installed 1.0.0 forces the update: Update opens the store
                // link, and back does not leave the popup.
                Publish(run, "2.0.0", "1.0.1");
                Assert.IsType<ForcedUpdatePopup>(run.Start().ShownPage);
                run.Tap("Update");
                run.Phone.Do("back");
                Assert.IsType<ForcedUpdatePopup>(run.Phone.ShownPage);
                Assert.Contains($"[opens link] {AppSettings.StoreUrl}", printed.ToString());
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        /// <summary>
        /// Parts compare as numbers, so 1.9 is older than 1.10 although it sorts after it as text;
        /// equal versions and an empty one count as not older.
        /// </summary>
        [Theory]
        [InlineData("1.9", "1.10", true)]
        [InlineData("1.10", "1.9", false)]
        [InlineData("1.2.0", "1.2.0", false)]
        [InlineData("1.0.0", "", false)]
        public void VersionsCompareNumberByNumber(string installed, string version, bool older) =>
            Assert.Equal(older, UpdateViewModel.IsOlder(installed, version));

        [Fact]
        public void WhatsNewShowsTheReleaseNotesAndTheirDate()
        {
            using var run = new AppRun();
            Publish(run, "1.0.0", "1.0.0");
            run.StartSignedIn();
            run.Phone.Do("tab 3");
            run.Tap("What's New");
            // The release date is shown as month and year above the notes, and Dismiss returns to
            // the Help tab.
            Assert.Contains("November, 2026\nFaster translation", run.Screen.Replace("\r", ""));
            run.Tap("Dismiss");
            Assert.Contains("<3 Help>", run.Screen);
        }

        [Fact]
        public void HelpEntriesShowAboutOpenTheirLinksAndComposeFeedback()
        {
            using var run = new AppRun();
            var printed = new StringWriter();
            var console = Console.Out;
            Console.SetOut(printed);
            try
            {
                run.StartSignedIn();
                run.Phone.Do("tab 3");
                run.Tap("About");
                // About shows the app name with the version under it.
                Assert.Contains($"{Xamarin.Essentials.AppInfo.Name}\nVersion 1.0.0", run.Screen.Replace("\r", ""));
                run.Tap("OK");
                run.Tap("Terms of Use");
                run.Tap("Reseller Information");
                run.Tap("Send Feedback");
                var output = printed.ToString();
                Assert.Contains($"[opens link] {AppSettings.TermsOfUseUrl}", output);
                Assert.Contains($"[opens link] {AppSettings.ResellerInfoUrl}", output);
                Assert.Contains($"[composes e-mail] to {AppSettings.SupportEmail}", output);
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        [Fact]
        public void SignOutForgetsTheAccountAndShowsTheLoginPage()
        {
            using var run = new AppRun();
            run.StartSignedIn();
            run.Phone.Do("tab 3");
            // tab 3 shows the account name; after Sign Out the account is cleared from the store,
            // and a restart lands on the login page again.
            Assert.Contains("Alice has not agreed", run.Screen);
            run.Tap("Sign Out");
            Assert.IsType<LoginPage>(run.Phone.ShownPage);
            Assert.Null(run.Store.Data.Account);
            Assert.IsType<LoginPage>(run.Start().ShownPage);
        }

        [Fact]
        public void TheDarkThemeSwitchSwapsTheColoursAtOnceAndIsKept()
        {
            using var run = new AppRun();
            run.StartSignedIn();
            Assert.Equal(Color.White, Application.Current.Resources["PrimaryColor"]);
            run.Phone.Do("tab 2");
            // The switch on tab 2 changes the PrimaryColor resource and the shown page's
            // background at once, and after a restart the colours stay dark with the switch on.
            run.Tap("switch: off");
            Assert.Equal(Color.Black, Application.Current.Resources["PrimaryColor"]);
            Assert.Equal(Color.Black, ((TabbedPage)Application.Current.MainPage).CurrentPage.BackgroundColor);

            run.Start();
            Assert.Equal(Color.Black, Application.Current.Resources["PrimaryColor"]);
            run.Phone.Do("tab 2");
            Assert.Contains("switch: on", run.Screen);
        }
    }
}
