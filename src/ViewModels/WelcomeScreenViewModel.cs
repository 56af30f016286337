/*
 * Runs the first-launch intro carousel: three fixed slides, a Next button that becomes Get Started
 * on the last slide, and a skip. Both ways of finishing mark the welcome as seen in the data
 * store, save it, and replace the main page with the login page. The button text and visibility
 * properties all derive from CarouselPosition. Its setter raises them only when the position
 * actually changes.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Translation.Data.Service.ServiceLayer.Interfaces;
using Translation.Models;
using Translation.Views.Pages.Auth;
using Xamarin.Forms;

namespace Translation.ViewModels
{
    public class WelcomeScreenViewModel : BaseViewModel
    {
        private readonly IDataService dataService;
        private int carouselPosition;

        public WelcomeScreenViewModel(IDataService dataService)
        {
            this.dataService = dataService;
            NextIntroItemCommand = new Command(NextIntroItem);
            SkipIntroCommand = new Command(FinishIntro);
        }

        public string IconImage => "icon.png";

        /// <summary>
        /// The number of items decides when IsLastSlide turns true: with three, position 2 is the
        /// last.
        /// </summary>
        public List<IntroItem> IntroList { get; } = new List<IntroItem>
        {
            new IntroItem { Title = "Speak your language", Description = "Talk with anyone in their own language: each of you speaks, the other reads and hears the translation.", ImageSource = "intro1.png" },
            new IntroItem { Title = "Quick Start", Description = "Let the other person tap their country and language, or detect it from what they say.", ImageSource = "intro2.png" },
            new IntroItem { Title = "Keep every conversation", Description = "Zoom, copy, share, filter and export your sessions, or read them with the Immersive Reader.", ImageSource = "intro3.png" }
        };

        public ICommand NextIntroItemCommand { get; }
        public ICommand SkipIntroCommand { get; }

        public int CarouselPosition
        {
            get => carouselPosition;
            set
            {
                // SetProperty returns false for an unchanged value, so dependents are raised only
                // on a real move, whether made by the carousel or by NextIntroItem.
                if (SetProperty(ref carouselPosition, value))
                {
                    OnPropertyChanged(nameof(IsLastSlide));
                    OnPropertyChanged(nameof(NextBtnText));
                    OnPropertyChanged(nameof(IsVisibleFirstWelcomeWindow));
                    OnPropertyChanged(nameof(IsVisibleLastWelcomeWindow));
                }
            }
        }

        /// <summary>
        /// Uses &gt;= so any position past the end also counts as last. With an empty list,
        /// position 0 is already last.
        /// </summary>
        private bool IsLastSlide => CarouselPosition >= IntroList.Count - 1;

        public string NextBtnText => IsLastSlide ? "Get Started" : "Next";
        public bool IsVisibleFirstWelcomeWindow => !IsLastSlide;
        public bool IsVisibleLastWelcomeWindow => IsLastSlide;

        private void NextIntroItem()
        {
            // On the last slide, Next finishes the intro instead of moving past the end.
            if (IsLastSlide)
                FinishIntro();
            else
                CarouselPosition++;
        }

        private void FinishIntro()
        {
            // Saved before the page switch, so the flag is stored by the time the login page is
            // shown.
            dataService.Data.WelcomeSeen = true;
            dataService.Save();
            Application.Current.MainPage = new LoginPage();
        }
    }
}
