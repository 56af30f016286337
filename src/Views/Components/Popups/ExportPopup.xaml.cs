/*
 * Code-behind for a popup page whose content comes entirely from its compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Translation.Views.Components.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExportPopup : PopupPage
    {
        public ExportPopup()
        {
            // Loads the XAML-declared controls, which stay unset until this call runs.
            InitializeComponent();
        }
    }
}
