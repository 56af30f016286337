using System.Threading.Tasks;

namespace Translation.Services
{
    /// <summary>
    /// Text translation between two language codes.
    /// </summary>
    public interface ITranslationService
    {
        Task<string> TranslateAsync(string text, string fromLanguage, string toLanguage);
    }
}
