/*
 * Backs a XAML resource dictionary whose entries load from its markup on construction.
 */
using Translation.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Translation.Styles
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Global : ResourceDictionary
	{
		public Global()
		{
			// Must run first, or the dictionary stays empty.
			InitializeComponent();
		}
	}
}
