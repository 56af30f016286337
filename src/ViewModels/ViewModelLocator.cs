/*
 * Lets views bind to view models through properties. Each read builds a new instance, so two views
 * binding to the same property never share one. Services are fetched with DependencyService.Get on
 * every read. Whether they are shared depends on how they were registered, and they must be
 * registered before the first view model is requested.
 */
using Translation.Data.Service.ServiceLayer.Interfaces;
using Translation.Services;
using Translation.Utils.Auth;
using Translation.ViewModels.Immersive_Reader;
using Xamarin.Forms;

namespace Translation.ViewModels
{
    /// <summary>
    /// Hands each view that binds to it a new view model, built on the shared services that the
    /// app and the platform registered with DependencyService.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Looked up on every use rather than cached.
        /// </summary>
        private static IDataService Data => DependencyService.Get<IDataService>();

        /// <summary>
        /// Each property is a getter that calls new, so reading it twice gives two view models with
        /// separate state.
        /// </summary>
        public AuthViewModel AuthViewModel => new AuthViewModel(Data, DependencyService.Get<IAuthService>());

        public WelcomeScreenViewModel WelcomeScreenViewModel => new WelcomeScreenViewModel(Data);

        public QuickStartViewModel QuickStartViewModel => new QuickStartViewModel(Data,
            DependencyService.Get<ISpeechService>(), DependencyService.Get<ITranslationService>(),
            DependencyService.Get<ITextToSpeechService>(), DependencyService.Get<IAudioDeviceService>());

        public FontSizeViewViewModel FontSizeViewViewModel => new FontSizeViewViewModel(Data);

        public UpdateViewModel UpdateViewModel => new UpdateViewModel(DependencyService.Get<IUpdateService>());

        public ImmersiveReaderViewModel ImmersiveReaderViewModel => new ImmersiveReaderViewModel(Data, DependencyService.Get<IAuthService>());

        public DashboardViewModel DashboardViewModel => new DashboardViewModel(Data,
            DependencyService.Get<ISpeechService>(), DependencyService.Get<ITranslationService>(),
            DependencyService.Get<ISentimentService>());

        public SettingsViewModel SettingsViewModel => new SettingsViewModel(Data);

        public HelpViewModel HelpViewModel => new HelpViewModel(Data, DependencyService.Get<IAuthService>());
    }
}
