/*
 * Reads text aloud in the language given by its code.
 */
using System.Threading.Tasks;

namespace Translation.Services
{
    public interface ITextToSpeechService
    {
        Task SpeakAsync(string text, string language);
    }
}
