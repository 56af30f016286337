/*
 * Code-behind for a popup page whose layout is compiled from its XAML file.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace Translation.Views.Components.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdatePopup : PopupPage
    {
        public UpdatePopup()
        {
            // Builds the XAML-defined layout; named elements are null until this runs.
            this.InitializeComponent();
        }
    }
}
