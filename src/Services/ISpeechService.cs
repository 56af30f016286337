using System;
using System.Threading.Tasks;
using Translation.Models;

namespace Translation.Services
{
    /// <summary>
    /// Speech recognition from the selected audio input.
    /// </summary>
    public interface ISpeechService
    {
        /// <summary>Listens for one utterance in any language and tells its language.</summary>
        Task<Utterance> RecognizeOnceAsync();

        /// <summary>Listens until stopped for the given languages, handing on each utterance with the language it was heard in.</summary>
        void StartContinuousRecognition(string[] languages, Action<Utterance> recognized);

        void StopContinuousRecognition();
    }
}
