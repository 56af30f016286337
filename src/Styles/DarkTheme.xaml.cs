/*
 * Code-behind for a XAML-compiled resource dictionary whose constructor loads its markup-defined
 * resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Translation.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DarkTheme : ResourceDictionary
    {
        public DarkTheme()
        {
            // Without this call the dictionary would hold none of the XAML-declared resources.
            InitializeComponent();
        }
    }
}
