/*
 * Provides a reusable content view whose layout and bindings all come from its compiled XAML.
 */
using Translation.Data.Service.ServiceLayer.Data;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Translation.Views.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Settings : ContentView
    {
        public Settings()
        {
            // Loads the XAML content.
            InitializeComponent();
        }
    }
}
