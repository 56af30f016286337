// The console phone's stand-ins for the app's outside services. None is a real service: sign-in
// asks for a name, the microphone hears what is typed with `say`, translation only tags the text
// with its target language, speech output and sentiment are plain, update information is read
// from update.json beside this file.
using System;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Translation.Models;
using Translation.Services;
using Translation.Utils.Auth;

namespace Host
{
    public class ConsoleSignIn : IAuthService
    {
        private readonly Phone phone;

        public ConsoleSignIn(Phone phone)
        {
            this.phone = phone;
        }

        public Task<Account> SignInAsync()
        {
            // A console question replaces the sign-in screen. In tests without a line given
            // beforehand, ReadLine returns null, which cancels the sign-in.
            var name = phone.ReadLine("Sign in - your name (empty cancels): ");
            return Task.FromResult(string.IsNullOrWhiteSpace(name) ? null : new Account { Name = name.Trim() });
        }

        public Task SignOutAsync()
        {
            Console.WriteLine("[signed out]");
            return Task.CompletedTask;
        }

        public Task<string> GetImmersiveReaderTokenAsync() => Task.FromResult("local-token");
    }

    public class Microphone : ISpeechService
    {
        private TaskCompletionSource<Utterance> once;
        private Action<Utterance> recognized;

        public Task<Utterance> RecognizeOnceAsync()
        {
            Console.WriteLine("[microphone] listening for one utterance");
            once = new TaskCompletionSource<Utterance>();
            return once.Task;
        }

        public void StartContinuousRecognition(string[] languages, Action<Utterance> recognized)
        {
            Console.WriteLine($"[microphone] listening for {string.Join(", ", languages)}");
            this.recognized = recognized;
        }

        public void StopContinuousRecognition()
        {
            Console.WriteLine("[microphone] stopped");
            recognized = null;
        }

        /// <summary>Speech into the microphone: goes to whoever listens.</summary>
        public void Hear(string language, string text)
        {
            var utterance = new Utterance { Language = language, Text = text };
            // A pending single recognition takes the utterance first and is then cleared.
            // Continuous listeners get it only when none is pending, so each utterance reaches one
            // listener.
            if (once != null)
            {
                var waiting = once;
                once = null;
                waiting.SetResult(utterance);
            }
            else if (recognized != null)
                recognized(utterance);
            else
                Console.WriteLine("[microphone] nobody is listening");
        }
    }

    public class TaggingTranslator : ITranslationService
    {
        public Task<string> TranslateAsync(string text, string fromLanguage, string toLanguage) =>
            Task.FromResult($"[{toLanguage}] {text}");
    }

    public class ConsoleSpeaker : ITextToSpeechService
    {
        public Task SpeakAsync(string text, string language)
        {
            Console.WriteLine($"[speaks {language}] {text}");
            return Task.CompletedTask;
        }
    }

    public class NeutralSentiment : ISentimentService
    {
        public Task<double> GetScoreAsync(string text, string language) => Task.FromResult(0.5);
    }

    public class UpdateFile : IUpdateService
    {
        private readonly string path;

        public UpdateFile(string path)
        {
            this.path = path;
        }

        public Task<UpdateInfo> GetUpdateInfoAsync() =>
            Task.FromResult(JsonConvert.DeserializeObject<UpdateInfo>(File.ReadAllText(path)));
    }

    public class BuiltInMicrophone : IAudioDeviceService
    {
        public AudioDevice GetSelectedDevice() => new AudioDevice { Glyph = "\uf130", ParentName = "Built-in microphone" };
    }
}
