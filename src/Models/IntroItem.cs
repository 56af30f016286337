/*
 * A plain data holder for a title, a description and an image source.
 */
namespace Translation.Models
{
    public class IntroItem
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string ImageSource { get; set; }
    }
}
