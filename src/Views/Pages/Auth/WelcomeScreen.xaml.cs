/*
 * Code-behind for a welcome page whose carousel, each time the page appears, moves forward one
 * item after a second, runs the view model's next-item command, then scrolls back a second later.
 */
using Translation.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Translation.Views.Pages.Auth
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomeScreen : ContentPage
    {
        public WelcomeScreen()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            await AutoScroll();
        }

        private async System.Threading.Tasks.Task AutoScroll()
        {
            await System.Threading.Tasks.Task.Delay(1000);
            // Scrolls relative to the current Position, for example from 0 to 1.
            carouselView.ScrollTo(carouselView.Position + 1, position: ScrollToPosition.MakeVisible, animate : true);
            (BindingContext as WelcomeScreenViewModel).NextIntroItemCommand.Execute(null);
            await System.Threading.Tasks.Task.Delay(1000);

            // Returns to the starting item, for example from 1 back to 0; the view model's item is
            // not stepped back here.
            carouselView.ScrollTo(carouselView.Position - 1, position: ScrollToPosition.MakeVisible, animate : true);
        }
    }
}
