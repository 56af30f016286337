/*
 * Code-behind for a popup whose layout comes from build-time compiled XAML.
 */
using Xamarin.Forms.Xaml;

namespace Translation.Views.Components.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForcedUpdatePopup
    {
        public ForcedUpdatePopup()
        {
            // Builds the XAML-defined content, so named controls exist only after this call.
            InitializeComponent();
        }
    }
}
