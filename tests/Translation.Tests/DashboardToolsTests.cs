/*
 * Covers the dashboard's tools: changing a speaker's language, language search, the transcript
 * filter with its two date pickers, copying and exporting every listed line, and the immersive
 * reader. TwoSessions builds a shared history: it ends the English and French session, backdates
 * it three days in the store and restarts, then switches speaker 2 to Italian and starts a second
 * session with one Italian line. PickEndDate reaches the end picker by its number, because Enter
 * would hit the first element holding "date:", which is the start picker.
 */
using System;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Translation.Views.Pages.ImmersiveReader;
using Xamarin.Essentials;
using Xunit;

namespace Translation.Tests
{
    public class DashboardToolsTests
    {
        /// <summary>Session 1 (English and French) three days ago, session 2 (English and Italian) today.</summary>
        private static AppRun TwoSessions()
        {
            var run = new AppRun();
            run.Converse();
            run.Tap("Stop");
            // The change is saved and the app restarted so the dashboard is built from the
            // backdated session.
            run.Store.Data.Sessions[0].StartTime = DateTime.Today.AddDays(-3);
            run.Store.Save();
            run.Start();
            run.Tap("Speaker 2: French");
            run.Tap("Italiano (Italian) Italia (Italy)");
            run.Tap("Start");
            run.Phone.Do("say it-IT Ciao");
            // The caller owns the returned run and disposes it with using.
            return run;
        }

        /// <summary>The filter's second date picker, the end date.</summary>
        private static void PickEndDate(AppRun run, string date)
        {
            // Checks that element 2 is a date picker before setting it, so a changed screen layout
            // fails here instead of setting the wrong element.
            Assert.Contains("[2] date:", run.Screen);
            run.Phone.Do($"date 2 {date}");
        }

        [Fact]
        public void ChangingALanguageSetsThatSideKeepsTheSessionAndRemembersIt()
        {
            using var run = new AppRun();
            run.Converse();
            run.Tap("Speaker 2: French");
            run.Tap("Italiano (Italian) Italia (Italy)");
            Assert.Contains("Speaker 2: Italian", run.Screen);
            // Changing speaker 2 mid-session keeps the same session, so Ciao becomes its third
            // transcription, translated into English.
            run.Phone.Do("say it-IT Ciao");
            Assert.Contains("Original: Ciao Translated: [en-US] Ciao", run.Screen);
            Assert.Equal(3, run.Store.Data.Sessions.Single().Transcriptions.Count);

            // Speaker 1 goes to German and then to Italian; the recent list holds the latest
            // first, and Italian, picked twice in all, appears only once.
            run.Tap("Speaker 1: English");
            run.Tap("Deutsch (German) Deutschland (Germany)");
            run.Tap("Speaker 1: German");
            run.Tap("Italiano (Italian) Italia (Italy)");
            Assert.Equal(new[] { "it-IT", "de-DE" }, run.Store.Data.RecentLanguages);
            // Reopening the picker must list the recent Italian above German; [x] closes it.
            run.Tap("Speaker 1: Italian");
            var screen = run.Screen;
            Assert.True(screen.IndexOf("Italiano (Italian) Italia") < screen.IndexOf("Deutsch (German) Deutschland"));
            run.Tap("[x]");
            Assert.Contains("=== Dashboard ===", run.Screen);
        }

        /// <summary>
        /// Each text must match a language's own or English name, or its country, in any case; the
        /// count is the number of listed lines carrying an image.
        /// </summary>
        [Theory]
        [InlineData("GERMAN", 2)]
        [InlineData("schweiz", 3)]
        [InlineData("Fran", 3)]
        public void LanguageSearchMatchesEitherNameOrTheCountryInAnyCase(string text, int found)
        {
            using var run = new AppRun();
            run.StartSignedIn();
            run.Tap("Speaker 2: French");
            run.Enter("(Search)", text);
            Assert.Equal(found, run.Screen.Split('\n').Count(line => line.Contains(".png>")));
        }

        [Fact]
        public void FilterByDaysAndTextThenClearShowsAll()
        {
            using var run = TwoSessions();
            run.Tap("Filter");
            // "SESSION 1" matches the first session's name in another case, leaving only its two
            // lines.
            run.Enter("(e.g French)", "SESSION 1");
            run.Tap("Apply");
            Assert.Equal(new[] { "Good morning", "Bonjour" }, run.Dashboard.Transcriptions.Select(t => t.OriginalText));

            run.Tap("Filter");
            run.Tap("Clear");
            Assert.Equal(3, run.Dashboard.Transcriptions.Count);

            run.Tap("Filter");
            // The date command sets the first picker, the start date, to today, so only the second
            // session's Ciao is left.
            run.Enter("date:", $"{DateTime.Today:yyyy-MM-dd}", "date");
            run.Tap("Apply");
            Assert.Equal("Ciao", run.Dashboard.Transcriptions.Single().OriginalText);

            run.Tap("Filter");
            run.Tap("Clear");
            run.Tap("Filter");
            // The text also matches language names: "italian" finds only the session that used
            // Italian.
            run.Enter("(e.g French)", "italian");
            run.Tap("Apply");
            Assert.Equal("Ciao", run.Dashboard.Transcriptions.Single().OriginalText);
        }

