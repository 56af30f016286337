/*
 * Shows a popup page whose content is declared entirely in its compiled XAML, so this code-behind
 * adds no behavior beyond loading that markup.
 */
using Newtonsoft.Json;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Translation.Data.Service.ServiceLayer.Interfaces;
using Translation.Models.Languages;
using Translation.Utils.Auth;
using Translation.Utils.WebView;
using Translation.ViewModels.Immersive_Reader;
using TouchEffect;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Translation.Views.Pages.ImmersiveReader
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImmersiveReader : PopupPage
    {
        /// <summary>
        /// InitializeComponent builds the element tree from the XAML, so named elements exist only
        /// after it returns.
        /// </summary>
        public ImmersiveReader() => InitializeComponent();
    }
}
