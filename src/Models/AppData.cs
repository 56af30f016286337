using System.Collections.Generic;

namespace Translation.Models
{
    /// <summary>
    /// Everything the app keeps between starts. LanguageOne, LanguageTwo and RecentLanguages hold
    /// language codes.
    /// </summary>
    public class AppData
    {
        public bool WelcomeSeen { get; set; }
        public Account Account { get; set; }
        public string LanguageOne { get; set; }
        public string LanguageTwo { get; set; }
        public bool RememberSetup { get; set; }
        public List<string> RecentLanguages { get; set; } = new List<string>();
        public double? FontSize { get; set; }
        public bool DarkTheme { get; set; }
        public List<Session> Sessions { get; set; } = new List<Session>();
    }
}