        [Fact]
        public void EachDatePickerIsBoundedByTheOtherTheFirstSessionAndToday()
        {
            using var run = TwoSessions();
            run.Tap("Filter");
            var first = DateTime.Today.AddDays(-3);
            // At first the start picker holds the first session's day and ranges from that day to
            // today.
            Assert.Contains($"date: {first:yyyy-MM-dd} ({first:yyyy-MM-dd} to {DateTime.Today:yyyy-MM-dd})", run.Screen);
            // Setting the end date to the next day lowers the start picker's upper bound to it.
            PickEndDate(run, $"{first.AddDays(1):yyyy-MM-dd}");
            Assert.Contains($"date: {first:yyyy-MM-dd} ({first:yyyy-MM-dd} to {first.AddDays(1):yyyy-MM-dd})", run.Screen);
            run.Enter("date:", $"{first.AddDays(1):yyyy-MM-dd}", "date");
            // With the start moved to that day, an end date before it is raised to the start, and
            // the end picker then ranges from the start to today.
            PickEndDate(run, $"{first:yyyy-MM-dd}");
            Assert.Contains($"date: {first.AddDays(1):yyyy-MM-dd} ({first.AddDays(1):yyyy-MM-dd} to {DateTime.Today:yyyy-MM-dd})", run.Screen);
            // An end date past today is held at today.
            PickEndDate(run, $"{DateTime.Today.AddDays(5):yyyy-MM-dd}");
            Assert.Contains($"date: {DateTime.Today:yyyy-MM-dd} ({first.AddDays(1):yyyy-MM-dd} to {DateTime.Today:yyyy-MM-dd})", run.Screen);
        }

        [Fact]
        public void CopyAllAndExportToExcelHoldEveryListedLine()
        {
            using var run = new AppRun();
            run.StartSignedIn();
            // With nothing transcribed, the export menu offers neither action; back closes it.
            run.Tap("Export");
            Assert.DoesNotContain("Copy All", run.Screen);
            Assert.DoesNotContain("Export to Excel", run.Screen);
            run.Phone.Do("back");

            run.Talk();
            run.Tap("Export");
            run.Tap("Copy All");
            // Copy All writes one line per transcription, ending with the speaker, the original
            // and the translation joined by a bar; what comes before that is not checked.
            var lines = Clipboard.GetTextAsync().Result.Split(Environment.NewLine);
            Assert.Equal(2, lines.Length);
            Assert.EndsWith("Speaker 1: Good morning | [fr-FR] Good morning", lines[0]);
            Assert.EndsWith("Speaker 2: Bonjour | [en-US] Bonjour", lines[1]);

            run.Tap("Export");
            run.Tap("Export to Excel");
            Assert.Contains("=== Dashboard ===", run.Screen);
            // The workbook is the only .xlsx in the cache folder: its first row holds five
            // headings and each further row one line, with the varying date column left out of the
            // check.
            using var workbook = new XLWorkbook(Directory.GetFiles(FileSystem.CacheDirectory, "*.xlsx").Single());
            var rows = workbook.Worksheet(1).RowsUsed().Select(row => row.Cells(1, 5).Select(cell => cell.GetString()).ToArray()).ToList();
            Assert.Equal(new[] { "Date and time", "Session", "Person", "Original", "Translation" }, rows[0]);
            Assert.Equal(new[] { "Session 1", "Speaker 2", "Bonjour", "[en-US] Bonjour" }, rows[2].Skip(1));
            Assert.Equal(3, rows.Count);
        }

        [Fact]
        public void ImmersiveReaderShowsTheLatestSessionsTranslations()
        {
            using var run = new AppRun();
            run.StartSignedIn();
            run.Tap("Immersive Reader");
            // With no session yet, the reader shows a placeholder page.
            Assert.Contains("[web page] Nothing to read yet", run.Screen);
            run.Tap("[x]");

            run.Talk();
            run.Tap("Immersive Reader");
            Assert.IsType<ImmersiveReader>(run.Phone.ShownPage);
            // With a session, it shows the latest session's name and then each translation in
            // order.
            Assert.Contains("[web page] Session 1 [fr-FR] Good morning [en-US] Bonjour", run.Screen);
            run.Tap("[x]");
            Assert.Contains("=== Dashboard ===", run.Screen);
        }
    }
}
