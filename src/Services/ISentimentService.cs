using System.Threading.Tasks;

namespace Translation.Services
{
    /// <summary>
    /// Sentiment analysis: a score from 0 (negative) to 1 (positive).
    /// </summary>
    public interface ISentimentService
    {
        Task<double> GetScoreAsync(string text, string language);
    }
}
