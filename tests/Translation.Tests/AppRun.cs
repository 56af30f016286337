using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using Translation.Data.Service.ServiceLayer.Interfaces;
using Translation.Models;
using Translation.ViewModels;
using Translation.Views.Pages.Dashboard;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Translation.Tests
{
    /// <summary>
    /// Starts the app on the console phone with a data folder of its own, as a user would.
    /// </summary>
    public sealed class AppRun : IDisposable
    {
        public AppRun()
        {
            Folder = Path.Combine(Path.GetTempPath(), "translation-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
        }

        public string Folder { get; }

        public Phone Phone { get; private set; }

        public string UpdateFile { get; set; }

        /// <summary>Starts (or starts again) the app on the data kept so far.</summary>
        public Phone Start() => Phone = new Phone(Folder, UpdateFile);

        public string Screen => Phone.Screen();

        public IDataService Store => DependencyService.Get<IDataService>();

        /// <summary>Starts the app signed in as Alice; with a remembered setup, English to French.</summary>
        public Phone StartSignedIn(bool rememberSetup = true)
        {
            Start();
            Store.Data.WelcomeSeen = true;
            Store.Data.Account = new Account { Name = "Alice" };
            if (rememberSetup)
            {
                Store.Data.LanguageOne = "en-US";
                Store.Data.LanguageTwo = "fr-FR";
                Store.Data.RememberSetup = true;
            }
            Store.Save();
            return Start();
        }

        public DashboardViewModel Dashboard => (DashboardViewModel)DashboardView.BindingContext;

        public Dashboard DashboardView => (Dashboard)((ContentPage)((TabbedPage)Application.Current.MainPage).Children[0]).Content;

        /// <summary>Signed in with English and French remembered, talks.</summary>
        public void Converse()
        {
            StartSignedIn();
            Talk();
        }

        /// <summary>Starts translating and says one line in English and one in French.</summary>
        public void Talk()
        {
            Tap("Start");
            Phone.Do("say en-US Good morning");
            Phone.Do("say fr-FR Bonjour");
        }

        /// <summary>Draws the screen, then taps the first element whose text holds the given words.</summary>
        public void Tap(string words, string command = "tap") => Phone.Do($"{command} {Number(words)}");

        /// <summary>Draws the screen, then types or picks the value into the first element whose text holds the words.</summary>
        public void Enter(string words, string value, string command = "type") => Phone.Do($"{command} {Number(words)} {value}");

        /// <summary>The number of the element whose text is the given words, else the first that holds them.</summary>
        public int Number(string words)
        {
            var touchables = Regex.Matches(Screen, @"^\[(\d+)\] (.*?)\r?$", RegexOptions.Multiline)
                .Select(m => (Number: int.Parse(m.Groups[1].Value), Text: m.Groups[2].Value)).ToList();
            var found = touchables.FirstOrDefault(t => t.Text == words);
            if (found.Number == 0)
                found = touchables.FirstOrDefault(t => t.Text.Contains(words));
            if (found.Number == 0)
                throw new InvalidOperationException($"nothing to touch holds \"{words}\" on:\n{Screen}");
            return found.Number;
        }

        public void Dispose() => Directory.Delete(Folder, true);
    }
}
