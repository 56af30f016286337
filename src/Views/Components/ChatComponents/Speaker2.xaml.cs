/*
 * Code-behind for a ViewCell whose content is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Translation.Views.Components.ChatComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Speaker2 : ViewCell
    {
        public Speaker2()
        {
            // Builds the XAML-declared child views into this cell.
            InitializeComponent();
        }
    }
}
