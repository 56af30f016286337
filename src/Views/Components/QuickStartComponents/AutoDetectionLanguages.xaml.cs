/*
 * Forwards each tapped list item as a Language through MessagingCenter, so the view holds no
 * selection state.
 */
using Translation.Models;
using Translation.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Translation.Views.Components.QuickStartComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AutoDetectionLanguages : ContentView
    {
        public AutoDetectionLanguages()
        {
            InitializeComponent();
        }

        private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // A non-Language item casts to null, and null is still sent.
            Language item = e.Item as Language;

            // Subscribers must use type Language and this exact message string.
            MessagingCenter.Instance.Send<Language>(item, "AutoDetectionSlectedLanguage");
        }
    }
}
