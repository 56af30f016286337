// Stand-in for the Rg.Plugins.Popup library (not served by the registry): a popup page is a
// ContentPage shown over the main page; it carries its animation settings, which a console
// phone does not play.
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public PopupAnimation Animation { get; set; }
    }
}
