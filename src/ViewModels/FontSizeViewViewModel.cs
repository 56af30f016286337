/*
 * Changes the transcription font size by a fixed step, clamps it between the minimum and maximum,
 * stores it in the data store and writes it into the application resource dictionary.
 * ApplyFontSize is static and needs no instance, so code that only holds a stored size can apply
 * it directly.
 */
using System;
using System.Windows.Input;
using Translation.Data.Service.ServiceLayer.Interfaces;
using Xamarin.Forms;

namespace Translation.ViewModels
{
    /// <summary>
    /// Zooms the transcriptions: one step a time, within bounds, kept in the data store.
    /// </summary>
    public class FontSizeViewViewModel : BaseViewModel
    {
        public const double DefaultFontSize = 15;
        public const double MinimumFontSize = 9;
        public const double MaximumFontSize = 31;
        public const double Step = 2;

        private readonly IDataService dataService;

        public FontSizeViewViewModel(IDataService dataService)
        {
            this.dataService = dataService;
            ZoomIn = new Command(() => Zoom(Step));
            ZoomOut = new Command(() => Zoom(-Step));
        }

        public ICommand ZoomIn { get; }
        public ICommand ZoomOut { get; }

        private void Zoom(double change)
        {
            // With no stored size, the default is used as the base. From 15, ZoomIn gives 17. At
            // 31, ZoomIn stays at 31. From 10, ZoomOut gives 8, which is clamped to 9.
            var size = Math.Max(MinimumFontSize, Math.Min(MaximumFontSize, (dataService.Data.FontSize ?? DefaultFontSize) + change));
            dataService.Data.FontSize = size;
            dataService.Save();
            ApplyFontSize(size);
        }

        public static void ApplyFontSize(double size)
        {
            Application.Current.Resources["TranscriptionsFontSize"] = size;
            // The metadata size always sits two below the main size: 15 gives 13, and the minimum
            // 9 gives 7.
            Application.Current.Resources["TranscriptionsMetadataFontSize"] = size - 2;
        }
    }
}
