/*
 * One transcription kept inside a stored Session, plus display members and commands that JSON
 * skips. The long-press command opens CopySharePopup bound to this same object; that popup's Copy
 * and Share commands use the original and translated text joined by a newline, then pop the top
 * popup.
 */
using System;
using System.Windows.Input;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Translation.Views.Components.Popups;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Translation.Models
{
    /// <summary>
    /// One utterance of a session and its translation; Speaker is 1 or 2.
    /// </summary>
    public class Transcription
    {
        public int Speaker { get; set; }
        public DateTime Time { get; set; }
        public string OriginalText { get; set; }
        public string TranslatedText { get; set; }
        public string FromLanguage { get; set; }
        public string ToLanguage { get; set; }
        public string SentimentEmoji { get; set; }

        [JsonIgnore]
        public string Person => $"Speaker {Speaker}";

        /// <summary>
        /// Fixed day, month-name, year and 24-hour time pattern, formatted in the current culture.
        /// </summary>
        [JsonIgnore]
        public string DateString => Time.ToString("dd MMM yyyy HH:mm:ss");

        /// <summary>
        /// Not saved, so DashboardViewModel sets it again each time it lists transcriptions or
        /// records a new one.
        /// </summary>
        [JsonIgnore]
        public string SessionName { get; set; }

        /// <summary>
        /// Original above translation, e.g. "Hello" and "Bonjour" become two lines.
        /// </summary>
        private string Text => $"{OriginalText}{Environment.NewLine}{TranslatedText}";

        /// <summary>Long press on the bubble: the Copy / Share popup for this transcription.</summary>
        [JsonIgnore]
        public ICommand OpenPopupCommand => new Command(async () => await PopupNavigation.Instance.PushAsync(new CopySharePopup { BindingContext = this }));

        [JsonIgnore]
        public ICommand CopyTextCommand => new Command(async () =>
        {
            await Clipboard.SetTextAsync(Text);
            // Closes the popup only after the clipboard write has finished.
            await PopupNavigation.Instance.PopAsync();
        });

        [JsonIgnore]
        public ICommand ShareTextCommand => new Command(async () =>
        {
            await Share.RequestAsync(new ShareTextRequest { Title = Person, Text = Text });
            await PopupNavigation.Instance.PopAsync();
        });
    }
}
