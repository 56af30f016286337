/*
 * Code-behind for a Xamarin.Forms view whose layout is defined in build-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Translation.Views.Components.QuickStartComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuickStartSetupView : ContentView
    {
        public QuickStartSetupView()
        {
            // Loads the XAML-declared content; named elements stay unset until this runs.
            InitializeComponent ();
        }
    }
}
