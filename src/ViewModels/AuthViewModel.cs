/*
 * Signs the user in through IAuthService. A null account shows a cancelled alert and changes
 * nothing; otherwise the account is stored and saved, and the tabbed main page replaces the
 * current page.
 */
using System.Windows.Input;
using Translation.Data.Service.ServiceLayer.Interfaces;
using Translation.Utils.Auth;
using Xamarin.Forms;

namespace Translation.ViewModels
{
    public class AuthViewModel : BaseViewModel
    {
        public AuthViewModel(IDataService dataService, IAuthService authService)
        {
            SignInCommand = new Command(async () =>
            {
                var account = await authService.SignInAsync();
                if (account == null)
                {
                    await Application.Current.MainPage.DisplayAlert("Sign In", "Sign in was cancelled.", "OK");
                    return;
                }
                dataService.Data.Account = account;
                // Saved before switching pages, so the next start skips the login page.
                dataService.Save();
                App.ShowMainPage();
            });
        }

        public ICommand SignInCommand { get; }
    }
}
