/*
 * Xamarin.Forms view whose content comes from its paired XAML markup.
 */
using Xamarin.Forms;

namespace Translation.Views.Components.QuickStartComponents
{
	public partial class AutoDetectionFlags : ContentView
	{
		public AutoDetectionFlags()
		{
			// Builds the elements declared in XAML; without this call the view stays empty.
			this.InitializeComponent();
		}
	}
}
