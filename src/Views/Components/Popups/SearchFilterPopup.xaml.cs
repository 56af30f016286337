/*
 * A popup page for the Rg.Plugins.Popup library whose layout comes from its compiled XAML.
 */
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Translation.Views.Components.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchFilterPopup : PopupPage
    {
        public SearchFilterPopup()
        {
            // Builds the XAML-declared controls; named elements stay null until this returns.
            InitializeComponent();

        }
    }
}
