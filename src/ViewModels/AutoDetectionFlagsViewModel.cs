/*
 * Keeps one loaded country list and a filtered list that Search replaces. The selected country is
 * marked by swapping colors on the old and new Country objects, which notify their own bound rows.
 */
using System.Collections.Generic;
using System.Linq;
using Translation.Models;
using Translation.Models.Languages;
using Xamarin.Forms;

namespace Translation.ViewModels
{
    /// <summary>
    /// Quick Start's first step: the other person taps their country.
    /// </summary>
    public class AutoDetectionFlagsViewModel : BaseViewModel
    {
        public static readonly Color SelectedColor = Color.FromHex("#B624C1");

        /// <summary>
        /// Loaded once per instance; Search always filters this full list, never the previous
        /// result.
        /// </summary>
        private readonly List<Country> allCountries = LanguageCatalog.LoadCountries();
        private List<Country> countries;
        private Country selectedCountry;

        public AutoDetectionFlagsViewModel()
        {
            countries = allCountries;
        }

        public List<Country> Countries
        {
            get => countries;
            set => SetProperty(ref countries, value);
        }

        public Country SelectedCountry
        {
            get => selectedCountry;
            set
            {
                // The old country is uncolored before the field changes, so only the newly set one
                // keeps the highlight.
                if (selectedCountry != null)
                    selectedCountry.SelectedColor = Color.Transparent;
                SetProperty(ref selectedCountry, value);
                if (selectedCountry != null)
                    selectedCountry.SelectedColor = SelectedColor;
            }
        }

        /// <summary>Keeps the countries whose name, in English or their own language, holds the text.</summary>
        public void Search(string text)
        {
            // Blank text restores the full list; otherwise the text is trimmed and matched
            // case-insensitively against either name, e.g. " fra " matches a country named France.
            Countries = string.IsNullOrWhiteSpace(text)
                ? allCountries
                : allCountries.Where(c => LanguageCatalog.NameHolds(c.CountryName, text) || LanguageCatalog.NameHolds(c.CountryNativeName, text)).ToList();
        }
    }
}
