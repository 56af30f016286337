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

        /// <summary>Listens until stopped, handing on each utterance heard in the given languages.</summary>
        void StartContinuousRecognition(string[] languages, Action<Utterance> recognized);

        void StopContinuousRecognition();
    }
}
