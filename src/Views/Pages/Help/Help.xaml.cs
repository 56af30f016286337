/*
 * A Xamarin.Forms content view whose layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Translation.Views.Pages.Help
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Help : ContentView
	{
		public Help()
		{
			// Builds the child elements declared in the XAML.
			InitializeComponent();
		}
	}
}
