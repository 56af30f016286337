/*
 * Drives a three-step Quick Start popup: a country grid, the chosen country's languages, and a
 * setup step showing both languages and the audio device. The steps are three views created once,
 * each bound to its own view model. SelectedView decides which one is shown, and the instruction
 * and visibility properties all derive from it. A language tapped on the second step and a
 * language detected from speech both go through ChooseLanguageTwo, which jumps to setup. Starting
 * saves both codes and the remember flag, closes the popup, and then sends both languages as a
 * message.
 */
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Translation.Data.Service.ServiceLayer.Interfaces;
using Translation.Models;
using Translation.Models.Languages;
using Translation.Services;
using Translation.Views.Components.QuickStartComponents;
using Xamarin.Forms;

namespace Translation.ViewModels
{
    /// <summary>
    /// Quick Start: the other person's country, then their language (or detect it from speech),
    /// then the setup that starts translating.
    /// </summary>
    public class QuickStartViewModel : BaseViewModel
    {
        public const string StartTranslationMessage = "StartTranslation";

        private readonly IDataService dataService;
        /// <summary>
        /// Also the search target: SearchText forwards every change to it.
        /// </summary>
        private readonly AutoDetectionFlagsViewModel flags = new AutoDetectionFlagsViewModel();
        /// <summary>
        /// Receives ChooseLanguageTwo as a callback, so tapping a language on that step sets
        /// LanguageTwo and moves to setup.
        /// </summary>
        private readonly AutoDetectionLanguagesViewModel languages;
        private readonly View flagsView;
        private readonly View languagesView;
        private readonly View setupView;
        /// <summary>
        /// Null until the constructor's last line sets it to the flags step.
        /// </summary>
        private View selectedView;
        private string searchText;
        private Language languageOne;
        private Language languageTwo;
        private bool rememberSetup;

        public QuickStartViewModel(IDataService dataService, ISpeechService speechService, ITranslationService translationService,
            ITextToSpeechService textToSpeechService, IAudioDeviceService audioDeviceService)
        {
            this.dataService = dataService;
            languages = new AutoDetectionLanguagesViewModel(translationService, textToSpeechService, ChooseLanguageTwo);
            // Side one starts from the stored code through FindOrDefault. Side two stays null
            // until a language is chosen or detected.
            languageOne = LanguageCatalog.FindOrDefault(dataService.Data.LanguageOne);
            rememberSetup = dataService.Data.RememberSetup;
            // Read once when the view model is built. Later device changes are not reflected.
            SelectedAudioDevice = audioDeviceService.GetSelectedDevice();

            BackCommand = new Command(() =>
            {
                // Back from setup returns to the languages step only when a country was passed
                // there. Setup reached by detection straight from the flags step, with no country,
                // goes back to the flags step, and so does Back from the languages step.
                if (SelectedView == setupView && languages.SelectedCountry != null)
                    SelectedView = languagesView;
                else
                    SelectedView = flagsView;
            });
            SkipCommand = new Command(async () => await PopupNavigation.Instance.PopAsync());
            NextCommand = new Command(() =>
            {
                // Does nothing until a country is tapped. The country is copied to the languages
                // step before that step is shown.
                if (flags.SelectedCountry == null)
                    return;
                languages.SelectedCountry = flags.SelectedCountry;
                SelectedView = languagesView;
            });
            DetectLanguageCommand = new Command(async () =>
            {
                // Listens for one utterance. When the catalog finds no language for it, the
                // current step stays as it is.
                var utterance = await speechService.RecognizeOnceAsync();
                var language = LanguageCatalog.Find(utterance?.Language);
                if (language != null)
                    ChooseLanguageTwo(language);
            });
            ChangeSetupCommand = new Command(() => SelectedView = flagsView);
            StartTranslationCommand = new Command(async () =>
            {
                // Saved before the popup closes and the message is sent, so subscribers to the
                // start message find the stored setup in place.
                dataService.Data.LanguageOne = LanguageOne.Code;
                dataService.Data.LanguageTwo = LanguageTwo.Code;
                dataService.Data.RememberSetup = RememberSetup;
                dataService.Save();
                await PopupNavigation.Instance.PopAsync();
                // Sent after the popup has closed, with the languages in order: one, then two.
                MessagingCenter.Send(this, StartTranslationMessage, new[] { LanguageOne, LanguageTwo });
            });
            // The views are built after the commands exist. The setup view binds to this view
            // model itself, so it reads LanguageOne, LanguageTwo, SelectedAudioDevice and
            // RememberSetup directly.
            flagsView = new AutoDetectionFlags { BindingContext = flags };
            languagesView = new AutoDetectionLanguages { BindingContext = languages };
            setupView = new QuickStartSetupView { BindingContext = this };
            SelectedView = flagsView;
        }

        public View SelectedView
        {
            get => selectedView;
            set
            {
                // The ContentPresenter's own template binding resolves late and writes null back
                // through the two-way binding: keep the step and show it again.
                if (value == null)
                {
                    // Queued rather than raised at once, so the re-read comes after the current
                    // binding update has returned.
                    Device.BeginInvokeOnMainThread(() => OnPropertyChanged());
                    return;
                }
                // The derived properties are computed from SelectedView, so each is raised by name
                // after a change; otherwise their bindings would not refresh.
                SetProperty(ref selectedView, value);
                OnPropertyChanged(nameof(InstructionText));
                OnPropertyChanged(nameof(IsBackButtonVisible));
                OnPropertyChanged(nameof(IsSearchTextVisible));
                OnPropertyChanged(nameof(IsNextButtonVisible));
                OnPropertyChanged(nameof(IsDetecteLanguageBtnVisible));
            }
        }

        /// <summary>
        /// Checks flags, then languages, with any other view (the setup step) as the fallback.
        /// </summary>
        public string InstructionText =>
            SelectedView == flagsView ? "Ask the other person to tap their country."
            : SelectedView == languagesView ? "Ask the other person to tap their language."
            : "Check your setup, then tap Translate.";

        public bool IsBackButtonVisible => SelectedView != flagsView;
        public bool IsSearchTextVisible => SelectedView == flagsView;
        public bool IsNextButtonVisible => SelectedView == flagsView;
        /// <summary>
        /// Detection is offered on the flags and languages steps and hidden on setup.
        /// </summary>
        public bool IsDetecteLanguageBtnVisible => SelectedView != setupView;
        public string NextBtnText => "Next";

        public string SearchText
        {
            get => searchText;
            set
            {
                SetProperty(ref searchText, value);
                flags.Search(value);
            }
        }

        public Language LanguageOne
        {
            get => languageOne;
            set => SetProperty(ref languageOne, value);
        }

        public Language LanguageTwo
        {
            get => languageTwo;
            set => SetProperty(ref languageTwo, value);
        }

        public AudioDevice SelectedAudioDevice { get; }

        public bool RememberSetup
        {
            get => rememberSetup;
            set => SetProperty(ref rememberSetup, value);
        }

        public ICommand BackCommand { get; }
        public ICommand SkipCommand { get; }
        public ICommand NextCommand { get; }
        public ICommand DetectLanguageCommand { get; }
        public ICommand ChangeSetupCommand { get; }
        public ICommand StartTranslationCommand { get; }

        /// <summary>
        /// Shared by the languages step's callback and by speech detection.
        /// </summary>
        private void ChooseLanguageTwo(Language language)
        {
            LanguageTwo = language;
            SelectedView = setupView;
        }
    }
}
