using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Translation.Views.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Settings : ContentView
    {
        public Settings()
        {
            // Builds the markup layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
