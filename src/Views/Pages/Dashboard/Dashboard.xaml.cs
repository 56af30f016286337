using Translation.CustomControls;
using Translation.Services;
using Translation.Views.Components.ChatComponents;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Translation.Views.Pages.Dashboard
{
    public partial class Dashboard : ContentView
    {
        /// <summary>
        /// One template per speaker, created once per Dashboard.
        /// </summary>
        private readonly DataTemplate speaker1Template = new DataTemplate(typeof(Speaker1));
        private readonly DataTemplate speaker2Template = new DataTemplate(typeof(Speaker2));

        public Dashboard()
        {
            __InitComponentRuntime();
            listview.ItemTemplate = new SpeakerTemplateSelector(speaker1Template, speaker2Template);
        }

        private void __InitComponentRuntime()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::Translation.Views.Pages.Dashboard.Dashboard));
            // Must follow LoadFromXaml: the named element only exists once the XAML is loaded.
            listview = this.FindByName<global::Translation.CustomControls.ZoomListView>("listview");
        }
    }
}
