/*
 * Popup page whose content is declared in XAML and compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Translation.Views.Components.Popups {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CopySharePopup : Rg.Plugins.Popup.Pages.PopupPage {
        public CopySharePopup ()
        {
            // Builds the XAML-declared layout; without this call the popup shows no content.
            InitializeComponent ();
        }
    }
}
