/*
 * Builds an HTML page for the Immersive Reader from the most recent session with transcriptions
 * and an access token, and exposes it to a WebView through WebViewSource. Load is started from the
 * constructor without being awaited. WebViewSource stays null until the token arrives, then the
 * property change is raised.
 */
using System.Linq;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Translation.Data.Service.ServiceLayer.Interfaces;
using Translation.Utils.Auth;
using Translation.Utils.WebView;
using Xamarin.Forms;

namespace Translation.ViewModels.Immersive_Reader
{
    /// <summary>
    /// Shows the latest session's translated lines in the Immersive Reader page.
    /// </summary>
    public class ImmersiveReaderViewModel : BaseViewModel
    {
        private WebViewSource webViewSource;

        public ImmersiveReaderViewModel(IDataService dataService, IAuthService authService)
        {
            CloseCommand = new Command(async () => await PopupNavigation.Instance.PopAsync());
            Load(dataService, authService);
        }

        public ICommand CloseCommand { get; }

        public WebViewSource WebViewSource
        {
            get => webViewSource;
            set => SetProperty(ref webViewSource, value);
        }

        private async void Load(IDataService dataService, IAuthService authService)
        {
            // LastOrDefault skips trailing sessions that have no transcriptions. If no session has
            // any, null is passed to the page builder.
            var session = dataService.Data.Sessions.LastOrDefault(s => s.Transcriptions.Count > 0);
            var token = await authService.GetImmersiveReaderTokenAsync();
            WebViewSource = new HtmlWebViewSource { Html = ImmersiveReaderPage.Build(token, AppSettings.ImmersiveReaderSubdomain, session) };
        }
    }
}
