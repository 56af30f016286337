/*
 * Resource dictionary whose entries come from its XAML, compiled ahead of time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Translation.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LightTheme : ResourceDictionary
    {
        public LightTheme()
        {
            // Adds the resources declared in the XAML; without this call none are loaded.
            this.InitializeComponent();
        }
    }
}
