using System;
using System.Collections.Generic;

namespace Translation.Models
{
    /// <summary>
    /// One run of live translation between two languages (their codes) and what was said.
    /// </summary>
    public class Session
    {
        public string Name { get; set; }
        public DateTime StartTime { get; set; }
        public string LanguageOne { get; set; }
        public string LanguageTwo { get; set; }
        public List<Transcription> Transcriptions { get; set; } = new List<Transcription>();
    }
}
