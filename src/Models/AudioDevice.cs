namespace Translation.Models
{
    /// <summary>
    /// An audio input: its icon glyph and the name of the device it belongs to.
    /// </summary>
    public class AudioDevice
    {
        public string Glyph { get; set; }
        public string ParentName { get; set; }
    }
}
