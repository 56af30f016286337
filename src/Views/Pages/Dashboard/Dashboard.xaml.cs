/*
 * Loads the dashboard view from XAML and gives its zoomable list a template selector built from
 * two speaker templates.
 */
using Translation.CustomControls;
using Translation.Services;
using Translation.Views.Components.ChatComponents;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Translation.Views.Pages.Dashboard
{
    public partial class Dashboard : ContentView
    {
        private readonly DataTemplate speaker1Template = new DataTemplate(typeof(Speaker1));
        private readonly DataTemplate speaker2Template = new DataTemplate(typeof(Speaker2));

        public Dashboard()
        {
            // Must run first, because it assigns listview, which the next line dereferences.
            __InitComponentRuntime();
            listview.ItemTemplate = new SpeakerTemplateSelector(speaker1Template, speaker2Template);
        }

        private void __InitComponentRuntime()
        {
            this.LoadFromXaml(typeof(Dashboard));
            // Binds the field to the XAML element named listview, so this name must match the
            // markup.
            listview = this.FindByName<ZoomListView>("listview");
        }
    }
}
