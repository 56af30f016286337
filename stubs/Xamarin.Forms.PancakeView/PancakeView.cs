// Stand-in for the Xamarin.Forms.PancakeView library (not served by the registry): a ContentView
// with rounded corners, a border and a shadow. The border follows the view's binding context, so
// its colour can be bound.
namespace Xamarin.Forms.PancakeView
{
    /// <summary>
    /// CornerRadius, Border and Shadow are only stored in this stub and nothing draws them, unlike
    /// the library, whose platform renderers clip the corners and paint the border and shadow.
    /// </summary>
    public class PancakeView : ContentView
    {
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(PancakeView), default(CornerRadius));

        public static readonly BindableProperty BorderProperty =
            BindableProperty.Create(nameof(Border), typeof(Border), typeof(PancakeView), null,
                propertyChanged: (bindable, oldValue, newValue) => ((PancakeView)bindable).InheritBindingContext());

        public static readonly BindableProperty ShadowProperty =
            BindableProperty.Create(nameof(Shadow), typeof(DropShadow), typeof(PancakeView), null);

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        public Border Border
        {
            get => (Border)GetValue(BorderProperty);
            set => SetValue(BorderProperty, value);
        }

        public DropShadow Shadow
        {
            get => (DropShadow)GetValue(ShadowProperty);
            set => SetValue(ShadowProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            InheritBindingContext();
        }

        private void InheritBindingContext()
        {
            if (Border != null)
                SetInheritedBindingContext(Border, BindingContext);
        }
    }

    public class Border : BindableObject
    {
        public static readonly BindableProperty ColorProperty =
            BindableProperty.Create(nameof(Color), typeof(Color), typeof(Border), Color.Default);

        public static readonly BindableProperty ThicknessProperty =
            BindableProperty.Create(nameof(Thickness), typeof(int), typeof(Border), 0);

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        public int Thickness
        {
            get => (int)GetValue(ThicknessProperty);
            set => SetValue(ThicknessProperty, value);
        }
    }

    public class DropShadow
    {
        public float BlurRadius { get; set; }
        public Point Offset { get; set; }
        public Color Color { get; set; }
    }

    public class ShadowMarkup : Xaml.IMarkupExtension<DropShadow>
    {
        public float BlurRadius { get; set; }
        public Point Offset { get; set; }
        public Color Color { get; set; }

        public DropShadow ProvideValue(System.IServiceProvider serviceProvider) =>
            new DropShadow { BlurRadius = BlurRadius, Offset = Offset, Color = Color };

        object Xaml.IMarkupExtension.ProvideValue(System.IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
