/*
 * A popup page whose content comes from compiled XAML and adds no behavior in code.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Translation.Views.Components.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LanguagesPopup : PopupPage
    {
        public LanguagesPopup()
        {
            // Loads the XAML layout, so its controls exist only after this call.
            InitializeComponent();
        }
    }
}
