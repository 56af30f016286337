/*
 * Backs the help screen: an about box, the What's New popup, external links, a feedback email,
 * sign-out, and a text describing the stored account's data consent. Sign-out runs in a fixed
 * order. It signs out with the auth service, clears and saves the stored account, and announces
 * the sign-out through MessagingCenter. Then it closes every popup and replaces the main page with
 * the login page.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Translation.Data.Service.ServiceLayer.Interfaces;
using Translation.Utils.Auth;
using Translation.Views.Components.Popups;
using Translation.Views.Pages.Auth;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Translation.ViewModels
{
    public class HelpViewModel : BaseViewModel
    {
        /// <summary>
        /// The MessagingCenter message name sent with this view model as sender on sign-out.
        /// Subscribers must use the same string and the HelpViewModel sender type.
        /// </summary>
        public const string SignedOutMessage = "SignedOut";

        private readonly IDataService dataService;

        public HelpViewModel(IDataService dataService, IAuthService authService)
        {
            this.dataService = dataService;
            GoToAboutCommand = new Command(async () => await Application.Current.MainPage.DisplayAlert(
                "About", $"{AppInfo.Name}\nVersion {AppInfo.VersionString}", "OK"));
            GoToFeaturesCommand = new Command(async () =>
            {
                // Reuses the update popup. Setting ReleaseNotesVisible on its view model switches
                // its title and first description to What's New before it is pushed. The cast
                // requires the popup's binding context to be an UpdateViewModel.
                var whatsNew = new UpdatePopup();
                ((UpdateViewModel)whatsNew.BindingContext).ReleaseNotesVisible = true;
                await PopupNavigation.Instance.PushAsync(whatsNew);
            });
            TermsOfUseCommand = new Command(async () => await Launcher.OpenAsync(AppSettings.TermsOfUseUrl));
            ResellerInfoCommand = new Command(async () => await Launcher.OpenAsync(AppSettings.ResellerInfoUrl));
            // Opens the platform mail composer. The app name goes in the subject, and the version
            // sits after two empty lines at the end of the body.
            SendFeedbackCommand = new Command(async () => await Email.ComposeAsync(new EmailMessage
            {
                Subject = $"{AppInfo.Name} feedback",
                Body = $"\n\n{AppInfo.Name} version {AppInfo.VersionString}",
                To = new List<string> { AppSettings.SupportEmail }
            }));
            LogoutCommand = new Command(async () =>
            {
                // Awaited first. If it throws, the account stays stored and none of the steps
                // below run.
                await authService.SignOutAsync();
                dataService.Data.Account = null;
                dataService.Save();
                MessagingCenter.Send(this, SignedOutMessage);
                // Every popup is closed before the main page is replaced, so none stays above the
                // login page.
                await PopupNavigation.Instance.PopAllAsync();
                Application.Current.MainPage = new LoginPage();
            });
        }

        public ICommand GoToAboutCommand { get; }
        public ICommand GoToFeaturesCommand { get; }
        public ICommand TermsOfUseCommand { get; }
        public ICommand ResellerInfoCommand { get; }
        public ICommand SendFeedbackCommand { get; }
        public ICommand LogoutCommand { get; }

        /// <summary>
        /// No change notification is raised for this property here. A view sees the account as it
        /// was when the property was read.
        /// </summary>
        public string DataConsentInfo
        {
            get
            {
                var account = dataService.Data.Account;
                // Covers the case where no account is stored, for example after LogoutCommand set
                // it to null.
                if (account == null)
                    return "Not signed in.";
                return account.DataConsent
                    ? $"{account.Name} has agreed that conversations may be used to improve translations."
                    : $"{account.Name} has not agreed that conversations may be used to improve translations.";
            }
        }
    }
}
