/*
 * Runs a whole-second countdown once Start is called and reports the outcome through
 * AnsweredMessage. The Continue command pops the popup and sends true; reaching zero pops it and
 * sends false. The answered flag makes the timer quit at its next tick after Continue.
 */
using System;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Translation.ViewModels.Components.DashboardComponents
{
    /// <summary>
    /// Counts down the seconds before a silent session stops; Continue Session keeps it going.
    /// </summary>
    public class AudioNotDetectedViewModel : BaseViewModel
    {
        /// <summary>Sent with true when the session goes on, with false when it stops.</summary>
        public const string AnsweredMessage = "AudioNotDetectedAnswered";

        private int timeCounter;
        private bool answered;

        public AudioNotDetectedViewModel(TimeSpan countdown)
        {
            // Rounds up, e.g. 10.2 seconds gives 11, so the count never starts below the real
            // time.
            timeCounter = (int)Math.Ceiling(countdown.TotalSeconds);
            ContinueTranslatingCommand = new Command(async () =>
            {
                // Set before awaiting the pop, so a tick during the pop ends the timer without
                // sending false.
                answered = true;
                await PopupNavigation.Instance.PopAsync();
                MessagingCenter.Send(this, AnsweredMessage, true);
            });
        }

        public int TimeCounter
        {
            get => timeCounter;
            set => SetProperty(ref timeCounter, value);
        }

        public ICommand ContinueTranslatingCommand { get; }

        public void Start()
        {
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                if (answered)
                    return false;
                // Each tick subtracts one; starting from 10, the popup closes on the tenth tick,
                // about ten seconds after Start.
                TimeCounter--;
                if (TimeCounter > 0)
                    return true;
                // Zero reached: the popup closes and the stop is reported.
                PopupNavigation.Instance.PopAsync();
                MessagingCenter.Send(this, AnsweredMessage, false);
                return false;
            });
        }
    }
}
