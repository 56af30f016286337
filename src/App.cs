using Rg.Plugins.Popup.Services;
using Translation.Data.Service.ServiceLayer.Data;
using Translation.Data.Service.ServiceLayer.Interfaces;
using Translation.Services;
using Translation.Styles;
using Translation.ViewModels;
using Translation.Views.Components.Popups;
using Translation.Views.Pages.Auth;
using Translation.Views.Pages.Dashboard;
using Translation.Views.Pages.Help;
using Translation.Views.Pages.Settings;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Translation
{
    /// <summary>
    /// The app: its store and theme, and the first page (welcome screen on the first run, login
    /// page until signed in, then the main page).
    /// </summary>
    public class App : Application
    {
        public App()
        {
            var dataService = new DataService();
            DependencyService.RegisterSingleton<IDataService>(dataService);
            ApplyTheme(dataService.Data.DarkTheme);
            FontSizeViewViewModel.ApplyFontSize(dataService.Data.FontSize ?? FontSizeViewViewModel.DefaultFontSize);

            if (!dataService.Data.WelcomeSeen)
                MainPage = new WelcomeScreen();
            else if (dataService.Data.Account == null)
                MainPage = new LoginPage();
            else
                ShowMainPage();
        }

        /// <summary>Below the minimum version only the forced-update page shows; below the latest, the update popup.</summary>
        protected override async void OnStart()
        {
            var update = await DependencyService.Get<IUpdateService>().GetUpdateInfoAsync();
            if (UpdateViewModel.IsOlder(AppInfo.VersionString, update.MinimumVersion))
            {
                await PopupNavigation.Instance.PopAllAsync();
                MainPage = new ForcedUpdatePopup();
            }
            else if (UpdateViewModel.IsOlder(AppInfo.VersionString, update.LatestVersion))
            {
                await PopupNavigation.Instance.PushAsync(new UpdatePopup());
            }
        }

        public static void ApplyTheme(bool dark)
        {
            var themes = Current.Resources.MergedDictionaries;
            themes.Clear();
            themes.Add(dark ? (ResourceDictionary)new DarkTheme() : new LightTheme());
        }

        /// <summary>The Dashboard, Settings and Help tabs; Quick Start over them unless a setup is remembered.</summary>
        public static void ShowMainPage()
        {
            Current.MainPage = new TabbedPage
            {
                Children =
                {
                    new ContentPage { Title = "Dashboard", Content = new Dashboard() },
                    new ContentPage { Title = "Settings", Content = new Settings() },
                    new ContentPage { Title = "Help", Content = new Help { BindingContext = new ViewModelLocator().HelpViewModel } }
                }
            };
            if (!DependencyService.Get<IDataService>().Data.RememberSetup)
                PopupNavigation.Instance.PushAsync(new QuickStart());
        }
    }
}
