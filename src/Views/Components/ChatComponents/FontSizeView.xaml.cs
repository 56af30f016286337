/*
 * Code-behind for a Xamarin.Forms view whose content comes from its paired XAML.
 */
using Xamarin.Forms;

namespace Translation.Views.Components.ChatComponents
{
    public partial class FontSizeView : ContentView
    {
        public FontSizeView()
        {
            // Builds the XAML-declared children; without this call the view renders empty.
            InitializeComponent();
        }
    }
}
