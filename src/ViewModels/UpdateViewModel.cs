/*
 * One view model backs three screens: the update offer, the forced-update page, and What's New,
 * which is the update popup with ReleaseNotesVisible set. Title and Description1 depend on that
 * flag, and its setter raises both. The release date and notes load from the update service
 * without being awaited in the constructor, so they stay at their initial values until the call
 * returns. IsOlder is a static version comparison that needs no instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Translation.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Translation.ViewModels
{
    /// <summary>
    /// The update popup, the forced-update page and What's New (the popup with its release notes).
    /// </summary>
    public class UpdateViewModel : BaseViewModel
    {
        private bool releaseNotesVisible;
        private DateTime releaseDate;
        /// <summary>
        /// Starts as an empty list rather than null, until LoadReleaseNotes replaces it.
        /// </summary>
        private List<string> releaseNotes = new List<string>();

        public UpdateViewModel(IUpdateService updateService)
        {
            DismissCommand = new Command(async () => await PopupNavigation.Instance.PopAsync());
            UpdateCommand = new Command(async () =>
            {
                // Opens the store first, then closes the popup.
                await Launcher.OpenAsync(AppSettings.StoreUrl);
                await PopupNavigation.Instance.PopAsync();
            });
            // Unlike UpdateCommand this closes nothing, so the forced-update page remains after
            // the store opens.
            ForceUpdateCommand = new Command(async () => await Launcher.OpenAsync(AppSettings.StoreUrl));
            LoadReleaseNotes(updateService);
        }

        public string Title => ReleaseNotesVisible ? "What's New" : "Update Available";
        public string Description1 => ReleaseNotesVisible ? $"You have version {AppInfo.VersionString}." : "A new version of the app is ready.";
        public string Description2 => "Update now to get the latest features and fixes.";

        public bool ReleaseNotesVisible
        {
            get => releaseNotesVisible;
            set
            {
                // Title and Description1 are computed from this flag, so both are raised with it.
                SetProperty(ref releaseNotesVisible, value);
                OnPropertyChanged(nameof(Title));
                OnPropertyChanged(nameof(Description1));
            }
        }

        public DateTime ReleaseDate
        {
            get => releaseDate;
            set => SetProperty(ref releaseDate, value);
        }

        public List<string> ReleaseNotes
        {
            get => releaseNotes;
            set => SetProperty(ref releaseNotes, value);
        }

        public ICommand DismissCommand { get; }
        public ICommand UpdateCommand { get; }
        public ICommand ForceUpdateCommand { get; }

        private async void LoadReleaseNotes(IUpdateService updateService)
        {
            var info = await updateService.GetUpdateInfoAsync();
            // Both are set through their properties, so bound views refresh when the result
            // arrives.
            ReleaseDate = info.ReleaseDate;
            ReleaseNotes = info.ReleaseNotes;
        }

        /// <summary>Whether the installed version is below another, compared number by number.</summary>
        public static bool IsOlder(string installed, string version) =>
            !string.IsNullOrEmpty(version) && Version.Parse(installed).CompareTo(Version.Parse(version)) < 0;
    }
}
