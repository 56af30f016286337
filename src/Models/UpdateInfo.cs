using System;
using System.Collections.Generic;

namespace Translation.Models
{
    /// <summary>
    /// The published versions: below MinimumVersion the app must update, below LatestVersion it
    /// may.
    /// </summary>
    public class UpdateInfo
    {
        public string LatestVersion { get; set; }
        public string MinimumVersion { get; set; }
        public DateTime ReleaseDate { get; set; }
        public List<string> ReleaseNotes { get; set; } = new List<string>();
    }
}
