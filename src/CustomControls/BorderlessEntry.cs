using Xamarin.Forms;

namespace Translation.CustomControls
{
    /// <summary>
    /// An Entry whose platform renderer draws no border.
    /// </summary>
    public class BorderlessEntry : Entry
    {
    }
}
