/*
 * Runs live two-way translation and lists stored transcriptions. Start creates and saves a
 * Session, then ListenAgain starts continuous recognition for both language codes; each utterance
 * is posted to the main thread, given a speaker by its language, translated into the other
 * language, scored for sentiment and saved with its session. Other views reach it through
 * MessagingCenter: language pickers, Quick Start, the search filter, the silence popup and
 * sign-out. A silence timer, restarted on each utterance, opens Audio Not Detected; the
 * silenceWatch counter makes older timers do nothing.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Translation.Data.Service.ServiceLayer.Interfaces;
using Translation.Models;
using Translation.Models.Languages;
using Translation.Services;
using Translation.ViewModels.Components.DashboardComponents;
using Translation.Views.Components.DashboardComponents;
using Translation.Views.Components.Popups;
using Translation.Views.Pages.ImmersiveReader;
using Xamarin.Forms;

namespace Translation.ViewModels
{
    /// <summary>
    /// Live translation between language one (speaker 1) and language two (speaker 2), and the
    /// listed transcriptions of the stored sessions.
    /// </summary>
    public class DashboardViewModel : BaseViewModel
    {
        /// <summary>
        /// Each language picker is built with one of these keys, and its answer is taken under the
        /// same key, so one popup type serves both sides.
        /// </summary>
        public const string LanguageOneMessage = "LanguageOneSelected";
        public const string LanguageTwoMessage = "LanguageTwoSelected";

        private readonly IDataService dataService;
        private readonly ISpeechService speechService;
        private readonly ITranslationService translationService;
        private readonly ISentimentService sentimentService;
        private readonly SearchFilterViewModel filter;
        private Language languageOne;
        private Language languageTwo;
        private bool isTranslating;
        private Session session;
        /// <summary>
        /// Generation number of the newest silence timer; each timer keeps the value it started
        /// with and acts only if it still matches.
        /// </summary>
        private int silenceWatch;

        public DashboardViewModel(IDataService dataService, ISpeechService speechService, ITranslationService translationService, ISentimentService sentimentService)
        {
            this.dataService = dataService;
            this.speechService = speechService;
            this.translationService = translationService;
            this.sentimentService = sentimentService;
            // Language one falls back to the device culture, then English, when nothing is stored;
            // language two stays null until chosen, which makes Start open Quick Start instead.
            languageOne = LanguageCatalog.FindOrDefault(dataService.Data.LanguageOne);
            languageTwo = LanguageCatalog.Find(dataService.Data.LanguageTwo);
            filter = new SearchFilterViewModel(dataService);
            // Lists every stored session at first; the filter later replaces this predicate.
            ListTranscriptions(s => true);

            StartStopCommand = new Command(() =>
            {
                if (IsTranslating)
                    Stop();
                else
                    Start();
            });
            QuickStartCommand = new Command(async () => await PopupNavigation.Instance.PushAsync(new QuickStart()));
            ChangeLanguageOneCommand = new Command(async () => await PopupNavigation.Instance.PushAsync(
                new LanguagesPopup { BindingContext = new LanguagesViewModel(dataService, LanguageOneMessage) }));
            ChangeLanguageTwoCommand = new Command(async () => await PopupNavigation.Instance.PushAsync(
                new LanguagesPopup { BindingContext = new LanguagesViewModel(dataService, LanguageTwoMessage) }));
            FilterCommand = new Command(async () => await PopupNavigation.Instance.PushAsync(new SearchFilterPopup { BindingContext = filter }));
            ExportCommand = new Command(async () => await PopupNavigation.Instance.PushAsync(
                new ExportPopup { BindingContext = new ExportViewModel(Transcriptions.ToList()) }));
            ImmersiveReaderCommand = new Command(async () => await PopupNavigation.Instance.PushAsync(new ImmersiveReader()));

            // Quick Start sends the pair with speaker 1's language first; setting them restarts
            // recognition if it is running, otherwise translation starts here.
            MessagingCenter.Subscribe<QuickStartViewModel, Language[]>(this, QuickStartViewModel.StartTranslationMessage, (sender, pair) =>
            {
                LanguageOne = pair[0];
                LanguageTwo = pair[1];
                if (!IsTranslating)
                    Start();
            });
            MessagingCenter.Subscribe<LanguagesViewModel, Language>(this, LanguageOneMessage, (sender, language) => LanguageOne = language);
            MessagingCenter.Subscribe<LanguagesViewModel, Language>(this, LanguageTwoMessage, (sender, language) => LanguageTwo = language);
            MessagingCenter.Subscribe<SearchFilterViewModel, Func<Session, bool>>(this, SearchFilterViewModel.FilterMessage, (sender, shown) => ListTranscriptions(shown));
            // True restarts the silence timer for another full wait; false ends the session.
            MessagingCenter.Subscribe<AudioNotDetectedViewModel, bool>(this, AudioNotDetectedViewModel.AnsweredMessage, (sender, goesOn) =>
            {
                if (goesOn)
                    WatchSilence();
                else
                    Stop();
            });
            // Signed out, this Dashboard is gone: it stops, and the next one's Quick Start must not start it again.
            MessagingCenter.Subscribe<HelpViewModel>(this, HelpViewModel.SignedOutMessage, sender =>
            {
                Stop();
                MessagingCenter.Unsubscribe<QuickStartViewModel, Language[]>(this, QuickStartViewModel.StartTranslationMessage);
            });
        }

        public ObservableCollection<Transcription> Transcriptions { get; } = new ObservableCollection<Transcription>();

        /// <summary>How long no speech may be heard before Audio Not Detected opens.</summary>
        public TimeSpan SilenceTime { get; set; } = TimeSpan.FromSeconds(30);

        /// <summary>How long Audio Not Detected counts down before the session stops.</summary>
        public TimeSpan CountdownTime { get; set; } = TimeSpan.FromSeconds(10);

        public Language LanguageOne
        {
            get => languageOne;
            set
            {
                // Only a real change restarts recognition, and ListenAgain returns at once when
                // not translating.
                if (SetProperty(ref languageOne, value))
                    ListenAgain();
            }
        }

        public Language LanguageTwo
        {
            get => languageTwo;
            set
            {
                if (SetProperty(ref languageTwo, value))
                    ListenAgain();
            }
        }

        public bool IsTranslating
        {
            get => isTranslating;
            private set
            {
                // StartStopText is derived from this flag, so its change is raised here too.
                SetProperty(ref isTranslating, value);
                OnPropertyChanged(nameof(StartStopText));
            }
        }

        public string StartStopText => IsTranslating ? "Stop" : "Start";

        public ICommand StartStopCommand { get; }
        public ICommand QuickStartCommand { get; }
        public ICommand ChangeLanguageOneCommand { get; }
        public ICommand ChangeLanguageTwoCommand { get; }
        public ICommand FilterCommand { get; }
        public ICommand ExportCommand { get; }
        public ICommand ImmersiveReaderCommand { get; }

        /// <summary>The emoji image for a sentiment score from 0 (negative) to 1 (positive).</summary>
        public static string SentimentEmoji(double score) =>
            score >= 0.6 ? "happy.png" : score <= 0.4 ? "sad.png" : "neutral.png";

        private void Start()
        {
            // Without a second language no pair exists to listen for, so Quick Start opens to
            // choose one.
            if (LanguageTwo == null)
            {
                QuickStartCommand.Execute(null);
                return;
            }
            // Named from the count before adding, e.g. with 3 sessions stored it becomes Session
            // 4; it is saved at once, so a session with no speech is kept too.
            session = new Session
            {
                Name = $"Session {dataService.Data.Sessions.Count + 1}",
                StartTime = DateTime.Now,
                LanguageOne = LanguageOne.Code,
                LanguageTwo = LanguageTwo.Code
            };
            dataService.Data.Sessions.Add(session);
            dataService.Save();
            // The flag goes on before ListenAgain, which returns early while it is off.
            IsTranslating = true;
            ListenAgain();
        }

        private void Stop()
        {
            if (!IsTranslating)
                return;
            IsTranslating = false;
            // Raising the generation leaves every pending silence timer without effect.
            silenceWatch++;
            speechService.StopContinuousRecognition();
            // A translation already awaiting holds its own captured session, so it still adds to
            // that one.
            session = null;
        }

        private void ListenAgain()
        {
            if (!IsTranslating)
                return;
            // Called again with the current pair after each language change; utterances are posted
            // to the main thread, where Translate and the bound collection are updated.
            speechService.StartContinuousRecognition(new[] { LanguageOne.Code, LanguageTwo.Code },
                utterance => Device.BeginInvokeOnMainThread(() => Translate(utterance)));
            WatchSilence();
        }

        private void WatchSilence()
        {
            // Raising the number makes any earlier timer stale, e.g. timer 4 is running, an
            // utterance starts 5, and when 4 fires 4 != 5, so nothing opens.
            var watch = ++silenceWatch;
            Device.StartTimer(SilenceTime, () =>
            {
                if (watch == silenceWatch && IsTranslating)
                {
                    var countdown = new AudioNotDetectedViewModel(CountdownTime);
                    PopupNavigation.Instance.PushAsync(new AudioNotDetected { BindingContext = countdown });
                    countdown.Start();
                }
                // Returning false makes each timer fire once.
                return false;
            });
        }

        private async void Translate(Utterance utterance)
        {
            if (!IsTranslating)
                return;
            // The speaker follows the heard language, e.g. with en-US and fr-FR, French speech is
            // speaker 2 and is translated into en-US; speech in any other language is dropped.
            var speaker = utterance.Language == LanguageOne.Code ? 1 : utterance.Language == LanguageTwo.Code ? 2 : 0;
            if (speaker == 0)
                return;
            // Heard speech counts as activity, so the silence wait restarts before the slow
            // service calls.
            WatchSilence();
            // Captured before the awaits, so a Stop during translation, which clears the field,
            // leaves this record its session.
            var current = session;
            var toLanguage = speaker == 1 ? LanguageTwo.Code : LanguageOne.Code;
            // Translation and sentiment are awaited one after the other inside the initializer;
            // the record exists only once both return.
            var transcription = new Transcription
            {
                Speaker = speaker,
                Time = DateTime.Now,
                OriginalText = utterance.Text,
                FromLanguage = utterance.Language,
                ToLanguage = toLanguage,
                TranslatedText = await translationService.TranslateAsync(utterance.Text, utterance.Language, toLanguage),
                SentimentEmoji = SentimentEmoji(await sentimentService.GetScoreAsync(utterance.Text, utterance.Language)),
                SessionName = current.Name
            };
            current.Transcriptions.Add(transcription);
            // The whole store is written again for every utterance.
            dataService.Save();
            // Added to the shown list whatever filter is active.
            Transcriptions.Add(transcription);
        }

        private void ListTranscriptions(Func<Session, bool> shown)
        {
            // Rebuilds the list from scratch; SessionName is set here because it is not stored
            // with the transcription.
            Transcriptions.Clear();
            foreach (var stored in dataService.Data.Sessions.Where(shown))
            {
                foreach (var transcription in stored.Transcriptions)
                {
                    transcription.SessionName = stored.Name;
                    Transcriptions.Add(transcription);
                }
            }
        }
    }
}
