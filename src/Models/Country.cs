/*
 * A country from the language catalog and its languages. SelectedColor raises change notice
 * through BaseViewModel, so a bound list row can show which country is tapped.
 */
using System.Collections.Generic;
using Translation.ViewModels;
using Xamarin.Forms;

namespace Translation.Models
{
    public class Country : BaseViewModel
    {
        private Color selectedColor = Color.Transparent;

        public string CountryName { get; set; }
        public string CountryNativeName { get; set; }
        public string Flag { get; set; }
        public List<Language> Languages { get; set; } = new List<Language>();

        public Color SelectedColor
        {
            get => selectedColor;
            set => SetProperty(ref selectedColor, value);
        }
    }
}
