/*
 * Holds a schedule together with its next and last run date-times and one boolean trigger flag.
 */
using System;

namespace Torrira.WebScheduler.Library.Models
{
    public class ScheduleBundleWindows
    {
        public Schedule Schedule { get; set; }
        public DateTime NextRunDateTime { get; set; }
        public DateTime LastRunDateTime { get; set; }
        public bool TSTriggerIsUnsupported { get; set; }
    }
}
