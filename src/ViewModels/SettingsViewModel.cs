/*
 * Exposes the dark theme switch. It reads the flag from the data store, and on change stores and
 * saves it, applies the theme immediately and raises the change.
 */
using Translation.Data.Service.ServiceLayer.Interfaces;

namespace Translation.ViewModels
{
    public class SettingsViewModel : BaseViewModel
    {
        private readonly IDataService dataService;

        public SettingsViewModel(IDataService dataService)
        {
            this.dataService = dataService;
        }

        public bool IsDarkTheme
        {
            get => dataService.Data.DarkTheme;
            set
            {
                // A set to the current value returns early, so there is no save, no theme reapply
                // and no change event. This includes a binding writing back the value it just
                // read.
                if (value == dataService.Data.DarkTheme)
                    return;
                dataService.Data.DarkTheme = value;
                dataService.Save();
                App.ApplyTheme(value);
                OnPropertyChanged();
            }
        }
    }
}
