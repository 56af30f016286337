/*
 * Turns a session into one self-contained HTML string. It holds a heading and paragraphs with the
 * translated lines, plus a script that loads the reader SDK and launches it with the token, the
 * subdomain and the same lines as chunks.
 */
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Translation.Models;

namespace Translation.Utils.WebView
{
    /// <summary>
    /// Builds the page that launches the Immersive Reader web SDK with a session's translated lines.
    /// </summary>
    public static class ImmersiveReaderPage
    {
        private const string SdkUrl = "https://ircsdk.blob.core.windows.net/prod/v1.3.0/immersive-reader-sdk.js";

        public static string Build(string token, string subdomain, Session session)
        {
            // A null session gives a plain message page, so no SDK script is loaded.
            if (session == null)
                return "<html><body><p>Nothing to read yet: translate a session first.</p></body></html>";

            // Each chunk carries its own target language code, so lines translated into different
            // languages keep their own language.
            var content = new
            {
                title = session.Name,
                chunks = session.Transcriptions.Select(t => new { content = t.TranslatedText, lang = t.ToLanguage, mimeType = "text/plain" })
            };
            // EscapeHtml makes the JSON escape characters such as < and >, so a value holding
            // "</script>" cannot end the inline script early.
            var settings = new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml };
            // Text placed in the page markup is HTML-encoded; the JSON inside the script uses the
            // escaping set above.
            var lines = string.Concat(session.Transcriptions.Select(t =>
                $"<p lang=\"{WebUtility.HtmlEncode(t.ToLanguage)}\">{WebUtility.HtmlEncode(t.TranslatedText)}</p>"));

            return "<html><head><meta name=\"viewport\" content=\"width=device-width, initial-scale=1\">" +
                   $"<script src=\"{SdkUrl}\"></script></head><body>" +
                   $"<h1>{WebUtility.HtmlEncode(session.Name)}</h1>{lines}" +
                   "<script>ImmersiveReader.launchAsync(" +
                   $"{JsonConvert.SerializeObject(token, settings)}, {JsonConvert.SerializeObject(subdomain, settings)}, " +
                   $"{JsonConvert.SerializeObject(content, settings)}, {{ uiZIndex: 2000 }});</script>" +
                   "</body></html>";
        }
    }
}
