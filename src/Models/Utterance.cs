namespace Translation.Models
{
    /// <summary>
    /// What the speech service heard: the text and the code of the language it was spoken in.
    /// </summary>
    public class Utterance
    {
        public string Language { get; set; }
        public string Text { get; set; }
    }
}
