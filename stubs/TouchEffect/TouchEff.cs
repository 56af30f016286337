// Stand-in for the TouchEffect library (not served by the registry): the attached properties the
// XAML sets. A touch on the element runs Command, a long press runs LongPressCommand; the
// pressed-state animation settings are kept, a console phone does not play them.
using System.Windows.Input;
using Xamarin.Forms;

namespace TouchEffect
{
    public static class TouchEff
    {
        /// <summary>
        /// In the library, setting these attaches a platform touch effect to the element. Here they
        /// only store values, which the host reads through Touch and LongPress.
        /// </summary>
        public static readonly BindableProperty CommandProperty = Create<ICommand>("Command", null);
        public static readonly BindableProperty CommandParameterProperty = Create<object>("CommandParameter", null);
        public static readonly BindableProperty LongPressCommandProperty = Create<ICommand>("LongPressCommand", null);
        /// <summary>
        /// Stored but never timed: LongPress runs the command at once, where the library waits this
        /// many milliseconds of pressing.
        /// </summary>
        public static readonly BindableProperty LongPressDurationProperty = Create("LongPressDuration", 500);
        public static readonly BindableProperty PressedAnimationDurationProperty = Create("PressedAnimationDuration", 0);
        public static readonly BindableProperty RegularAnimationDurationProperty = Create("RegularAnimationDuration", 0);
        public static readonly BindableProperty PressedOpacityProperty = Create("PressedOpacity", 1.0);
        public static readonly BindableProperty PressedScaleProperty = Create("PressedScale", 1.0);

        private static BindableProperty Create<T>(string name, T defaultValue) =>
            BindableProperty.CreateAttached(name, typeof(T), typeof(TouchEff), defaultValue);

        public static ICommand GetCommand(BindableObject bindable) => (ICommand)bindable.GetValue(CommandProperty);
        public static void SetCommand(BindableObject bindable, ICommand value) => bindable.SetValue(CommandProperty, value);

        public static object GetCommandParameter(BindableObject bindable) => bindable.GetValue(CommandParameterProperty);
        public static void SetCommandParameter(BindableObject bindable, object value) => bindable.SetValue(CommandParameterProperty, value);

        public static ICommand GetLongPressCommand(BindableObject bindable) => (ICommand)bindable.GetValue(LongPressCommandProperty);
        public static void SetLongPressCommand(BindableObject bindable, ICommand value) => bindable.SetValue(LongPressCommandProperty, value);

        public static int GetLongPressDuration(BindableObject bindable) => (int)bindable.GetValue(LongPressDurationProperty);
        public static void SetLongPressDuration(BindableObject bindable, int value) => bindable.SetValue(LongPressDurationProperty, value);

        public static int GetPressedAnimationDuration(BindableObject bindable) => (int)bindable.GetValue(PressedAnimationDurationProperty);
        public static void SetPressedAnimationDuration(BindableObject bindable, int value) => bindable.SetValue(PressedAnimationDurationProperty, value);

        public static int GetRegularAnimationDuration(BindableObject bindable) => (int)bindable.GetValue(RegularAnimationDurationProperty);
        public static void SetRegularAnimationDuration(BindableObject bindable, int value) => bindable.SetValue(RegularAnimationDurationProperty, value);

        public static double GetPressedOpacity(BindableObject bindable) => (double)bindable.GetValue(PressedOpacityProperty);
        public static void SetPressedOpacity(BindableObject bindable, double value) => bindable.SetValue(PressedOpacityProperty, value);

        public static double GetPressedScale(BindableObject bindable) => (double)bindable.GetValue(PressedScaleProperty);
        public static void SetPressedScale(BindableObject bindable, double value) => bindable.SetValue(PressedScaleProperty, value);

        /// <summary>What a touch does: runs the element's command with its parameter.</summary>
        public static bool Touch(BindableObject bindable) => Run(GetCommand(bindable), GetCommandParameter(bindable));

        /// <summary>What a long press does: runs the element's long-press command.</summary>
        public static bool LongPress(BindableObject bindable) => Run(GetLongPressCommand(bindable), null);

        private static bool Run(ICommand command, object parameter)
        {
            // The result tells Phone.Tap whether the command ran, so it can fall back to the
            // element's tap gestures.
            if (command == null || !command.CanExecute(parameter))
                return false;
            command.Execute(parameter);
            return true;
        }
    }
}
