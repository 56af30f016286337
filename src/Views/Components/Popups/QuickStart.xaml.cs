/*
 * Code-behind for an Rg.Plugins popup page whose content comes entirely from its compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;

namespace Translation.Views.Components.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuickStart : PopupPage
    {
        public QuickStart()
        {
            // Builds the XAML-defined content; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
