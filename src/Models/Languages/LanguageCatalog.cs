using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Translation.Models.Languages
{
    /// <summary>
    /// The countries and their languages, read from the embedded languages.json. Each call gives
    /// new objects, so one view's selection marks no other view's list.
    /// </summary>
    public static class LanguageCatalog
    {
        public const string English = "en-US";

        public static List<Country> LoadCountries()
        {
            var assembly = typeof(LanguageCatalog).Assembly;
            using (var stream = assembly.GetManifestResourceStream("Translation.Models.Languages.languages.json"))
            using (var reader = new StreamReader(stream))
            {
                var countries = JsonConvert.DeserializeObject<List<Country>>(reader.ReadToEnd());
                foreach (var country in countries)
                {
                    foreach (var language in country.Languages)
                    {
                        language.CountryName = country.CountryName;
                        language.CountryNativeName = country.CountryNativeName;
                        language.Flag = country.Flag;
                    }
                }
                return countries;
            }
        }

        public static List<Language> LoadLanguages() => LoadCountries().SelectMany(c => c.Languages).ToList();

        /// <summary>The language with this code (e.g. fr-FR), or null.</summary>
        public static Language Find(string code) => LoadLanguages().FirstOrDefault(l => l.Code == code);

        /// <summary>Whether a name holds the searched text, in any case.</summary>
        public static bool NameHolds(string name, string text) =>
            name != null && name.IndexOf(text.Trim(), System.StringComparison.OrdinalIgnoreCase) >= 0;

        /// <summary>The language with this code, else the device culture's, else English.</summary>
        public static Language FindOrDefault(string code) =>
            Find(code) ?? Find(CultureInfo.CurrentUICulture.Name) ?? Find(English);
    }
}
