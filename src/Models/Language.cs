/*
 * A language entry read from languages.json. Code and the names are serialized; the country fields
 * and SelectedColor are JsonIgnore, are filled in by LanguageCatalog after loading and serve
 * display only.
 */
using Newtonsoft.Json;
using Translation.ViewModels;
using Xamarin.Forms;

namespace Translation.Models
{
    /// <summary>
    /// A spoken language of one country, e.g. fr-FR; SelectedColor marks the selected one.
    /// </summary>
    public class Language : BaseViewModel
    {
        private Color selectedColor = Color.Transparent;

        public string Code { get; set; }
        public string DisplayName { get; set; }
        public string EnglishName { get; set; }

        [JsonIgnore]
        public string CountryName { get; set; }

        [JsonIgnore]
        public string CountryNativeName { get; set; }

        [JsonIgnore]
        public string Flag { get; set; }

        /// <summary>
        /// Change notice lets a bound row recolor when a view model marks or clears this language.
        /// </summary>
        [JsonIgnore]
        public Color SelectedColor
        {
            get => selectedColor;
            set => SetProperty(ref selectedColor, value);
        }
    }
}
