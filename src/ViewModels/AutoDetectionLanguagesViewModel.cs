/*
 * Runs the language step. Taps on language rows arrive through MessagingCenter, and a tap on a
 * language of the selected country marks it, translates a fixed English question into that
 * language and speaks it. PlayAudio speaks the question again, Select hands the marked language to
 * the callback given at construction, and Deselect or a new country clears the mark and the text.
 */
using System;
using System.Windows.Input;
using Translation.Models;
using Translation.Models.Languages;
using Translation.Services;
using Xamarin.Forms;

namespace Translation.ViewModels
{
    /// <summary>
    /// Quick Start's second step: the other person taps one of their country's languages and is
    /// asked, in it, whether it is theirs.
    /// </summary>
    public class AutoDetectionLanguagesViewModel : BaseViewModel
    {
        /// <summary>
        /// Language rows are sent under this key, and the string must match wherever it is sent,
        /// spelling included.
        /// </summary>
        public const string SelectedLanguageMessage = "AutoDetectionSlectedLanguage";
        private const string Question = "Is this your language?";

        private readonly ITranslationService translationService;
        private readonly ITextToSpeechService textToSpeechService;
        private Country selectedCountry;
        private Language selectedLanguage;
        private string selectedLanguageText;
        private bool isActivityIndicatorRunning;

        public AutoDetectionLanguagesViewModel(ITranslationService translationService, ITextToSpeechService textToSpeechService, Action<Language> confirmLanguage)
        {
            this.translationService = translationService;
            this.textToSpeechService = textToSpeechService;
            // Speaks the question already translated for the marked language; with no mark nothing
            // happens.
            PlayAudioCommand = new Command(async () =>
            {
                if (SelectedLanguage != null)
                    await textToSpeechService.SpeakAsync(SelectedLanguageText, SelectedLanguage.Code);
            });
            DeselectLanguageCommand = new Command(Deselect);
            // Nothing is passed on until a language has been tapped; the callback decides what
            // confirming does.
            SelectLanguageCommand = new Command(() =>
            {
                if (SelectedLanguage != null)
                    confirmLanguage(SelectedLanguage);
            });
            // Subscribes with this instance as subscriber, so every live instance receives each
            // tap and must filter it.
            MessagingCenter.Subscribe<Language>(this, SelectedLanguageMessage, OnLanguageTapped);
        }

        public Country SelectedCountry
        {
            get => selectedCountry;
            set
            {
                // Clearing first removes the old country's language mark and question before the
                // new country is shown.
                Deselect();
                SetProperty(ref selectedCountry, value);
            }
        }

        public Language SelectedLanguage
        {
            get => selectedLanguage;
            set => SetProperty(ref selectedLanguage, value);
        }

        public string SelectedLanguageText
        {
            get => selectedLanguageText;
            set => SetProperty(ref selectedLanguageText, value);
        }

        public bool IsActivityIndicatorRunning
        {
            get => isActivityIndicatorRunning;
            set => SetProperty(ref isActivityIndicatorRunning, value);
        }

        public ICommand PlayAudioCommand { get; }
        public ICommand DeselectLanguageCommand { get; }
        public ICommand SelectLanguageCommand { get; }

        private async void OnLanguageTapped(Language language)
        {
            // Every open Quick Start hears the message; only the one listing this language answers.
            if (SelectedCountry == null || !SelectedCountry.Languages.Contains(language))
                return;
            // Clears the previous mark so only the tapped language is colored.
            Deselect();
            SelectedLanguage = language;
            language.SelectedColor = AutoDetectionFlagsViewModel.SelectedColor;
            // The indicator runs while the question is translated and spoken, then turns off.
            IsActivityIndicatorRunning = true;
            // Translates from English on every tap, e.g. "Is this your language?" into fr-FR; the
            // result is not cached, so tapping the same language again repeats the call.
            SelectedLanguageText = await translationService.TranslateAsync(Question, LanguageCatalog.English, language.Code);
            await textToSpeechService.SpeakAsync(SelectedLanguageText, language.Code);
            IsActivityIndicatorRunning = false;
        }

        /// <summary>
        /// Uncolors the marked language, then drops it and its question text; with no mark only the
        /// text is cleared.
        /// </summary>
        private void Deselect()
        {
            if (SelectedLanguage != null)
                SelectedLanguage.SelectedColor = Color.Transparent;
            SelectedLanguage = null;
            SelectedLanguageText = null;
        }
    }
}
