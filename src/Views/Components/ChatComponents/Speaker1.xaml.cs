/*
 * A list-view cell whose whole layout is defined in its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Translation.Views.Components.ChatComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Speaker1 : ViewCell
    {
        public Speaker1()
        {
            // Builds the cell's controls from the XAML before anything uses them.
            InitializeComponent();
        }
    }
}
