using System;

namespace Lanvoza.Core
{
    /// <summary>
    /// The date and times an appointment is shown with in the diary.
    /// </summary>
    public class DiaryTextFormat
    {
        public DateTime ForDate { get; set; }
        public int ForTime { get; set; }
        public int Duration { get; set; }
        public bool IsAllDay { get; set; }
    }
}
