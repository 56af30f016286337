/*
 * Holds a day range and a search text, and sends the Dashboard a session predicate through
 * MessagingCenter. Apply sends Matches, which reads this view model's properties each time it
 * runs, so the filter follows later changes here. Clear resets the fields and sends a predicate
 * that accepts every session. The pickers bound each other: the start may not pass the selected
 * end, the end may not precede the start, and the range runs from the first session's day to
 * today.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Translation.Data.Service.ServiceLayer.Interfaces;
using Translation.Models;
using Translation.Models.Languages;
using Xamarin.Forms;

namespace Translation.ViewModels
{
    /// <summary>
    /// Filters the Dashboard's list by the sessions' days and by a text matched against the
    /// session's name and languages.
    /// </summary>
    public class SearchFilterViewModel : BaseViewModel
    {
        /// <summary>
        /// Subscribers must use this name and the SearchFilterViewModel sender type. The payload is
        /// a Func&lt;Session, bool&gt;.
        /// </summary>
        public const string FilterMessage = "FilterSessions";

        private readonly IDataService dataService;
        private DateTime selectedStartDate;
        private DateTime selectedEndDate;
        private string searchText;

        public SearchFilterViewModel(IDataService dataService)
        {
            this.dataService = dataService;
            // Runs before the commands exist, so the dates and text are set when the view first
            // binds.
            Reset();
            ApplyFilterCommand = new Command(async () =>
            {
                MessagingCenter.Send(this, FilterMessage, (Func<Session, bool>)Matches);
                await PopupNavigation.Instance.PopAsync();
            });
            ClearFilterCommand = new Command(async () =>
            {
                Reset();
                MessagingCenter.Send(this, FilterMessage, (Func<Session, bool>)(session => true));
                await PopupNavigation.Instance.PopAsync();
            });
        }

        /// <summary>
        /// The earliest day with a session, or today when there are none. It is computed on every
        /// read, so it moves as sessions are added.
        /// </summary>
        public DateTime MinStartDate => dataService.Data.Sessions.Count > 0
            ? dataService.Data.Sessions.Min(s => s.StartTime).Date
            : DateTime.Today;

        public DateTime MaxStartDate => SelectedEndDate;
        public DateTime MinEndDate => SelectedStartDate;
        public DateTime MaxEndDate => DateTime.Today;

        public DateTime SelectedStartDate
        {
            get => selectedStartDate;
            set
            {
                // Stores only the day. Raising MinEndDate lets the end picker move its lower bound
                // to the new start.
                SetProperty(ref selectedStartDate, value.Date);
                OnPropertyChanged(nameof(MinEndDate));
            }
        }

        public DateTime SelectedEndDate
        {
            get => selectedEndDate;
            set
            {
                // Likewise stores only the day and raises MaxStartDate, the start picker's upper
                // bound.
                SetProperty(ref selectedEndDate, value.Date);
                OnPropertyChanged(nameof(MaxStartDate));
            }
        }

        public string SearchText
        {
            get => searchText;
            set => SetProperty(ref searchText, value);
        }

        public ICommand ApplyFilterCommand { get; }
        public ICommand ClearFilterCommand { get; }

        private void Reset()
        {
            // The end is set first, so MaxStartDate is already today when the start is assigned.
            // MinStartDate is raised because it is computed and may have moved since the view last
            // read it.
            SelectedEndDate = DateTime.Today;
            SelectedStartDate = MinStartDate;
            OnPropertyChanged(nameof(MinStartDate));
            SearchText = null;
        }

        private bool Matches(Session session)
        {
            // Both bounds are inclusive and compared by day, so a session late in the evening of
            // the end day still matches.
            if (session.StartTime.Date < SelectedStartDate || session.StartTime.Date > SelectedEndDate)
                return false;
            // With no text, the day range alone decides.
            if (string.IsNullOrWhiteSpace(SearchText))
                return true;
            // Codes the catalog cannot find are skipped. The display and English names of both
            // languages, plus the session name, are each tested with NameHolds.
            var names = new[] { LanguageCatalog.Find(session.LanguageOne), LanguageCatalog.Find(session.LanguageTwo) }
                .Where(l => l != null).SelectMany(l => new[] { l.DisplayName, l.EnglishName });
            return names.Concat(new[] { session.Name }).Any(name => LanguageCatalog.NameHolds(name, SearchText));
        }
    }
}
