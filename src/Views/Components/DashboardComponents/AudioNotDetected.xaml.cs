/*
 * Code-behind for a view whose layout comes from XAML compiled at build time.
 */
using Rg.Plugins.Popup.Services;
using Translation.ViewModels.Components.DashboardComponents;
using Translation.Views.Components.Player;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Translation.Views.Components.DashboardComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AudioNotDetected
    {
        public AudioNotDetected()
        {
            // Builds the XAML-declared elements, so any code that touches them must run after this
            // call.
            InitializeComponent();
        }
    }
}
