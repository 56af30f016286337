/*
 * Turns the list of transcriptions the caller passes in into clipboard text or a shared Excel
 * workbook, then closes the popup it runs in. Both commands capture the same list reference, so
 * they export whatever the list holds when the command runs. Each command pops the top popup only
 * after its copy or share call has finished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using ClosedXML.Excel;
using Rg.Plugins.Popup.Services;
using Translation.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Translation.ViewModels
{
    /// <summary>
    /// Copies or exports to Excel the transcriptions the Dashboard lists.
    /// </summary>
    public class ExportViewModel : BaseViewModel
    {
        public ExportViewModel(List<Transcription> transcriptions)
        {
            // One flag drives both buttons. With an empty list there is nothing to copy or export,
            // so both are hidden. The flag is set once here and never updated.
            IsVisibleCopyButton = IsVisibleExportButton = transcriptions.Count > 0;
            CopyAllCommand = new Command(async () =>
            {
                // Writes one line per transcription, joined by the platform newline, in the form
                // "DateString Person: OriginalText | TranslatedText".
                await Clipboard.SetTextAsync(string.Join(Environment.NewLine, transcriptions.Select(t =>
                    $"{t.DateString} {t.Person}: {t.OriginalText} | {t.TranslatedText}")));
                await PopupNavigation.Instance.PopAsync();
            });
            ExportDataCommand = new Command(async () =>
            {
                // The time in the file name runs to the second, so exports made in different
                // seconds get different files. It uses hyphens between the time parts.
                var path = Path.Combine(FileSystem.CacheDirectory, $"Transcriptions {DateTime.Now:yyyy-MM-dd HH-mm-ss}.xlsx");
                using (var workbook = new XLWorkbook())
                {
                    var sheet = workbook.Worksheets.Add("Transcriptions");
                    // The header goes in row 1. InsertData with an array holding one array writes
                    // it across a single row, columns 1 to 5.
                    sheet.Cell(1, 1).InsertData(new[] { new[] { "Date and time", "Session", "Person", "Original", "Translation" } });
                    // Data starts at row 2, under the header. Each object array fills one row, in
                    // the same column order as the headers.
                    sheet.Cell(2, 1).InsertData(transcriptions.Select(t => new object[] { t.Time, t.SessionName, t.Person, t.OriginalText, t.TranslatedText }));
                    // Creates the cache directory if needed, so SaveAs has a directory to write
                    // into.
                    Directory.CreateDirectory(FileSystem.CacheDirectory);
                    workbook.SaveAs(path);
                }
                // Sharing happens after the using block has disposed the workbook, so the saved
                // file is complete when the share sheet opens.
                await Share.RequestAsync(new ShareFileRequest { Title = "Transcriptions", File = new ShareFile(path) });
                await PopupNavigation.Instance.PopAsync();
            });
        }

        public bool IsVisibleCopyButton { get; }
        public bool IsVisibleExportButton { get; }
        public ICommand CopyAllCommand { get; }
        public ICommand ExportDataCommand { get; }
    }
}
