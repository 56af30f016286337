/*
 * Drives the dashboard through AppRun the way a user would: each test builds a phone on its own
 * data folder, taps or speaks, and then checks the text screen, the view model and the saved
 * store. Converse leaves Alice signed in with English and French remembered and one line said in
 * each, so most tests start from one session holding two transcriptions. Calling run.Start again
 * keeps the folder, which is how the tests check that transcriptions, zoom and sessions survive a
 * restart.
 */
using System;
using System.Linq;
using Translation.CustomControls;
using Translation.ViewModels;
using Translation.Views.Components.ChatComponents;
using Translation.Views.Components.DashboardComponents;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Translation.Tests
{
    public class DashboardTests
    {
        /// <summary>
        /// The translation shown is the original prefixed with its target code, so "Good morning"
        /// becomes "[fr-FR] Good morning", and each bubble carries the neutral emoji.
        /// </summary>
        [Fact]
        public void EachUtteranceBecomesAStoredBubbleOfItsSpeakerWithItsTranslation()
        {
            using var run = new AppRun();
            run.Converse();

            Assert.Contains("<neutral.png> Speaker 1", run.Screen);
            Assert.Contains("Original: Good morning Translated: [fr-FR] Good morning", run.Screen);
            Assert.Contains("Original: Bonjour Translated: [en-US] Bonjour <neutral.png>", run.Screen);
            // The list's template selector must give Speaker1 for the English line and Speaker2
            // for the French one.
            var list = run.DashboardView.FindByName<ZoomListView>("listview");
            var templates = run.Dashboard.Transcriptions.Select(t => ((DataTemplateSelector)list.ItemTemplate).SelectTemplate(t, list).CreateContent().GetType());
            Assert.Equal(new[] { typeof(Speaker1), typeof(Speaker2) }, templates);

            // A line said after Stop must not be stored, so the restarted app still finds a single
            // session with exactly the two earlier lines, reloaded onto the dashboard.
            run.Tap("Stop");
            run.Phone.Do("say en-US Not heard");
            run.Start();
            var session = Assert.Single(run.Store.Data.Sessions);
            Assert.Equal(new[] { "Good morning", "Bonjour" }, session.Transcriptions.Select(t => t.OriginalText));
            Assert.Equal(2, run.Dashboard.Transcriptions.Count);
        }

        /// <summary>
        /// de-DE is neither side's language, so no bubble appears and the session keeps its two
        /// transcriptions.
        /// </summary>
        [Fact]
        public void SpeechInNeitherLanguageIsIgnored()
        {
            using var run = new AppRun();
            run.Converse();
            run.Phone.Do("say de-DE Guten Tag");
            Assert.DoesNotContain("Guten Tag", run.Screen);
            Assert.Equal(2, run.Store.Data.Sessions.Single().Transcriptions.Count);
        }

        /// <summary>
        /// The cases pin both edges: 0.6 is already happy and 0.4 already sad, while 0.59 and 0.41,
        /// just inside, stay neutral.
        /// </summary>
        [Theory]
        [InlineData(0.6, "happy.png")]
        [InlineData(0.59, "neutral.png")]
        [InlineData(0.41, "neutral.png")]
        [InlineData(0.4, "sad.png")]
        public void SentimentScoresPickTheEmoji(double score, string emoji) =>
            Assert.Equal(emoji, DashboardViewModel.SentimentEmoji(score));

        [Fact]
        public void ZoomStepsWithinBoundsAndIsKept()
        {
            using var run = new AppRun();
            run.StartSignedIn();
            var resources = Application.Current.Resources;
            Assert.Equal(15.0, resources["TranscriptionsFontSize"]);
            // One [+] tap moves the font from 15 to 17, a step of two. Twenty taps each way are
            // taken as enough to reach the maximum and then the minimum, where further taps change
            // nothing.
            run.Tap("[+]");
            Assert.Equal(17.0, resources["TranscriptionsFontSize"]);
            Assert.Equal(15.0, resources["TranscriptionsMetadataFontSize"]);
            for (var i = 0; i < 20; i++)
                run.Tap("[+]");
            Assert.Equal(FontSizeViewViewModel.MaximumFontSize, resources["TranscriptionsFontSize"]);
            for (var i = 0; i < 20; i++)
                run.Tap("[-]");
            Assert.Equal(FontSizeViewViewModel.MinimumFontSize, resources["TranscriptionsFontSize"]);

            var list = run.DashboardView.FindByName<ZoomListView>("listview");
            var pinch = list.GestureRecognizers.OfType<PinchGestureRecognizer>().Single();
            // A pinch with scale 1.5 counts as one zoom-in step, so from the minimum the size
            // rises by exactly Step.
            pinch.SendPinchStarted(list, Point.Zero);
            pinch.SendPinch(list, 1.5, Point.Zero);
            pinch.SendPinchEnded(list);
            Assert.Equal(FontSizeViewViewModel.MinimumFontSize + FontSizeViewViewModel.Step, resources["TranscriptionsFontSize"]);

            // The zoomed size must still be in the resources after a restart.
            run.Start();
            Assert.Equal(FontSizeViewViewModel.MinimumFontSize + FontSizeViewViewModel.Step, Application.Current.Resources["TranscriptionsFontSize"]);
        }

        [Fact]
        public void LongPressCopiesOriginalAndTranslation()
        {
            using var run = new AppRun();
            run.Converse();
            // hold is a long press; Copy puts the original, a newline and then the translation on
            // the clipboard, and the menu closes back to the dashboard.
            run.Tap("Original: Bonjour", "hold");
            run.Tap("Copy");
            Assert.Equal($"Bonjour{Environment.NewLine}[en-US] Bonjour", Clipboard.GetTextAsync().Result);
            Assert.Contains("=== Dashboard ===", run.Screen);
        }

        [Fact]
        public void SilenceCountsDownContinueKeepsTheSessionAndZeroStopsIt()
        {
            using var run = new AppRun();
            run.StartSignedIn();
            // Short times keep the test fast: 0.6 s without speech passes the 0.3 s silence limit
            // and opens the AudioNotDetected page with 2 seconds left.
            run.Dashboard.SilenceTime = TimeSpan.FromSeconds(0.3);
            run.Dashboard.CountdownTime = TimeSpan.FromSeconds(2);
            run.Tap("Start");
            run.Phone.Do("wait 0.6");
            Assert.IsType<AudioNotDetected>(run.Phone.ShownPage);
            Assert.Contains("The Session will end in:\n2", run.Screen.Replace("\r", ""));

            // Continue returns to a running session, with Stop at element 9, and the silence timer
            // starts over, so another 0.6 s brings the page back.
            run.Tap("Continue Session");
            Assert.Contains("[9] Stop", run.Screen);
            run.Phone.Do("wait 0.6");
            Assert.IsType<AudioNotDetected>(run.Phone.ShownPage);
            // Waiting 2.5 s outlasts the 2 s countdown, which stops translating and turns the
            // button back to Start.
            run.Phone.Do("wait 2.5");
            Assert.Contains("[9] Start", run.Screen);
            Assert.False(run.Dashboard.IsTranslating);
        }
    }
}
