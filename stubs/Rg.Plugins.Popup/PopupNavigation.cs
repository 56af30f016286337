// Stand-in for the Rg.Plugins.Popup library's navigation: a real stack of popups shown over the
// application's main page, the newest on top.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        private readonly List<PopupPage> popupStack = new List<PopupPage>();

        public static PopupNavigation Instance { get; } = new PopupNavigation();

        public IReadOnlyList<PopupPage> PopupStack => popupStack;

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            page.Parent = Application.Current;
            popupStack.Add(page);
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            if (popupStack.Count > 0)
                popupStack.RemoveAt(popupStack.Count - 1);
            return Task.CompletedTask;
        }

        public Task PopAllAsync(bool animate = true)
        {
            popupStack.Clear();
            return Task.CompletedTask;
        }
    }
}
