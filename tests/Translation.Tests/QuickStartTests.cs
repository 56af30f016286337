/*
 * Walks the QuickStart popup, which a signed-in start shows when the setup is not remembered: the
 * other person's country, then their language, a confirmation, a setup check and the start of
 * translation. The first test listens on MessagingCenter for the language pair the view model
 * sends when translation starts, and unsubscribes before its checks so the subscription does not
 * reach later tests. The others cover country search, clearing a picked language and detecting the
 * language from speech.
 */
using Translation.Models;
using Translation.ViewModels;
using Translation.Views.Components.Popups;
using Xamarin.Forms;
using Xunit;

namespace Translation.Tests
{
    public class QuickStartTests
    {
        /// <summary>
        /// The caller owns the returned run and disposes it with using.
        /// </summary>
        private static AppRun StartWithQuickStart()
        {
            var run = new AppRun();
            run.StartSignedIn(rememberSetup: false);
            Assert.IsType<QuickStart>(run.Phone.ShownPage);
            return run;
        }

        [Fact]
        public void CountryLanguageAndSetupStartTranslatingWithBothLanguages()
        {
            using var run = StartWithQuickStart();
            Language[] sent = null;
            MessagingCenter.Subscribe<QuickStartViewModel, Language[]>(this, QuickStartViewModel.StartTranslationMessage, (sender, pair) => sent = pair);

            run.Tap("Next");
            Assert.Contains("Ask the other person to tap their country.", run.Screen);
            run.Tap("Schweiz (Switzerland)");
            run.Tap("Next");
            Assert.Contains("Ask the other person to tap their language.", run.Screen);
            run.Tap("Français (French)");
            // Country and language combine into the code: French picked after Switzerland is asked
            // about as fr-CH.
            Assert.Contains("[fr-CH] Is this your language?", run.Screen);
            run.Tap("[ok]");
            Assert.Contains("Check your setup", run.Screen);
            Assert.Contains("English (English) United States", run.Screen);
            Assert.Contains("Français (French) Schweiz (Switzerland)", run.Screen);
            Assert.Contains("Built-in microphone", run.Screen);
            // [ ] is the unticked remember box; ticking it is why the setup is stored and a
            // restart goes straight to the dashboard.
            run.Tap("[ ]");
            run.Tap("Translate");
            MessagingCenter.Unsubscribe<QuickStartViewModel, Language[]>(this, QuickStartViewModel.StartTranslationMessage);

            Assert.Equal(new[] { "en-US", "fr-CH" }, new[] { sent[0].Code, sent[1].Code });
            Assert.Contains("[9] Stop", run.Screen);
            Assert.True(run.Store.Data.RememberSetup);
            Assert.Equal("fr-CH", run.Store.Data.LanguageTwo);
            Assert.Contains("Dashboard", run.Start().ShownPage.Title);
        }

        [Fact]
        public void SearchFindsCountriesByEitherNameInAnyCase()
        {
            using var run = StartWithQuickStart();
            // type takes the element number directly; DEUTSCH matches a native name in another
            // case, and germ matches an English one.
            run.Phone.Do($"type {run.Number("(Search)")} DEUTSCH");
            Assert.Contains("Deutschland (Germany)", run.Screen);
            Assert.DoesNotContain("France", run.Screen);
            run.Phone.Do($"type {run.Number("(Search)")} germ");
            Assert.Contains("Deutschland (Germany)", run.Screen);
            Assert.DoesNotContain("Schweiz", run.Screen);
        }

        [Fact]
        public void DeselectingClearsTheQuestionAndLeavesNothingToConfirm()
        {
            using var run = StartWithQuickStart();
            run.Tap("Canada (Canada)");
            run.Tap("Next");
            run.Tap("English (English)");
            // [x] clears the picked language, so the question goes away and [ok] leaves the
            // language step in place.
            run.Tap("[x]");
            Assert.DoesNotContain("Is this your language?", run.Screen);
            run.Tap("[ok]");
            Assert.Contains("Ask the other person to tap their language.", run.Screen);
        }

        [Fact]
        public void DetectLanguageTakesTheHeardLanguageAsLanguageTwo()
        {
            using var run = StartWithQuickStart();
            run.Tap("Detect Language");
            // Heard French fills the second language as French in France and jumps to the setup
            // check.
            run.Phone.Do("say fr-FR Bonjour");
            Assert.Contains("Check your setup", run.Screen);
            Assert.Contains("Français (French) France (France)", run.Screen);
            Assert.DoesNotContain("Detect Language", run.Screen);
        }
    }
}
