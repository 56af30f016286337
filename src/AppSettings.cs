/*
 * Holds constant strings for the app's outbound links, support mail and reader subdomain; as const
 * values they are copied into each assembly that uses them at build time.
 */
namespace Translation
{
    /// <summary>
    /// The addresses the app links to.
    /// </summary>
    public static class AppSettings
    {
        public const string StoreUrl = "https://store.example.com/apps/translation";
        public const string TermsOfUseUrl = "https://www.example.com/translation/terms";
        public const string ResellerInfoUrl = "https://www.example.com/translation/resellers";
        public const string SupportEmail = "support@example.com";
        public const string ImmersiveReaderSubdomain = "translation-reader";
    }
}
