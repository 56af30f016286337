namespace Translation.Styles {
    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Xaml;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class LightTheme : global::Xamarin.Forms.ResourceDictionary {
        
        public LightTheme() {
            // Without this call none of the XAML colours or merged Global styles exist.
            this.InitializeComponent();
        }
    }
}
