/*
 * Backs the language picker for one side of the Dashboard: a recent list built from stored codes,
 * a full list filtered by search text, and a select command. Selecting moves the language's code
 * to the front of the stored recent codes, trims the list to RecentCount and saves. It then sends
 * the language under the message name the caller supplied and closes the popup. Only that message
 * name decides which side receives the language.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Translation.Data.Service.ServiceLayer.Interfaces;
using Translation.Models;
using Translation.Models.Languages;
using Xamarin.Forms;

namespace Translation.ViewModels
{
    /// <summary>
    /// Changes one of the Dashboard's two languages: the recently chosen ones first, then all,
    /// searched by name.
    /// </summary>
    public class LanguagesViewModel : BaseViewModel
    {
        public const int RecentCount = 3;

        /// <summary>
        /// Loaded once per view model. Searching assigns either this list or a new filtered list,
        /// and never changes this one.
        /// </summary>
        private readonly List<Language> allLanguages = LanguageCatalog.LoadLanguages();
        private List<Language> languages;
        private string languageSearchText;

        /// <param name="selectedMessage">The message that carries the chosen language to the side it is for.</param>
        public LanguagesViewModel(IDataService dataService, string selectedMessage)
        {
            languages = allLanguages;
            // Built once from the stored codes and keeps their order. Codes the catalog does not
            // hold are dropped.
            RecentLanguages = dataService.Data.RecentLanguages
                .Select(code => allLanguages.FirstOrDefault(l => l.Code == code)).Where(l => l != null).ToList();
            SelectLanguageCommand = new Command<Language>(async language =>
            {
                var recent = dataService.Data.RecentLanguages;
                // Remove then Insert keeps each code once. With [fr, de, es], choosing de gives
                // [de, fr, es]. Choosing it gives [it, fr, de, es], which the next step trims to
                // [it, fr, de].
                recent.Remove(language.Code);
                recent.Insert(0, language.Code);
                if (recent.Count > RecentCount)
                    recent.RemoveRange(RecentCount, recent.Count - RecentCount);
                dataService.Save();
                MessagingCenter.Send(this, selectedMessage, language);
                await PopupNavigation.Instance.PopAsync();
            });
            CloseLanguagesPopupCommand = new Command(async () => await PopupNavigation.Instance.PopAsync());
        }

        public List<Language> RecentLanguages { get; }

        public List<Language> Languages
        {
            get => languages;
            set => SetProperty(ref languages, value);
        }

        public string LanguageSearchText
        {
            get => languageSearchText;
            set
            {
                SetProperty(ref languageSearchText, value);
                // A blank or whitespace search shows the whole list. Otherwise a language stays if
                // any of its four names passes LanguageCatalog.NameHolds.
                Languages = string.IsNullOrWhiteSpace(value)
                    ? allLanguages
                    : allLanguages.Where(l => new[] { l.DisplayName, l.EnglishName, l.CountryName, l.CountryNativeName }
                        .Any(name => LanguageCatalog.NameHolds(name, value))).ToList();
            }
        }

        public ICommand SelectLanguageCommand { get; }
        public ICommand CloseLanguagesPopupCommand { get; }
    }
}
