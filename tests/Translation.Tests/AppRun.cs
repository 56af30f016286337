using System;
using System.IO;
using Host;
using Translation.Data.Service.ServiceLayer.Interfaces;
using Translation.Models;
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

        /// <summary>Draws the screen, then taps the first element whose text holds the given words.</summary>
        public void Tap(string words, string command = "tap") => Phone.Do($"{command} {Number(words)}");

        public int Number(string words)
        {
            foreach (var line in Screen.Split('\n'))
            {
                var end = line.IndexOf(']');
                if (line.StartsWith("[") && line.Contains(words))
                    return int.Parse(line.Substring(1, end - 1));
            }
            throw new InvalidOperationException($"nothing to touch holds \"{words}\" on:\n{Screen}");
        }

        public void Dispose() => Directory.Delete(Folder, true);
    }
}
