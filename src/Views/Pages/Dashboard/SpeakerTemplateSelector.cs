using Translation.Models;
using Xamarin.Forms;

namespace Translation.Views.Pages.Dashboard
{
    /// <summary>
    /// Shows speaker 1's transcriptions with one template and speaker 2's with the other.
    /// </summary>
    public class SpeakerTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate speaker1Template;
        private readonly DataTemplate speaker2Template;

        public SpeakerTemplateSelector(DataTemplate speaker1Template, DataTemplate speaker2Template)
        {
            this.speaker1Template = speaker1Template;
            this.speaker2Template = speaker2Template;
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container) =>
            ((Transcription)item).Speaker == 1 ? speaker1Template : speaker2Template;
    }
}
